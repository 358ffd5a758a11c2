/*
 * Drives MainForm without showing it. Each test writes a CSV to a temp file, loads it through
 * LoadFile, and inspects Records, the record list, the graph and the node colours. Further tests
 * cover PropertySorter, SimpleCSVSettings, StateRecord.HasTrueCondition and Utils.IsFileLocked.
 * Header names the six columns in the order the files use them.
 */
using Microsoft.Msagl.Drawing;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZendeNo;

// Windows Forms under Mono is not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ZendeNoTests
    {
        const string Header = "Id,State,Job,Calc,Condition,ToState\n";
        readonly MainForm form = new();

        static string WriteCsv(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void LoadFileReadsTheRecordsTheGraphAndTheTransitionConditions()
        {
            // The sep=; line switches the delimiter to a semicolon and is skipped ahead of the
            // header.
            form.LoadFile(WriteCsv("sep=;\r\nId;State;Job;Calc;Condition;ToState\r\n7;A;run;x=1;x>1;B\r\n8;A;log;;true;C\r\n9;B;;;;A\r\n"));

            var first = form.Records[0];
            Assert.Equal(new[] { 7, 8, 9 }, form.Records.Select(p => p.Id));
            Assert.Equal(new[] { "A", "run", "x=1", "x>1", "B" }, new[] { first.State, first.Job, first.Calc, first.Condition, first.ToState });
            Assert.Equal("7: A -> B", form.recordList.Items[0]);
            var graph = form.viewer.Graph;
            Assert.Equal(Shape.Triangle, graph.FindNode("#7").Attr.Shape);
            Assert.Equal("x>1", graph.FindNode("#7").LabelText);
            // Row 7's condition x>1 isn't true, so triangle #7 splits its edge; row 8's true
            // condition and row 9's empty one each give a direct edge.
            Assert.Equal(new[] { "A>#7", "#7>B", "A>C", "B>A" }, graph.Edges.Select(p => p.Source + ">" + p.Target));
            Assert.Equal(new[] { "7:x>1", "8:true" }, form.Records[1].TransitionConditions.Select(p => p.Id + ":" + p.Condition));
            // Record 9 is the only one with state B, so it lists only itself, with an empty
            // condition.
            Assert.Equal(new[] { "9:" }, form.Records[2].TransitionConditions.Select(p => p.Id + ":" + p.Condition));
        }

        [Fact]
        public void FiveFieldRowsTakeTheirRowNumberWithTheSettingsOfTheGrid()
        {
            ((SimpleCSVSettings)form.settingsGrid.SelectedObject).HeaderRowIncluded = false;
            // With HeaderRowIncluded off, both rows are data; they have five fields and no Id, so
            // their Ids are their row positions 0 and 1.
            form.LoadFile(WriteCsv("A,run,,,B\nB,,,,\n"));

            Assert.Equal(new[] { 0, 1 }, form.Records.Select(p => p.Id));
            // Row B has no ToState, so it adds a node but no edge.
            Assert.Equal(new[] { "A>B" }, form.viewer.Graph.Edges.Select(p => p.Source + ">" + p.Target));
        }

        [Fact]
        public void RejectedFileLeavesTheRecordsLoadedBefore()
        {
            form.LoadFile(WriteCsv(Header + "1,A,,,,B\n"));

            // The non-numeric Id x makes the second row throw, and the valid first row of that
            // file is dropped with it.
            Assert.Throws<FormatException>(() => form.LoadFile(WriteCsv(Header + "2,A,,,,B\nx,A,,,,B\n")));
            Assert.Throws<IndexOutOfRangeException>(() => form.LoadFile(WriteCsv(Header + "A,B\n")));
            // Neither failure disturbs the single record from the first load.
            Assert.Equal(1, form.Records.Single().Id);
            Assert.Single(form.recordList.Items);
        }

        [Fact]
        public void SelectingARecordColoursItsStateAndItsNextStates()
        {
            // A reaches C through the triangles #1 and #2, and D both directly and through #3.
            form.LoadFile(WriteCsv(Header + "1,A,,,x>1,#2\n2,B,,,y>1,C\n3,A,,,z>1,D\n4,A,,,,D\n5,C,,,1==1,E\n"));
            var graph = form.viewer.Graph;
            Color Fill(string id) => graph.FindNode(id).Attr.FillColor;
            var white = System.Drawing.Color.White.ConvertColorToMsagl();
            var yellow = System.Drawing.Color.Yellow.ConvertColorToMsagl();
            var green = System.Drawing.Color.LightGreen.ConvertColorToMsagl();

            form.recordList.SelectedIndex = 0;
            Assert.Same(form.Records[0], form.recordGrid.SelectedObject);
            // A is yellow; C, reached through triangles #1 and #2, and D are green; triangle #2
            // itself stays white, as do B and E.
            Assert.Equal(new[] { yellow, green, green, white, white, white }, new[] { "A", "C", "D", "B", "E", "#2" }.Select(Fill));

            form.recordList.SelectedIndex = 4;
            // Record 5 selects C: C turns yellow, E green, and A goes back to white.
            Assert.Equal(new[] { yellow, green, white }, new[] { "C", "E", "A" }.Select(Fill));

            // The triangles #1 and #2 lead to each other, and #1 also leads to F.
            form.LoadFile(WriteCsv(Header + "1,A,,,x>1,#2\n2,B,,,y>1,#1\n3,#1,,,,F\n"));
            var loop = form.viewer.Graph;
            // From A the path runs #1 -> #2 -> #1 in a loop, and #1 also leads to F; the task and
            // its five-second wait make a search that never ends fail the test instead of hanging
            // it.
            var next = Task.Run(() => loop.FindNextStateNodes("A").Select(p => p.Id).ToList());
            Assert.True(next.Wait(5000));
            Assert.Equal(new[] { "F" }, next.Result);
        }

        [Fact]
        public void SavePictureWritesAPng()
        {
            form.LoadFile(WriteCsv(Header + "1,A,,,,B\n"));
            var path = Path.GetTempFileName();

            form.SavePicture(path);

            // The file must start with the first four bytes of the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(path).Take(4));
        }

        [Fact]
        public void PropertySorterListsTheColumnsInOrderAfterUnmarkedProperties()
        {
            var names = new PropertySorter().GetProperties(null, new StateRecord(), null).Cast<PropertyDescriptor>().Select(p => p.Name);

            // The unmarked TransitionConditions is listed first, ahead of the columns in their set
            // order.
            Assert.Equal(new[] { "TransitionConditions", "Id", "State", "Job", "Calc", "Condition", "HasTrueCondition", "ToState" }, names);
        }

        [Fact]
        public void LineSeparatorMapsBothWays()
        {
            var cs = new CSVFile.CSVSettings();
            var settings = new SimpleCSVSettings(cs, new PropertyGrid());

            settings.LineSeparator = SimpleCSVSettings.LineEndings.crlf;
            Assert.Equal("\r\n", cs.LineSeparator);
            settings.LineSeparator = SimpleCSVSettings.LineEndings.cr;
            Assert.Equal("\r", cs.LineSeparator);
            Assert.Equal(SimpleCSVSettings.LineEndings.cr, settings.LineSeparator);
            cs.LineSeparator = ";";
            // A separator that matches no enum value reads back as lf.
            Assert.Equal(SimpleCSVSettings.LineEndings.lf, settings.LineSeparator);
        }

        [Theory]
        [InlineData("1==1", true)]
        [InlineData("TRUE", true)]
        [InlineData("x>1", false)]
        public void HasTrueCondition(string condition, bool expected)
        {
            Assert.Equal(expected, new StateRecord { Condition = condition }.HasTrueCondition);
        }

        [Fact]
        public void IsFileLockedOnlyForAFileThatCannotBeOpened()
        {
            var path = Path.GetTempFileName();

            // Only a file held open with FileShare.None counts as locked; a missing file does not.
            Assert.False(Utils.IsFileLocked(path + ".missing"));
            Assert.False(Utils.IsFileLocked(path));
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(Utils.IsFileLocked(path));
            }
        }
    }
}
