/*
 * Drives the application's start in three ways: through its main window, through its entry point
 * and as a separate process. The tests check the grid, the text each switch shows and the files an
 * unattended update writes. They belong to the App collection, so they share the local HTTP server
 * fixture and Ui's single UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Vector人気順位グラフ化アプリ;
using Xunit;

namespace VectorRankGraph.Tests
{
    /// <summary>Jobs 1 to 3: the start, the switches and the unattended run.</summary>
    [Collection("App")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Runs after each test so that no window or background work carries over into the next
        /// one.
        /// </summary>
        public void Dispose() { Ui.CloseAll(); }

        [Fact]
        public void StartListsEveryEntryOfConfigInTheGrid()
        {
            string config = Ui.WriteConfig(Ui.TempDir(),
                "\"http://www.vector.co.jp/soft/cat/win/util\", \"Alpha\", \"Alpha.csv\", \"ユーティリティ>\", 12, 120, 15",
                "\"http://www.vector.co.jp/soft/cat/win/game/table/\", \"将棋\", \"Shogi.csv\", \"\", 4, 7, 4");
            MainForm form = Ui.Open(config);

            // The test expects both config lines back in reverse order: the table entry first, and
            // its category URL without the trailing slash the config gave it.
            string[][] rows = Ui.Rows(form);
            Assert.Equal(2, rows.Length);
            Assert.Equal(new[] { "将棋", "Shogi.csv", StubSite.Table, "4/7", "±0", "4" }, rows[0]);
            Assert.Equal(new[] { "Alpha", "Alpha.csv", StubSite.Util, "12/120", "-3", "12" }, rows[1]);
            Assert.Equal("ファイル：Config.txt", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text));
        }

        [Fact]
        public void HelpAndInfoSwitchesShowTheirTextAndEndWithZero()
        {
            // Main is reached by reflection and run on the UI thread with Post, because it shows a
            // modal message box that the test thread must answer.
            MethodInfo main = typeof(MainForm).Assembly.EntryPoint;
            foreach (string[] c in new[] { new[] { "/Help", "ヘルプ", "/Update [Config.txt]" }, new[] { "-license", "著作権および免責事項", "このアプリの著作権" } })
            {
                object result = null;
                Ui.Post(() => result = main.Invoke(null, new object[] { new[] { c[0] } }));
                string shown = Ui.Answer(DialogResult.OK);
                // Main returns only after the box is closed, so its result is polled rather than
                // read straight after Answer.
                Ui.WaitFor(() => result != null);
                Assert.Equal(0, result);
                Assert.Contains(c[1], shown);
                Assert.Contains(c[2], shown);
            }
        }

        [Fact]
        public void UpdateSwitchFetchesAppendsSavesAndClosesByItself()
        {
            string dir = Ui.TempDir();
            string config = Ui.WriteConfig(dir,
                "\"http://www.vector.co.jp/soft/cat/win/util\", \"Zeta\", \"Zeta.csv\", \"\", 100, 120, 100",
                "\"http://www.vector.co.jp/soft/cat/win/game/table\", \"Gamma\", \"Gamma.csv\", \"\", 0, 0, 0");
            // The executable runs under mono in its own process, since the update switch ends the
            // program; reading Proxy starts the local server if it is not already running.
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" /Update \"{1}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Vector人気順位グラフ化アプリ.exe"), config)) { UseShellExecute = false };
            info.EnvironmentVariables["http_proxy"] = StubSite.Proxy;

            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(60000), "the window did not close by itself");
                Assert.Equal(0, process.ExitCode);
            }
            // Each CSV gets one line with the fetched pair. The config is rewritten with the
            // category filled in, the first two numbers replaced, the last one kept, and the
            // entries in the order shown below.
            Assert.Matches(@"^[^,]+, 118, 120\r?\n$", File.ReadAllText(Path.Combine(dir, "Zeta.csv"), Ui.Sjis));
            Assert.Matches(@"^[^,]+, 3, 7\r?\n$", File.ReadAllText(Path.Combine(dir, "Gamma.csv"), Ui.Sjis));
            string[] lines = File.ReadAllLines(config, Ui.Sjis);
            Assert.Equal("\"http://www.vector.co.jp/soft/cat/win/game/table\", \"Gamma\", \"Gamma.csv\", \"ゲーム>テーブルゲーム>\", 3, 7, 0", lines[0]);
            Assert.Equal("\"http://www.vector.co.jp/soft/cat/win/util\", \"Zeta\", \"Zeta.csv\", \"ユーティリティ>\", 118, 120, 100", lines[1]);
        }
    }
}
