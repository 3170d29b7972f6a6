/*
 * Drives the main window as a user does: editing grid cells, clicking menu items, answering
 * dialogs and message boxes and dropping data on the form. It then checks the status text, the
 * grid rows, the files written and the graph windows opened. Each test writes its own list file
 * into a temporary directory, opens the main window on it and closes every window at the end.
 * Clicks that lead to a modal box are issued with Post and followed by Answer, whose returned text
 * is checked. Protected event methods such as OnCellDoubleClick or OnDragDrop take the place of
 * mouse input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utilities.GraphForm;
using Vector人気順位グラフ化アプリ;
using Xunit;

namespace VectorRankGraph.Tests
{
    /// <summary>Jobs 4 to 11: the main window driven as a user drives it.</summary>
    [Collection("App")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// One list line: quoted URL, keyword, history file name and empty breadcrumb, then rank,
        /// total and initial rank, all zero here.
        /// </summary>
        const string AlphaLine = "\"http://www.vector.co.jp/soft/cat/win/util\", \"Alpha\", \"Alpha.csv\", \"\", 0, 0, 0";
        const string ShogiLine = "\"http://www.vector.co.jp/soft/cat/win/game/table\", \"将棋\", \"Shogi.csv\", \"\", 0, 0, 0";
        readonly string dir = Ui.TempDir();

        public void Dispose() { Ui.CloseAll(); }

        static string Status(MainForm form) { return Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text); }
        static bool Busy(MainForm form) { return Ui.Run(() => Ui.Get<BackgroundWorker>(form, "backgroundWorker1").IsBusy); }
        /// <summary>
        /// Every open GraphForm in the application, whichever window opened it.
        /// </summary>
        static GraphForm[] Graphs() { return Ui.Run(() => Application.OpenForms.OfType<GraphForm>().ToArray()); }

        /// <summary>Types a value into a cell and leaves the edit, as a user does.</summary>
        static void Edit(MainForm form, int row, int column, string text)
        {
            DataGridView grid = Ui.Grid(form);
            Ui.Run(() =>
            {
                grid.CurrentCell = grid.Rows[row].Cells[column];
                // Committing the edit makes the grid check and store the value as it does when a
                // user leaves the cell.
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                grid.EndEdit();
            });
        }

        static void Select(MainForm form, params int[] rows)
        {
            DataGridView grid = Ui.Grid(form);
            Ui.Run(() =>
            {
                grid.ClearSelection();
                foreach (int row in rows) grid.Rows[row].Selected = true;
            });
        }

        /// <summary>Answers an open or save dialog with a file name.</summary>
        static void AnswerDialog(FileDialog dialog, string file)
        {
            // The click that opens the dialog was posted, so the answer waits until the dialog
            // window is visible.
            Ui.WaitFor(() => Ui.Get<Form>(dialog, "form").Visible);
            Ui.Run(() =>
            {
                Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        static void Drop(MainForm form, DataObject data)
        {
            // No key state and position 0, 0; allowed effects All, current effect None.
            var e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            MethodInfo enter = typeof(Form).GetMethod("OnDragEnter", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo drop = typeof(Form).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic);
            // Both calls get the same args object, so an Effect set while entering is the one the
            // drop sees, as in a real drag.
            Ui.Post(() => { enter.Invoke(form, new object[] { e }); drop.Invoke(form, new object[] { e }); });
        }

        static SettingClass Setting
        {
            // Program's public static Setting field, found through reflection by type name.
            get { return (SettingClass)typeof(MainForm).Assembly.GetType("Vector人気順位グラフ化アプリ.Program").GetField("Setting").GetValue(null); }
        }

        [Fact]
        public void SaveNewAndTheDiscardQuestionFollowTheEditedMark()
        {
            string config = Ui.WriteConfig(dir, AlphaLine, ShogiLine);
            MainForm form = Ui.Open(config);

            // Row 1 is the Alpha entry here, as the saved line shows; the asterisk in the status
            // marks unsaved edits.
            Edit(form, 1, 0, "Alpha Viewer");
            Assert.Equal("ファイル：Config.txt*", Status(form));
            Ui.Click(form, "上書き保存ToolStripMenuItem");
            Assert.Equal("ファイル：Config.txt", Status(form));
            Assert.Contains("\"Alpha Viewer\", \"Alpha.csv\"", File.ReadAllText(config, Ui.Sjis));

            Edit(form, 0, 0, "将棋道場");
            Ui.Post(() => Ui.Get<ToolStripItem>(form, "新規ToolStripMenuItem").PerformClick());
            // Answering No keeps the list as it was, with both rows.
            Assert.Contains("編集を破棄しても宜しいですか？", Ui.Answer(DialogResult.No));
            Assert.Equal(2, Ui.Rows(form).Length);

            Ui.Post(() => Ui.Get<ToolStripItem>(form, "新規ToolStripMenuItem").PerformClick());
            // Yes empties the list, and the status then names no file.
            Ui.Answer(DialogResult.Yes);
            Ui.WaitFor(() => Ui.Rows(form).Length == 0);
            Assert.Equal("ファイル：", Status(form));
        }

        [Fact]
        public void OpenAndSaveAsGoThroughTheirDialogsAndExitCloses()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine));
            string other = Ui.WriteConfig(Ui.TempDir(), ShogiLine);

            Ui.Post(() => Ui.Get<ToolStripItem>(form, "開くToolStripMenuItem").PerformClick());
            AnswerDialog(Ui.Get<FileDialog>(form, "openFileDialog1"), other);
            // Opening replaces the current list with the chosen file's single entry.
            Ui.WaitFor(() => Ui.Rows(form).Length == 1 && Ui.Rows(form)[0][0] == "将棋");

            string copy = Path.Combine(dir, "Copy.txt");
            Ui.Post(() => Ui.Get<ToolStripItem>(form, "名前を付けて保存ToolStripMenuItem").PerformClick());
            AnswerDialog(Ui.Get<FileDialog>(form, "saveFileDialog1"), copy);
            Ui.WaitFor(() => File.Exists(copy));
            // Saved under the new name, the list is the same single line that was read, and the
            // status names the copy.
            Assert.Equal(new[] { ShogiLine }, File.ReadAllLines(copy, Ui.Sjis));
            Assert.Equal("ファイル：Copy.txt", Status(form));

            Ui.Click(form, "終了ToolStripMenuItem");
            // Exit closes and disposes the main window.
            Ui.WaitFor(() => form.IsDisposed);
        }

        [Fact]
        public void FetchRanksOfAllEntriesThenAddAPlotToEach()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine, ShogiLine));
            Assert.NotNull(StubSite.Proxy);

            Ui.Click(form, "人気順位を取得ToolStripMenuItem");
            // The fetch runs in the background, so the test waits until the worker is idle and the
            // second row has a rank text.
            Ui.WaitFor(() => !Busy(form) && Ui.Rows(form)[1][3] != "");
            // Columns are keyword, file, URL, rank text, change and best; with initial rank 0 the
            // change is the whole rank, so 4 gives +4.
            Assert.Equal(new[] { "将棋", "Shogi.csv", StubSite.Table, "4/7", "+4", "4" }, Ui.Rows(form)[0]);
            Assert.Equal(new[] { "Alpha", "Alpha.csv", StubSite.Util, "12/120", "+12", "12" }, Ui.Rows(form)[1]);
            // Fetching changes only the grid; the history file is only created when a plot is
            // added.
            Assert.False(File.Exists(Path.Combine(dir, "Alpha.csv")));

            Ui.Click(form, "プロットを追加ToolStripMenuItem");
            // One line per entry: a date without commas, then the fetched rank and total.
            Assert.Matches(@"^[^,]+, 12, 120\r?\n$", File.ReadAllText(Path.Combine(dir, "Alpha.csv"), Ui.Sjis));
            Assert.Matches(@"^[^,]+, 4, 7\r?\n$", File.ReadAllText(Path.Combine(dir, "Shogi.csv"), Ui.Sjis));
        }

        [Fact]
        public void AbortStopsAFetchAfterTheEntryInProgress()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine, ShogiLine));
            Assert.NotNull(StubSite.Proxy);

            Ui.Post(() =>
            {
                Ui.Get<ToolStripItem>(form, "人気順位を取得ToolStripMenuItem").PerformClick();
                // Abort is clicked right after the fetch starts, in the same posted step.
                Ui.Get<ToolStripItem>(form, "中止ToolStripMenuItem").PerformClick();
            });
            Assert.Contains("処理をキャンセルしました。", Ui.Answer(DialogResult.OK));
            // The first entry was already under way and got its rank; the second was never
            // fetched.
            Assert.Equal("4/7", Ui.Rows(form)[0][3]);
            Assert.Equal("", Ui.Rows(form)[1][3]);
        }

        [Fact]
        public void GridChecksCellsAndRowsAsTheyAreLeft()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine, AlphaLine));
            DataGridView grid = Ui.Grid(form);

            // The second row is the same entry as the first: leaving it marks it.
            Ui.Run(() => grid.CurrentCell = grid.Rows[1].Cells[0]);
            Ui.Run(() => grid.CurrentCell = grid.Rows[0].Cells[0]);
            // The duplicate mark goes on the row rather than a cell, and on the second of the two.
            Assert.Equal("重複しています。", Ui.Run(() => grid.Rows[1].ErrorText));

            Edit(form, 0, 0, "");
            Assert.Equal("「キーワード」が指定されていません。", Ui.Run(() => grid.Rows[0].Cells[0].ErrorText));
            // A URL outside the accepted site is refused.
            Edit(form, 0, 2, "http://www.example.com/soft/");
            Assert.Equal("「URL」の値が不正です。", Ui.Run(() => grid.Rows[0].Cells[2].ErrorText));
            // A colon cannot be part of a file name.
            Edit(form, 0, 1, "a:b");
            Assert.Equal("「ファイル名」の値が不正です。", Ui.Run(() => grid.Rows[0].Cells[1].ErrorText));

            // With its file name cleared, the entry takes one derived from the keyword typed next.
            Edit(form, 1, 1, "");
            Assert.Equal("「ファイル名」が指定されていません。", Ui.Run(() => grid.Rows[1].Cells[1].ErrorText));
            Edit(form, 1, 0, "Beta/Gamma");
            // The slash in the keyword becomes an underscore in the derived file name, and .csv is
            // added.
            Assert.Equal(new[] { "Beta/Gamma", "Beta_Gamma.csv" }, Ui.Rows(form)[1].Take(2).ToArray());
        }

        [Fact]
        public void ColumnHeaderClickSortsAndAgainReverses()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir,
                "\"http://www.vector.co.jp/soft/cat/win/util\", \"b\", \"b.csv\", \"\", 60, 120, 50",
                "\"http://www.vector.co.jp/soft/cat/win/util\", \"c\", \"c.csv\", \"\", 2, 7, 3",
                "\"http://www.vector.co.jp/soft/cat/win/util\", \"a\", \"a.csv\", \"\", 10, 120, 10"));
            DataGridView grid = Ui.Grid(form);
            // Keywords of all rows in shown order, so "abc" means a, b, c from top to bottom.
            Func<string> order = () => string.Concat(Ui.Rows(form).Select(r => r[0]));
            Action<int> click = column => Ui.Call(grid, "OnColumnHeaderMouseClick",
                new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));

            // A header click sorts ascending; a second click on the same column reverses the
            // order.
            click(0);
            Assert.Equal("abc", order());
            click(0);
            Assert.Equal("cba", order());
            // The rank column sorts by rank over total: a 10/120, then c 2/7, then b 60/120.
            click(3);
            Assert.Equal("acb", order());
            // The change column sorts by rank minus initial rank: c -1, a 0, b +10.
            click(4);
            Assert.Equal("cab", order());
        }

        [Fact]
        public void CellFormattingColoursRankChangeAndBest()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, "\"http://www.vector.co.jp/soft/cat/win/util\", \"a\", \"a.csv\", \"\", 1, 120, 3"));
            DataGridView grid = Ui.Grid(form);
            Func<int, string, DataGridViewCellStyle> format = (column, value) =>
            {
                var e = new DataGridViewCellFormattingEventArgs(column, 0, value, typeof(string), new DataGridViewCellStyle());
                Ui.Call(grid, "OnCellFormatting", e);
                return e.CellStyle;
            };

            // Rank -1 means not found and is crimson; a found rank stays black.
            Assert.Equal(Color.Crimson, format(3, "-1/120").ForeColor);
            Assert.Equal(Color.Black, format(3, "1/120").ForeColor);
            // A plus change means the rank number grew, a lower place, and is crimson; a minus is
            // slate blue; no change stays black.
            Assert.Equal(Color.Crimson, format(4, "+2").ForeColor);
            Assert.Equal(Color.SlateBlue, format(4, "-2").ForeColor);
            Assert.Equal(Color.Black, format(4, "±0").ForeColor);
            // This entry's rank is 1, equal to the best value 1, which comes out bold slate blue;
            // a best of 0 is crimson.
            DataGridViewCellStyle best = format(5, "1");
            Assert.Equal(Color.SlateBlue, best.ForeColor);
            Assert.True(best.Font.Bold);
            Assert.Equal(Color.Crimson, format(5, "0").ForeColor);
        }

        [Fact]
        public void ContextMenuAndDoubleClickActOnTheSelectedEntries()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine, ShogiLine));
            DataGridView grid = Ui.Grid(form);
            Assert.NotNull(StubSite.Proxy);

            Select(form, 0);
            // Only the selected first row is fetched; the other keeps an empty rank.
            Ui.Click(form, "最新の人気順位を取得するToolStripMenuItem");
            Ui.WaitFor(() => !Busy(form) && Ui.Rows(form)[0][3] == "4/7");
            Assert.Equal("", Ui.Rows(form)[1][3]);

            Select(form, 1);
            // Double-clicking the rank column of the selected row fetches that row as well.
            Ui.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(3, 1));
            Ui.WaitFor(() => !Busy(form) && Ui.Rows(form)[1][3] == "12/120");

            // Adding a plot from the context menu writes a history file only for the selected
            // Alpha row.
            Ui.Click(form, "プロットを追加するToolStripMenuItem");
            Assert.True(File.Exists(Path.Combine(dir, "Alpha.csv")));
            Assert.False(File.Exists(Path.Combine(dir, "Shogi.csv")));

            // Double-click on a later column and the menu open one graph window for the entry.
            Ui.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(4, 1));
            Ui.Click(form, "グラフフォームを表示するToolStripMenuItem");
            // Both actions leave one window, since a second one for the same history file is not
            // opened.
            Assert.Equal(new[] { "Alpha" }, Graphs().Select(g => g.Text));
            // With one graph open the Window menu has three items; after all graphs close it has
            // two, so each graph adds one item.
            Assert.Equal(3, Ui.Run(() => Ui.Get<ToolStripMenuItem>(form, "ウィンドウToolStripMenuItem").DropDownItems.Count));

            Ui.Click(form, "削除するToolStripMenuItem");
            Assert.Equal(new[] { "将棋" }, Ui.Rows(form).Select(r => r[0]));
            // Deleting marks the list as edited.
            Assert.EndsWith("*", Status(form));
            // The entry leaves the list itself: the saved file and the rows bound again after the save hold only the other.
            Ui.Click(form, "上書き保存ToolStripMenuItem");
            Assert.Contains("\"将棋\", \"Shogi.csv\"", Assert.Single(File.ReadAllLines(Path.Combine(dir, "Config.txt"), Ui.Sjis)));
            Assert.Equal(new[] { "将棋" }, Ui.Rows(form).Select(r => r[0]));
        }

        [Fact]
        public void DropOfAPageUrlACsvAndATxtFile()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, ShogiLine));
            Assert.NotNull(StubSite.Proxy);

            var url = new DataObject();
            url.SetData("UniformResourceLocator", new MemoryStream());
            // A software page URL dropped as a link; the new entry's keyword, file name and
            // category URL are taken from that page.
            url.SetData(DataFormats.Text, "http://www.vector.co.jp/soft/win/util/se100012.html");
            Drop(form, url);
            Ui.WaitFor(() => Ui.Rows(form).Length == 2);
            Assert.Equal(new[] { "Alpha Viewer", "Alpha_Viewer.csv", StubSite.Util }, Ui.Rows(form)[1].Take(3).ToArray());

            string csv = Path.Combine(dir, "History.csv");
            File.WriteAllText(csv, "");
            // A dropped history .csv opens its graph, titled after the file name.
            Drop(form, new DataObject(DataFormats.FileDrop, new[] { csv }));
            Ui.WaitFor(() => Graphs().Length == 1);
            Assert.Equal("History", Graphs()[0].Text);

            string other = Ui.WriteConfig(Ui.TempDir(), AlphaLine);
            Drop(form, new DataObject(DataFormats.FileDrop, new[] { other }));
            // A dropped list file first asks whether to load it; a second question is also
            // answered Yes before the list is replaced.
            Assert.Contains("を読み込みますか？", Ui.Answer(DialogResult.Yes));
            Ui.Answer(DialogResult.Yes);
            Ui.WaitFor(() => Ui.Rows(form).Length == 1 && Ui.Rows(form)[0][0] == "Alpha");
        }

        [Fact]
        public void ViewAndWindowMenusArrangeTheGraphWindows()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine, ShogiLine));

            Ui.Click(form, "最前面に表示ToolStripMenuItem");
            Assert.True(Ui.Run(() => form.TopMost));
            // While topmost, the drop-down button's text has a leading asterisk; clicking the
            // button turns topmost off again.
            Assert.Equal("*最前面", Ui.Run(() => Ui.Get<ToolStripItem>(form, "toolStripDropDownButton1").Text));
            Ui.Click(form, "toolStripDropDownButton1");
            Assert.False(Ui.Run(() => form.TopMost));

            Select(form, 0, 1);
            Ui.Click(form, "グラフフォームを表示するToolStripMenuItem");
            GraphForm[] graphs = Graphs().OrderBy(g => g.Text).ToArray();
            Assert.Equal(2, graphs.Length);

            Ui.Click(form, "重ねて表示ToolStripMenuItem");
            // Cascading gives each graph 720 x 500 and shifts the second one 30 px across and down
            // from the first.
            Assert.All(graphs, g => Assert.Equal(new Size(720, 500), Ui.Run(() => g.Size)));
            Point a = Ui.Run(() => graphs[0].Location), b = Ui.Run(() => graphs[1].Location);
            Assert.Equal(30, Math.Abs(a.X - b.X));
            Assert.Equal(30, Math.Abs(a.Y - b.Y));

            Ui.Click(form, "並べて表示ToolStripMenuItem");
            Rectangle area = Ui.Run(() => Screen.GetWorkingArea(form));
            // Tiling makes each half the working area's width and 500 high, side by side.
            Assert.All(graphs, g => Assert.Equal(new Size(area.Width / 2, 500), Ui.Run(() => g.Size)));
            Assert.Equal(area.Width / 2, Math.Abs(Ui.Run(() => graphs[0].Left - graphs[1].Left)));

            // Its Window menu item brings a minimised graph back.
            Ui.Run(() => graphs[0].WindowState = FormWindowState.Minimized);
            // The Window menu item whose text is the graph's Title restores it from minimised.
            Ui.Run(() => Ui.Get<ToolStripMenuItem>(form, "ウィンドウToolStripMenuItem").DropDownItems.Cast<ToolStripItem>()
                .First(i => i.Text == graphs[0].Title).PerformClick());
            Assert.Equal(FormWindowState.Normal, Ui.Run(() => graphs[0].WindowState));

            Ui.Click(form, "全て閉じるToolStripMenuItem");
            Assert.Empty(Graphs());
            // Closing all leaves only the Window menu's two fixed items.
            Assert.Equal(2, Ui.Run(() => Ui.Get<ToolStripMenuItem>(form, "ウィンドウToolStripMenuItem").DropDownItems.Count));
        }

        [Fact]
        public void SettingsAreSavedToTheXmlFileAndReadBackAtTheNextStart()
        {
            string config = Ui.WriteConfig(dir, AlphaLine);
            try
            {
                MainForm form = Ui.Open(config);
                Ui.Click(form, "比較ToolStripMenuItem");
                // The comparison menu item hides the change column, column 4.
                Assert.False(Ui.Run(() => Ui.Grid(form).Columns[4].Visible));
                Ui.Run(() => Ui.Get<ToolStripTextBox>(form, "toolStripTextBox1").Text = "10 秒後");
                Ui.Click(form, "設定を保存ToolStripMenuItem");
                Ui.Run(() => form.Close());
                // With saving switched on, closing the window writes the settings file.
                Assert.True(File.Exists(SettingClass.FilePath));

                form = Ui.Open(config);
                Assert.False(Ui.Run(() => Ui.Grid(form).Columns[4].Visible));
                // The best column, which was never hidden, stays visible after the restart.
                Assert.True(Ui.Run(() => Ui.Grid(form).Columns[5].Visible));
                Assert.True(Ui.Run(() => Ui.Get<ToolStripMenuItem>(form, "設定を保存ToolStripMenuItem").Checked));
                Ui.Run(() => Ui.Get<ToolStripMenuItem>(form, "一定時間後に閉じるToolStripMenuItem").ShowDropDown());
                Assert.Equal("10 秒後", Ui.Run(() => Ui.Get<ToolStripTextBox>(form, "toolStripTextBox1").Text));
            }
            finally
            {
                Ui.CloseAll();
                // Removed so later tests start without saved settings.
                File.Delete(SettingClass.FilePath);
            }
        }

        [Fact]
        public void AutoCloseTextIsReadAsSecondsOrTurnsItOff()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine));
            Func<string, string> type = text =>
            {
                Ui.Run(() => Ui.Get<ToolStripTextBox>(form, "toolStripTextBox1").Text = text);
                // Reads the parsed result from the program's settings after each text change.
                return Setting.Auto.AutoClose + " " + Setting.Auto.ElapsedSec;
            };

            // Digits with a thousands separator and a trailing word read as 1200 seconds.
            Assert.Equal("True 1200", type("1,200 秒後"));
            // Zero seconds, padded with spaces, still counts as on.
            Assert.Equal("True 0", type(" 0 "));
            Assert.Equal("False 0", type("無効"));
            Assert.Equal("False 0", type(""));
            // 10000 and a negative number turn it off, as do text without a number and an empty
            // box.
            Assert.Equal("False 0", type("10000"));
            Assert.Equal("False 0", type("-5 秒後"));
        }

        [Fact]
        public void HelpMenuShowsTheHelpAndTheVersionText()
        {
            MainForm form = Ui.Open(Ui.WriteConfig(dir, AlphaLine));

            Ui.Post(() => Ui.Get<ToolStripItem>(form, "ヘルプの表示ToolStripMenuItem").PerformClick());
            Assert.Contains("「F6」キー", Ui.Answer(DialogResult.OK));
            Ui.Post(() => Ui.Get<ToolStripItem>(form, "バージョン情報ToolStripMenuItem").PerformClick());
            string info = Ui.Answer(DialogResult.OK);
            Assert.Contains("- Version ", info);
            Assert.Contains("著作権および免責事項", info);
        }
    }
}
