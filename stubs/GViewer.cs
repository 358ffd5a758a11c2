// Stand-in for the MSAGL Windows Forms viewer (Microsoft.Msagl.GraphViewerGdi.GViewer), which no
// registry serves here. It lays nothing out: it paints one text line per node, on the node's
// FillColor, with the labels of the nodes its edges lead to.
using Microsoft.Msagl.Drawing;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Msagl.GraphViewerGdi
{
    public class GViewer : Control
    {
        Graph graph;

        public GViewer()
        {
            BackColor = System.Drawing.Color.White;
            ResizeRedraw = true;
        }

        public Graph Graph
        {
            get { return graph; }
            set { graph = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (graph == null)
            {
                return;
            }
            float y = 4;
            foreach (var node in graph.Nodes)
            {
                var targets = graph.Edges.Where(p => p.Source == node.Id).Select(p => graph.FindNode(p.Target).LabelText);
                var text = (node.Attr.Shape == Shape.Triangle ? "<?> " : "") + node.LabelText + " -> " + string.Join(", ", targets);
                var size = e.Graphics.MeasureString(text, Font);
                var fill = node.Attr.FillColor;
                using (var brush = new SolidBrush(System.Drawing.Color.FromArgb(fill.R, fill.G, fill.B)))
                {
                    e.Graphics.FillRectangle(brush, 4, y, size.Width, size.Height);
                }
                e.Graphics.DrawString(text, Font, Brushes.Black, 4, y);
                y += size.Height + 2;
            }
        }
    }
}
