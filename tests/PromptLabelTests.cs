/*
 * Checks where a PromptLabel places itself beside its linked control. The setup uses a 100×20
 * button at (100, 50) with margins of 3 left, 4 top, 5 right and 6 bottom, and a fixed 40×13
 * label. Each test gets its own form, button and label from the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Prompt = PromptLabel.PromptLabel;

namespace Tests
{
    public class PromptLabelTests
    {
        readonly Form form = new();
        readonly Button control = new() { Bounds = new Rectangle(100, 50, 100, 20), Margin = new Padding(3, 4, 5, 6) };
        readonly Prompt label = new() { AutoSize = false, Size = new Size(40, 13) };

        public PromptLabelTests()
        {
            form.Controls.Add(control);
            form.Controls.Add(label);
            label.Linkedto = control;
        }

        [Fact]
        public void PlacesTheLabelBesideTheControl()
        {
            // Default TopLeft: x matches the control, and y = 50 - 13 - top margin 4 = 33.
            Assert.Equal(new Point(100, 33), label.Location);
            label.AutoMargin = false;
            label.Spacing = 10;
            // Without AutoMargin the gap is Spacing, so y = 50 - 13 - 10 = 27.
            Assert.Equal(new Point(100, 27), label.Location);
            label.AutoMargin = true;
            label.Alignment = ContentAlignment.TopCenter;
            // Centred: 100 + (100 - 40) / 2 = 130.
            Assert.Equal(new Point(130, 33), label.Location);
            label.Alignment = ContentAlignment.BottomCenter;
            // Below: 50 + 20 + bottom margin 6 = 76.
            Assert.Equal(new Point(130, 76), label.Location);
            label.Alignment = ContentAlignment.MiddleLeft;
            // Left: 100 - 40 - 3 = 57; y is centred as 50 + (20 - 13) / 2 = 53.5, which lands on
            // 53.
            Assert.Equal(new Point(57, 53), label.Location);
            label.Alignment = ContentAlignment.MiddleRight;
            // Right: 200 + right margin 5 = 205.
            Assert.Equal(new Point(205, 53), label.Location);
            label.Alignment = ContentAlignment.MiddleCenter;
            label.Location = new Point(1, 2);
            // Under MiddleCenter the label keeps a Location that is set by hand.
            Assert.Equal(new Point(1, 2), label.Location);
        }

        [Fact]
        public void FollowsTheControlWhenItMovesGrowsOrChangesItsMargin()
        {
            control.Location = new Point(120, 70);
            // 70 - 13 - 4 = 53.
            Assert.Equal(new Point(120, 53), label.Location);
            label.Alignment = ContentAlignment.BottomLeft;
            control.Height = 30;
            Assert.Equal(new Point(120, 106), label.Location);
            control.Margin = new Padding(8);
            // The earlier 70 + 30 + 6 = 106 becomes 70 + 30 + 8 = 108 once all margins are 8.
            Assert.Equal(new Point(120, 108), label.Location);
        }

        [Fact]
        public void LinkingIgnoresItselfFollowsANewParentAndUnhooks()
        {
            label.Linkedto = label;
            Assert.Same(control, label.Linkedto);
            var panel = new Panel();
            form.Controls.Add(panel);
            panel.Controls.Add(control);
            // Moving the control into another container moves the label there too.
            Assert.Same(panel, label.Parent);

            label.Linkedto = null;
            var before = label.Location;
            control.Location = new Point(5, 5);
            // Once unlinked, moving the control leaves the label where it was.
            Assert.Equal(before, label.Location);
        }
    }
}
