/*
 * Keeps a label placed beside another control and re-places it whenever that control moves,
 * resizes, changes margin or changes parent. Linking a control through Linkedto subscribes to
 * those events, and every handler and property setter funnels into PromptLabel_UpdatePosition,
 * which derives Left and Top from the control's Bounds. The label also listens to its own
 * LocationChanged, so while linked, any move of the label is recomputed back to the linked
 * position. Dispose clears the link to drop the event subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PromptLabel {
	[ToolboxBitmap(typeof(Form), "wfc.ico")]
	public class PromptLabel : Label {
		private ContentAlignment fAlignment = ContentAlignment.TopLeft;
		private bool fAutoMargin = true;
		private Control fControl = null;
		private int fSpacing = 3;

		public PromptLabel() : base() { 
			this.AutoSize = true;
			this.Location = new Point(3, 0);
			this.Name = "promptlabel1";
			this.Size = new Size(35, 13);
			this.TabIndex = 0;
			this.Text = "promptlabel1";
			// Re-run positioning when the label itself moves; setting Left or Top inside
			// PromptLabel_UpdatePosition raises this event again, but that second pass computes
			// the same coordinates.
			this.LocationChanged += PromptLabel_LocationChanged;
		} // PromptLabel

		[DefaultValue(ContentAlignment.TopLeft)]
		[Category("Misc")]
		[Description("Alignment of the PrompLabel.")]
		public ContentAlignment Alignment {
			get {
				return fAlignment;
			}
			set {
				fAlignment = value;
				PromptLabel_UpdatePosition();
			}
		} // Alignment

		[DefaultValue(true)]
		[Category("Misc")]
		[Description("Automatic Spacing Between this PromptLabel and the Control to Follow.")]
		public bool AutoMargin {
			get {
				return fAutoMargin;
			}
			set {
				fAutoMargin = value;
				PromptLabel_UpdatePosition();
			}
		} // AutoMargin

		[DefaultValue(null)]
		[Category("Misc")]
		[Description("The Control to Follow.")]
		public Control Linkedto {
			get {
				return fControl;
			}
			// Old handlers are detached before the field is replaced, so a relinked control never
			// notifies twice; linking the label to itself leaves the link unchanged, though the
			// position is still recomputed.
			set {
				if (value == null) {
					if (fControl != null) {
						fControl.LocationChanged -= Control_LocationChanged;
						fControl.Move -= Control_Move;
						fControl.SizeChanged -= Control_SizeChanged;
						fControl.ParentChanged -= Control_ParentChanged;
						fControl.MarginChanged -= Control_MarginChanged;
					} // if
					fControl = value;
				} else if (value != this) {
					if (fControl != null) {
						fControl.LocationChanged -= Control_LocationChanged;
						fControl.Move -= Control_Move;
						fControl.SizeChanged -= Control_SizeChanged;
						fControl.ParentChanged -= Control_ParentChanged;
						fControl.MarginChanged -= Control_MarginChanged;
					} // if
					fControl = value;

					if (fControl != null) {
						fControl.LocationChanged += Control_LocationChanged;
						fControl.Move += Control_Move;
						fControl.SizeChanged += Control_SizeChanged;
						fControl.ParentChanged += Control_ParentChanged;
						fControl.MarginChanged += Control_MarginChanged;
					} // if
				} // if
				PromptLabel_UpdatePosition();
			}
		} // Linkedto

		[DefaultValue(3)]
		[Category("Misc")]
		[Description("The Spacing Between this PromptLabel and the Control to Follow.")]
		public int Spacing {
			get {
				return fSpacing;
			}
			set {
				fSpacing = value;
				PromptLabel_UpdatePosition();
			}
		} // Spacing

		private void Control_LocationChanged(object sender, EventArgs e) {
			PromptLabel_UpdatePosition();
		} // Control_LocationChanged

		private void Control_Move(object sender, EventArgs e) {
			PromptLabel_UpdatePosition();
		} // Control_Move

		/// <summary>
		/// Bounds are relative to the parent, so the label moves into the linked control's parent
		/// to share its coordinate frame.
		/// </summary>
		private void Control_ParentChanged(object sender, EventArgs e) {
			this.Parent = (sender as Control).Parent;
			PromptLabel_UpdatePosition();
		} // Control_ParentChanged

		private void Control_SizeChanged(object sender, EventArgs e) {
			PromptLabel_UpdatePosition();
		} // Control_SizeChanged

		private void Control_MarginChanged(object sender, EventArgs e) {
			PromptLabel_UpdatePosition();
		} // Control_MarginChanged

		private void PromptLabel_LocationChanged(object sender, EventArgs e) {
			PromptLabel_UpdatePosition();
		} // PromptLabel_LocationChanged

		/// <summary>
		/// With no linked control nothing changes. AutoMargin picks the linked control's Margin on
		/// the side facing the label as the gap, otherwise fSpacing. Example for TopLeft: Bounds
		/// (10, 50, 100, 20), label Height 13 and Margin.Top 3 give Left 10, Top 50 - 13 - 3 = 34.
		/// </summary>
		private void PromptLabel_UpdatePosition() {
			if (fControl != null) {
				Rectangle r = fControl.Bounds;
				switch (fAlignment) {
					case ContentAlignment.TopLeft:
						Left = r.Left;
						Top = r.Top - Height - (AutoMargin ? fControl.Margin.Top : fSpacing);
						break;
					case ContentAlignment.TopCenter:
						// Integer division: control Width 100 and label Width 35 give an offset of
						// 65 / 2 = 32, so the odd pixel ends up on the right side.
						Left = r.Left + (r.Width - Width) / 2;
						Top = r.Top - Height - (AutoMargin ? fControl.Margin.Top : fSpacing);
						break;
					case ContentAlignment.TopRight:
						Left = r.Left + r.Width - Width;
						Top = r.Top - Height - (AutoMargin ? fControl.Margin.Top : fSpacing);
						break;
					case ContentAlignment.MiddleLeft:
						Left = r.Left - Width - (AutoMargin ? fControl.Margin.Left : fSpacing);
						Top = r.Top + (r.Height - Height) / 2;
						break;
					// MiddleCenter leaves the label where it is.
					case ContentAlignment.MiddleCenter:
						break;
					case ContentAlignment.MiddleRight:
						Left = r.Right + (AutoMargin ? fControl.Margin.Right : fSpacing);
						Top = r.Top + (r.Height - Height) / 2;
						break;
					case ContentAlignment.BottomLeft:
						Left = r.Left;
						Top = r.Top + r.Height + (AutoMargin ? fControl.Margin.Bottom : fSpacing);
						break;
					case ContentAlignment.BottomCenter:
						Left = r.Left + (r.Width - Width) / 2;
						Top = r.Top + r.Height + (AutoMargin ? fControl.Margin.Bottom : fSpacing);
						break;
					case ContentAlignment.BottomRight:
						Left = r.Left + r.Width - Width;
						Top = r.Top + r.Height + (AutoMargin ? fControl.Margin.Bottom : fSpacing);
						break;
				} // switch
			} // if
		} // PromptLabel_UpdatePosition

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Clearing the link detaches all five handlers from the control, which may outlive
				// this label.
				Linkedto = null;
			} // if
			base.Dispose(disposing);
		} // Dispose

	} // class PromptLabel
} // namespace PromptLabel
