/*
 * Tests the rules under the windows on ConfigData, RankingClass and SettingClass directly, without
 * opening a form. They cover checking values typed into an entry, finding duplicates, writing and
 * reading the list file, the rank, change and page texts, sorting, the history file and best rank,
 * fetching the title listing, and reading and writing settings. Entries are built from the same
 * seven fields a list line holds. Fetches go through a BackgroundWorker that reports progress, as
 * GraphForm's worker does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Utilities.GraphForm;
using Vector人気順位グラフ化アプリ;
using Xunit;

namespace VectorRankGraph.Tests
{
    /// <summary>The rules the jobs rest on: entry checks, the list and history files, fetching and settings.</summary>
    [Collection("App")]
    public class RuleTests
    {
        readonly string dir = Ui.TempDir();

        /// <summary>
        /// Fields in list-line order: URL, keyword, a file named after the keyword, empty
        /// breadcrumb, rank, total and initial rank; the best rank is set afterwards.
        /// </summary>
        static ConfigData Entry(string keyword, int rank, int total, int init = 0, int best = 0)
        {
            return new ConfigData(new[] { StubSite.Util, keyword, keyword + ".csv", "", rank.ToString(), total.ToString(), init.ToString() }, "") { Best = best };
        }

        static BackgroundWorker Worker() { return new BackgroundWorker { WorkerReportsProgress = true }; }

        [Fact]
        public void SetValueChecksEachFieldAndKeepsTheOldValueOnError()
        {
            var data = new ConfigData();
            // SetValue returns an error text, or an empty one when it takes the value; column 0 is
            // the keyword, 1 the file name, 2 the URL.
            Assert.Equal("「キーワード」が指定されていません。", data.SetValue(0, ""));
            Assert.Equal("「キーワード」の値が不正です。", data.SetValue(0, "!?"));
            // "a:b" is a valid keyword, and with no file name yet one is derived, the colon
            // becoming an underscore.
            Assert.Equal("", data.SetValue(0, "a:b"));
            Assert.Equal("a_b.csv", data.FileName);
            // An entry that already has a file name keeps it when the keyword changes later.
            Assert.Equal("", data.SetValue(0, "c"));
            Assert.Equal("a_b.csv", data.FileName);

            Assert.Equal("「ファイル名」が指定されていません。", data.SetValue(1, ""));
            Assert.Equal("「ファイル名」の値が不正です。", data.SetValue(1, "x y"));
            // Any extension given is replaced by .csv.
            Assert.Equal("", data.SetValue(1, "log.txt"));
            Assert.Equal("log.csv", data.FileName);

            Assert.Equal("「URL」が指定されていません。", data.SetValue(2, ""));
            Assert.Equal("「URL」の値が不正です。", data.SetValue(2, "http://www.example.com/soft/"));
            // A category page URL is cut back to the category itself: index_002.html is dropped
            // and https kept.
            Assert.Equal("", data.SetValue(2, "https://www.vector.co.jp/soft/cat/win/util/index_002.html"));
            Assert.Equal("https://www.vector.co.jp/soft/cat/win/util", data.Url);
            // The static Validating accepts a software page URL but not a category URL.
            Assert.True(ConfigData.Validating("http://www.vector.co.jp/soft/win/util/se100012.html"));
            Assert.False(ConfigData.Validating(StubSite.Util));
        }

        [Fact]
        public void ValidatingFindsAnEmptyEntryAndAnotherEntryWithTheSameValues()
        {
            ConfigData a = Entry("a", 1, 2), copy = Entry("a", 3, 4), b = Entry("b", 1, 2);
            var list = new List<ConfigData> { a, copy, b };
            Assert.Equal("値が設定されていません。", new ConfigData().Validating(list));
            // copy shares keyword, file and URL with a but has other numbers, and still counts as
            // a duplicate.
            Assert.Equal("重複しています。", a.Validating(list));
            Assert.Equal("", b.Validating(list));
        }

        [Fact]
        public void ListFileRoundTripsInShiftJisWithQuotedFieldsAndDropsBlankLines()
        {
            string file = Path.Combine(dir, "Config.txt");
            var entry = new ConfigData(new[] { StubSite.Table, "将棋, 道場", "将棋.csv", "ゲーム>テーブルゲーム>", "4", "7", "5" }, dir);
            ConfigData.WriteFile(new List<ConfigData> { entry, Entry("Alpha", 12, 120) }, file);
            // A blank line is appended, which reading must skip.
            File.AppendAllText(file, "\r\n", Ui.Sjis);

            // Text fields are quoted, so the comma inside the keyword survives; the numbers are
            // not quoted.
            Assert.Equal("\"http://www.vector.co.jp/soft/cat/win/game/table\", \"将棋, 道場\", \"将棋.csv\", \"ゲーム>テーブルゲーム>\", 4, 7, 5",
                File.ReadAllLines(file, Ui.Sjis)[0]);
            List<ConfigData> read = ConfigData.ReadFile(file);
            Assert.Equal(new[] { "将棋, 道場", "Alpha" }, read.Select(c => c.Keyword));
            Assert.Equal(entry.GetTextLine(), read[0].GetTextLine());
            // Each entry read takes the list file's directory as the place of its history file.
            Assert.Equal(dir, read[0].FileDir);
            // Once read, the list file is closed again.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void RankTextsPagesAndChangeSigns()
        {
            // Fifty ranks per page: 1 to 50 is index.html, 51 to 100 index_002.html, and 120 falls
            // on index_003.html.
            Assert.Equal(StubSite.Util + "/index.html", Entry("a", 50, 120).GetUrlText());
            Assert.Equal(StubSite.Util + "/index_002.html", Entry("a", 51, 120).GetUrlText());
            Assert.Equal(StubSite.Util + "/index_003.html", Entry("a", 120, 120).GetUrlText());

            // Thousands separators are added; a total of 0 gives no text.
            Assert.Equal("1,200/3,400", Entry("a", 1200, 3400).GetRankingText());
            Assert.Equal("", Entry("a", 0, 0).GetRankingText());
            // The change is rank minus initial rank: 13 - 10 = +3 and 7 - 10 = -3; rank -1 gives
            // "-", and a total of 0 gives no text.
            Assert.Equal("+3", Entry("a", 13, 120, 10).GetCompText());
            Assert.Equal("-3", Entry("a", 7, 120, 10).GetCompText());
            Assert.Equal("±0", Entry("a", 10, 120, 10).GetCompText());
            Assert.Equal("-", Entry("a", -1, 120, 10).GetCompText());
            Assert.Equal("", Entry("a", 0, 0, 10).GetCompText());
        }

        [Fact]
        public void ComparerSortsRankByShareChangeAndBestByNumberAndTextOtherwise()
        {
            // Keyword, rank, total, initial, best: b is 1/10 with change -4 and best 1, a is
            // 50/200 with +10 and best 20, and c has no rank.
            ConfigData top = Entry("b", 1, 10, 5, 1), middle = Entry("a", 50, 200, 40, 20), none = Entry("c", 0, 0, 0, 7);
            Func<string, int, string> sort = (property, direction) =>
            {
                var list = new List<ConfigData> { middle, none, top };
                list.Sort(new ConfigData.Comparer { Property = property, Direction = direction });
                return string.Concat(list.Select(c => c.Keyword));
            };

            // Rank sorts by share, b 0.1 before a 0.25, with c, which has no total, last;
            // descending puts c first.
            Assert.Equal("bac", sort("Status", 1));
            Assert.Equal("cab", sort("Status", -1));
            // By change the order is b -4, c with rank and initial 0, then a +10; by best it is 1,
            // 7, 20.
            Assert.Equal("bca", sort("DiffText", 1));
            Assert.Equal("bca", sort("Best", 1));
            // Other properties compare as text.
            Assert.Equal("abc", sort("Keyword", 1));
            Assert.Equal("cba", sort("Keyword", -1));
        }

        [Fact]
        public void HistoryLinesAreReadBackAndTheBestRankSkipsNotFoundRows()
        {
            ConfigData data = Entry("Zeta", 30, 120);
            // Puts the history file in the temporary directory.
            data.FileDir = dir;
            // With no history yet, the best rank is the current rank.
            Assert.Equal(30, data.GetBestRanking());
            var date = new DateTime(2026, 12, 1, 9, 30, 0);
            // One line a day, starting a day after the start date; rank -1 stands for not found.
            foreach (int rank in new[] { 30, 8, -1, 8, 12 })
            {
                data.Rank = rank;
                data.AppendFile(date = date.AddDays(1), false);
            }
            // A line whose total can't be read has no place in the history.
            File.AppendAllText(data.FilePath, string.Format("{0:G}, 3, \r\n", date.AddHours(1)), Ui.Sjis);

            // A line written for the last date and rank 12 reads back with the same date, rank and
            // total.
            var line = new RankingClass(new RankingClass(data, date).GetTextLine().TrimEnd());
            Assert.Equal(date, line.Date);
            Assert.Equal(12, line.Rank);
            Assert.Equal(120, line.Total);
            // 12 of 120 gives value 900; a better rank gives a higher value, which GraphForm draws
            // higher.
            Assert.Equal(900, line.Value);

            // Of the six lines in the file, four make up the history.
            Assert.Equal(4, data.RankingList.Count);
            // Rank 8 appears twice, and the earlier of the two, the second line, is the best.
            Assert.Equal(new DateTime(2026, 12, 3, 9, 30, 0), data.BestRanking.Date);
            Assert.Equal(8, data.GetBestRanking());
            data.Rank = 5;
            // A current rank better than the history's best wins; a current -1 is ignored and the
            // history's 8 is returned.
            Assert.Equal(5, data.GetBestRanking());
            data.Rank = -1;
            Assert.Equal(8, data.GetBestRanking());
            // LastRanking is the final good line, rank 12, not the unreadable one after it.
            Assert.Equal(12, data.LastRanking.Rank);
        }

        [Fact]
        public void TitleListGivesTheRankOnALaterPageAndMinusOneWhenNoTitleMatches()
        {
            Assert.NotNull(StubSite.Proxy);
            ConfigData zeta = Entry("Zeta", 100, 120, 0), missing = Entry("Omega Viewer", 5, 120, 0), memo = Entry("Memo+ (x64)", 0, 0);
            // The worker is passed for progress reports; null gives no other entry whose listing
            // could be used again.
            List<string> titles = zeta.GetTitleList(Worker(), null);

            Assert.Equal(120, titles.Count);
            Assert.Equal("Text & Grep", titles[104]);
            // Zeta is 118th of 120, on the third page; the old rank 100 replaced an initial rank
            // of 0.
            Assert.Equal(118, zeta.Rank);
            Assert.Equal(100, zeta.Init);
            Assert.Equal(120, zeta.Total);
            Assert.Equal("ユーティリティ>", zeta.BreadCrumb);

            // The listing already fetched for the same category is used again.
            missing.GetTitleList(Worker(), new List<ConfigData> { zeta });
            // The listing object itself is shared, not fetched again.
            Assert.Same(zeta.TitleList, missing.TitleList);
            // No title matches, so the rank is -1, and the old rank 5 becomes the initial rank.
            Assert.Equal(-1, missing.Rank);
            Assert.Equal(5, missing.Init);
            // A keyword is plain text, whatever characters the title holds.
            memo.GetTitleList(Worker(), new List<ConfigData> { zeta });
            // The plus sign and parentheses in the keyword match literally.
            Assert.Equal(50, memo.Rank);
        }

        [Fact]
        public void ConfigClassOfASoftwarePageGivesCategoryKeywordAndFile()
        {
            Assert.NotNull(StubSite.Proxy);
            // A software page gives its category URL, its title as keyword and a file name with
            // the space turned into an underscore.
            ConfigData data = ConfigData.GetConfigClass(Worker(), "http://www.vector.co.jp/soft/win/game/se200003.html");
            Assert.Equal(StubSite.Table, data.Url);
            Assert.Equal("Gamma Quest", data.Keyword);
            Assert.Equal("Gamma_Quest.csv", data.FileName);
        }

        [Fact]
        public void SettingsRoundTripThroughTheXmlFile()
        {
            string file = Path.Combine(dir, "setting.xml");
            var setting = new SettingClass { SaveXML = true };
            setting.Main.Columns.Add(new SettingClass.MainClass.ColumnClass(4, "DiffText") { Visible = false });
            setting.Auto.AutoClose = false;
            // ElapsedSec and ElapsedMilli hold the same time: 12.5 s reads back as 12500 ms.
            setting.Auto.ElapsedSec = 12.5f;
            SettingClass.Serialize(file, setting);

            SettingClass read = SettingClass.Deserialize(file);
            Assert.True(read.SaveXML);
            Assert.False(read.Auto.AutoClose);
            Assert.Equal(12500, read.Auto.ElapsedMilli);
            Assert.False(read.Main.GetColumn(4, "DiffText").Visible);
            // A column that was never saved is visible by default.
            Assert.True(read.Main.GetColumn(5, "Best").Visible);
        }
    }
}
