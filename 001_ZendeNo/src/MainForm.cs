/*
 * Reads a state table from CSV into StateRecord objects and shows them two ways: as a graph in the
 * viewer and as lines in the record list. LoadFile parses with whatever the settings grid holds at
 * that moment, links rows that share a state, then swaps in the records, the graph and the list
 * together. BuildGraph turns each row into a direct edge, or into a triangle node with two edges
 * when the row has a condition. Picking a list line calls SelectRecord, which shows that record in
 * the record grid and recolours the graph.
 */
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.GraphViewerGdi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZendeNo
{
    /// <summary>
    /// The state graph on the left; on the right the loaded records, the selected record and the
    /// CSV settings that the next Open... reads with.
    /// </summary>
    public class MainForm : Form
    {
        internal readonly GViewer viewer = new() { Dock = DockStyle.Fill };
        internal readonly ListBox recordList = new() { Dock = DockStyle.Top, Height = 200, IntegralHeight = false };
        internal readonly PropertyGrid recordGrid = new() { Dock = DockStyle.Fill };
        internal readonly PropertyGrid settingsGrid = new() { Dock = DockStyle.Bottom, Height = 220 };

        public MainForm()
        {
            Text = "ZendeNo";
            Size = new Size(1000, 700);
            // The grid edits a SimpleCSVSettings wrapped around a fresh CSVSettings; LoadFile
            // converts it back on every call, so changes made here apply to the next load.
            settingsGrid.SelectedObject = new SimpleCSVSettings(new CSVFile.CSVSettings(), settingsGrid);
            var right = new Panel { Dock = DockStyle.Right, Width = 340 };
            // Docking is laid out from the last-added control back to the first, so recordList
            // takes the top, settingsGrid the bottom and recordGrid the space between them.
            right.Controls.AddRange(new Control[] { recordGrid, settingsGrid, recordList });
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open...", null, (s, e) => Open());
            file.DropDownItems.Add("Save &As...", null, (s, e) => SaveAs());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add(file);
            // By the same rule the menu strip claims the top edge first, the right panel comes
            // next, and the viewer fills what remains.
            Controls.AddRange(new Control[] { viewer, right, MainMenuStrip });
            recordList.SelectedIndexChanged += (s, e) =>
            {
                // List lines are kept in the same order as Records, so the index picks the record;
                // it is -1 when the selection is cleared, as after Items.Clear in LoadFile.
                if (recordList.SelectedIndex >= 0)
                {
                    SelectRecord(Records[recordList.SelectedIndex]);
                }
            };
            Load += (s, e) => Utils.AutoUpdate();
        }

        internal List<StateRecord> Records { get; private set; } = new();

        /// <summary>
        /// Nothing is replaced unless every row is read; a rejected row throws.
        /// </summary>
        internal void LoadFile(string fileName)
        {
            var settings = ((SimpleCSVSettings)settingsGrid.SelectedObject).CSVSettings();
            // Rows are parsed into this local list first, so an exception from the reader or from
            // FromRecord leaves Records, the graph and the list as they were.
            List<StateRecord> records = new();
            using (var reader = new StreamReader(fileName))
            {
                foreach (var row in new CSVFile.CSVReader(reader, settings).Lines())
                {
                    // records.Count is the row's zero-based position; the tests show that
                    // five-field rows without an Id take this number as their Id.
                    records.Add(new StateRecord().FromRecord(row, records.Count));
                }
            }
            // Each record collects one TransitionCondition for every record with the same State,
            // itself included: with rows 7 (A, x>1) and 8 (A, true), both records get 7:x>1 and
            // 8:true.
            foreach (var record in records)
            {
                foreach (var other in records.Where(p => p.State == record.State))
                {
                    record.AddTransitionCondition(new TransitionCondition { Id = other.Id.ToString(), Condition = other.Condition });
                }
            }
            Records = records;
            viewer.Graph = BuildGraph(records);
            recordList.Items.Clear();
            recordList.Items.AddRange(records.Select(p => (object)(p.Id + ": " + p.State + " -> " + p.ToState)).ToArray());
        }

        /// <summary>
        /// A condition other than a true one stands as a triangle between the two states.
        /// </summary>
        static Graph BuildGraph(IEnumerable<StateRecord> records)
        {
            Graph graph = new();
            foreach (var record in records)
            {
                // Every State gets a node even when the row has no ToState; AddNode hands back the
                // existing node for a repeated name, so each state appears once.
                graph.AddNode(record.State);
                if (string.IsNullOrEmpty(record.ToState))
                {
                    continue;
                }
                if (record.HasCondition && !record.HasTrueCondition)
                {
                    // States and triangles share one Id space, so a ToState written as #2 lands on
                    // the triangle of record 2.
                    var triangle = graph.AddNode("#" + record.Id);
                    triangle.LabelText = record.Condition;
                    triangle.Attr.Shape = Shape.Triangle;
                    graph.AddEdge(record.State, triangle.Id);
                    graph.AddEdge(triangle.Id, record.ToState);
                }
                else
                {
                    graph.AddEdge(record.State, record.ToState);
                }
            }
            return graph;
        }

        internal void SelectRecord(StateRecord record)
        {
            recordGrid.SelectedObject = record;
            foreach (var node in viewer.Graph.Nodes)
            {
                node.Attr.FillColor = System.Drawing.Color.White.ConvertColorToMsagl();
            }
            foreach (var node in viewer.Graph.FindNodesByTarget(record.State))
            {
                node.Attr.FillColor = System.Drawing.Color.Yellow.ConvertColorToMsagl();
            }
            // Applied after the yellow pass, so a node returned by both lookups ends up light
            // green.
            foreach (var node in viewer.Graph.FindNextStateNodes(record.State))
            {
                node.Attr.FillColor = System.Drawing.Color.LightGreen.ConvertColorToMsagl();
            }
            // Changing node attributes doesn't repaint the viewer, so a repaint is requested here.
            viewer.Invalidate();
        }

        internal void SavePicture(string fileName)
        {
            using (var bitmap = new Bitmap(viewer.Width, viewer.Height))
            {
                viewer.DrawToBitmap(bitmap, viewer.ClientRectangle);
                // Always written as PNG, whatever extension the chosen name has.
                bitmap.Save(fileName, ImageFormat.Png);
            }
        }

        void Open()
        {
            using (var dialog = new OpenFileDialog { Filter = "CSV files|*.csv|All files|*.*" })
            {
                dialog.FileOk += Utils.CheckCanRead;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // A failed load replaces nothing, so after the message the previous records and
                // graph stay on screen.
                try
                {
                    LoadFile(dialog.FileName);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "RALNEDEX Designs", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        void SaveAs()
        {
            using (var dialog = new SaveFileDialog { Filter = "PNG image|*.png" })
            {
                dialog.FileOk += Utils.CheckCanWrite;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SavePicture(dialog.FileName);
                }
            }
        }
    }
}
