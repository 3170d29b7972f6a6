/*
 * Opens graph windows for one entry whose history is written first, and checks how the points are
 * laid out, the tooltip, equality of forms and the F3, F5 and F6 keys. Each test builds a
 * ConfigData for the keyword Zeta in its own temporary directory, shows a GraphForm for it,
 * repaints it and takes the plotted points from the form's private data. Keys and mouse moves go
 * through the form's protected OnKeyDown and OnMouseMove, so the handlers wired by the designer
 * run as they would for real input. Dispose closes every window a test left open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities.GraphForm;
using Xunit;

namespace VectorRankGraph.Tests
{
    /// <summary>Jobs 12 and 13: the graph window of one entry.</summary>
    [Collection("App")]
    public class GraphFormTests : IDisposable
    {
        readonly string dir = Ui.TempDir();

        public void Dispose() { Ui.CloseAll(); }

        /// <summary>An entry as Config.txt gives it, with points appended as the program appends them.</summary>
        ConfigData Entry(params int[] ranks)
        {
            // Fields in list-line order: URL, keyword, history file, empty breadcrumb, rank 100,
            // total 120 and initial rank 100.
            var data = new ConfigData(new[] { StubSite.Util, "Zeta", "Zeta.csv", "", "100", "120", "100" }, dir);
            for (int i = 0; i < ranks.Length; i++)
            {
                // Each rank becomes one history line at 9:00 on the next day, so dates rise with
                // the index.
                data.Rank = ranks[i];
                data.AppendFile(new DateTime(2026, 12, 1 + i, 9, 0, 0), false);
            }
            // Afterwards the entry's own rank is the listed 100 again, not the last plotted rank.
            data.Rank = 100;
            return data;
        }

        static GraphForm Show(ConfigData data)
        {
            return Ui.Run(() => { var g = new GraphForm(data); g.Show(); g.Refresh(); return g; });
        }

        static PlotClass[] Plots(GraphForm graph)
        {
            // Repaints first because the X and Y of each point are only computed while painting.
            return Ui.Run(() => { graph.Refresh(); return Ui.Get<DataClass>(graph, "data").PlotList.Cast<PlotClass>().ToArray(); });
        }

        static void Key(GraphForm graph, Keys key) { Ui.Call(graph, "OnKeyDown", new KeyEventArgs(key)); }

        [Fact]
        public void HistoryIsDrawnLeftToRightByDateHigherForABetterRankWithATooltip()
        {
            // Ranks 60, 6 and 30: the best rank, 6, must be drawn highest and 60 lowest.
            GraphForm graph = Show(Entry(60, 6, 30));

            PlotClass[] plots = Plots(graph);
            Assert.Equal(3, plots.Length);
            // A smaller Y is higher on screen, so the middle point (rank 6) is on top and the
            // first (rank 60) at the bottom.
            Assert.True(plots[0].X < plots[1].X && plots[1].X < plots[2].X);
            Assert.True(plots[1].Y < plots[2].Y && plots[2].Y < plots[0].Y);
            // The title comes from the last point, rank 30 of 120.
            Assert.Equal("Ranking: 30/120", Ui.Run(() => Ui.Get<DataClass>(graph, "data").GetTitle()));
            Assert.Equal("Zeta", Ui.Run(() => graph.Text));
            // A second form built only from the history file path equals this one, because Equals
            // compares FilePath alone.
            Assert.True(Ui.Run(() => graph.Equals(new GraphForm(new ConfigData(new FileInfo(Path.Combine(dir, "Zeta.csv")))))));

            // The pointer is 2 px off the middle point's centre and still hits it.
            Ui.Call(graph, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, plots[1].X + 2, plots[1].Y - 2, 0));
            Control tip = Ui.Get<Control>(Ui.Get<ToolTip>(graph, "toolTip1"), "tooltip_window");
            Assert.Equal("Ranking: 6/120\n2026/12/02(Wed) 09:00", Ui.Run(() => tip.Text));
        }

        [Fact]
        public void F6AddsAPointF5ReloadsAndF3FetchesTheLatestRank()
        {
            ConfigData data = Entry(60);
            GraphForm graph = Show(data);
            Assert.Single(Plots(graph));

            Key(graph, Keys.F6);
            Assert.Equal(2, Plots(graph).Length);
            // F6 also writes the new line to the history file.
            Assert.Equal(2, File.ReadAllLines(data.FilePath).Length);

            // A line written to the file from outside stays unseen until F5 reloads.
            new RankingClass(data, DateTime.Now.AddMinutes(1)).Append(data.FilePath);
            Assert.Equal(2, Plots(graph).Length);
            Key(graph, Keys.F5);
            Assert.Equal(3, Plots(graph).Length);

            Assert.NotNull(StubSite.Proxy);
            Key(graph, Keys.F3);
            ToolStripStatusLabel label = Ui.Get<ToolStripStatusLabel>(graph, "toolStripStatusLabel1");
            Ui.WaitFor(() => label.Text.StartsWith("最新の人気順位"));
            // +18 is the fetched 118 against the initial 100.
            Assert.Equal("最新の人気順位：118/120 (+18)", Ui.Run(() => label.Text));
            Assert.Equal(118, data.Rank);
            Assert.Equal("ユーティリティ>", data.BreadCrumb);
        }
    }
}
