/*
 * Opens a form with three PromptLabels linked to one TextBox at different alignments. Each button
 * click shifts the box 20 pixels right and down, and the labels move with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PromptLabel {
	static class Program {
		[STAThread]
		static void Main() {
			Form form = new Form { Text = "PromptLabel example", Size = new Size(400, 250) };
			TextBox textBox = new TextBox { Location = new Point(120, 60), Width = 120 };
			Button button = new Button { Location = new Point(10, 10), AutoSize = true, Text = "Move the TextBox" };
			button.Click += (s, e) => textBox.Location += new Size(20, 20);
			// The MiddleLeft label turns AutoMargin off, so its gap from the box is the fixed
			// Spacing of 10 pixels.
			form.Controls.AddRange(new Control[] { textBox, button,
				new PromptLabel { Text = "TopLeft", Linkedto = textBox },
				new PromptLabel { Text = "MiddleLeft", Alignment = ContentAlignment.MiddleLeft, AutoMargin = false, Spacing = 10, Linkedto = textBox },
				new PromptLabel { Text = "BottomRight", Alignment = ContentAlignment.BottomRight, Linkedto = textBox } });
			Application.Run(form);
		}
	} // class Program
} // namespace PromptLabel
