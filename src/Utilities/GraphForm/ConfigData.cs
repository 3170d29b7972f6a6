/*
 * Holds one monitored entry (a category listing URL, a keyword and a CSV history file name) and
 * works out where a title containing the keyword stands in that listing. Entries are read from and
 * written to a Shift-JIS settings file, one comma-separated line each, with fields in the order
 * URL, keyword, file name, breadcrumb, rank, total, initial rank. GetTitleList downloads the
 * listing page by page and collects titles. It sets Rank to the 1-based position of the first
 * title containing the keyword, or -1 when none does. AppendFile adds that rank to the history
 * file, which RankingList, BestRanking and GetBestRanking read back. The Set methods validate
 * input and return an error message, or an empty string on success.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Net;
using System.Web;
using System.ComponentModel;
using System.Reflection;

using static System.Text.RegularExpressions.RegexOptions;

namespace Utilities.GraphForm {
	/// <summary>
	/// Ordering compares URL, then keyword, then file name, and List.Sort, ReadFile and Validating
	/// rely on it; Equals is left as reference equality.
	/// </summary>
	public class ConfigData : IComparable {
		/// <summary>
		/// Init is the rank before the latest fetch, so Diff is Rank - Init; Rank is the 1-based
		/// listing position or -1 when not found; Total is the listing size.
		/// </summary>
		public int Init;
		public int Rank;
		public int Total;

		/// <summary>
		/// A keyword must contain at least one word character.
		/// </summary>
		private static Regex wordRegex = new Regex( @"\w" );
		/// <summary>
		/// Matches backslash, whitespace, slash, colon, asterisk, question mark, double quote,
		/// angle brackets and pipe; these reject a file name and are turned into underscores when a
		/// name is derived from a keyword.
		/// </summary>
		private static Regex invalidCharRegex = new Regex( @"[\\\s/:*\?""<>\|]" );
		/// <summary>
		/// Captures the listing base into "url", dropping a trailing slash and a trailing index,
		/// by_date or by_name page; a URL ending in /cat/index.html and one ending in /cat/ both
		/// yield the part ending in /cat.
		/// </summary>
		private static Regex categoryUrlRegex = new Regex( @"(?<url>http(s)?://www\.vector\.co\.jp/.+?)/?((index|by_date|by_name).*?\.html)?$",IgnoreCase  );
		/// <summary>
		/// Matches a single software page under /soft/ whose name is "se", six digits and ".html".
		/// </summary>
		private static Regex softUrlRegex = new Regex( @"http(s)?://www\.vector\.co\.jp/soft/.+?/se\d{6}\.html$", IgnoreCase );

		//キーワード
		public string Keyword { get; set; } = string.Empty;
		//ファイル名
		public string FileName { get; set; } = string.Empty;
		//URL
		public string Url { get; set; } = string.Empty;
		//追加カラム
		[Browsable( false )]
		public string FilePath {
			// With an empty FileDir the result is just FileName, relative to the working
			// directory.
			get {
				return Path.Combine( FileDir, FileName );
			}
		}

		[Browsable( false )]
		public string Title {
			get {
				// For example "abc.csv" gives "abc".
				return Path.GetFileNameWithoutExtension( FileName );
			}
		}

		[Browsable( false )]
		public double Rate {
			get {
				// Rank 1 of 200 gives 200/200 = 1.0 and rank 200 gives 1/200 = 0.005; a rank of 0
				// or -1 gives 0.
				if ( Total > 0 && Rank > 0 ) {
					return (Total -( Rank - 1 ) ) / (double) Total;
				}
				return 0;
			}
		}
		//追加カラム
		public string Status { get; set; } = string.Empty;

		/// <summary>
		/// GetTitleList(worker, list) may point this at another entry's list for the same URL
		/// instead of downloading again.
		/// </summary>
		public List<string> TitleList = new List<string>();

		public string FileDir = string.Empty;
		/// <summary>
		/// Category path parts from the page, each followed by "&gt;"; saved as the fourth field.
		/// </summary>
		public string BreadCrumb = string.Empty;


		//外部ファイルから一覧を読込
		public System.Collections.ArrayList RankingList {
			get {
				// The history file is read again on every access, so LastRanking and BestRanking
				// each cost a full read; a failed read gives an empty list.
				return RankingClass.GetRankingList( FilePath );
			}
		}

		public RankingClass LastRanking {
			get {
				System.Collections.ArrayList list = this.RankingList;
				int count = list.Count;
				if ( count <= 0 ) {
					return null;
				}
				// This is the row last in file order, since the list is not sorted here.
				return( list[count - 1] as RankingClass );
			}
		}

		public int Diff {
			get {			
				// Init 10 and Rank 7 give -3, a move up three places.
				return Rank - Init;
			}
		}

		public string DiffText { get; set; } = string.Empty;

		//ベスト順位になっている(複数ある可能性あり)
		public RankingClass BestRanking {
			get {
				System.Collections.ArrayList list = this.RankingList;
				int value = Int32.MaxValue;
				RankingClass best = null;
				// A strict less-than keeps the first row on ties; null when no usable row exists.
				foreach ( RankingClass ranking in list ) { 
					if ( ranking.Rank != -1 ) {
						if ( ranking.Rank < value ) {
							best = ranking;
							value = ranking.Rank;
						}
					}
				} 
				return best;
			}
		}
		//最高順位
		public int Best {
			// Stays -1 until the array constructor fills it from GetBestRanking.
			get; set;
		} = -1;

		public bool IsError {
			get {
				// Any empty field, a FileDir that is set but does not exist, or a URL not matching
				// the category pattern marks the entry as an error.
				if ( string.IsNullOrEmpty( this.Url ) ) {
					return true;
				}
				if ( string.IsNullOrEmpty( this.Keyword ) ) {
					return true;
				}
				if ( string.IsNullOrEmpty( this.FileName ) ) {
					return true;
				}
				if ( !string.IsNullOrEmpty( this.FileDir ) && !Directory.Exists( FileDir ) ) {
					return true;
				}
				return !CheckURL( this.Url );
			}
		}

		public static bool CheckURL( string url ) {
			if ( string.IsNullOrEmpty( url ) ) {
				return false;
			}
			return categoryUrlRegex.Match( url ).Success;
		}

		/// <summary>
		/// The chained constructors rely on this to start every string field empty.
		/// </summary>
		public ConfigData() {
			FileName = FileDir = BreadCrumb = Keyword = Url = string.Empty;
		}

		public ConfigData( string dir ) : this() {
			FileDir = dir;
		}
		public ConfigData( FileInfo info ) : this() {
			FileDir = info.DirectoryName;
			FileName = info.Name;
		}

		// newされたとき
		public ConfigData( string url, string keyword, string file ) {
			// Returned messages are discarded, so a rejected value leaves its property empty;
			// SetKeyword runs before SetFileName, so the keyword-derived file name survives only
			// when file is rejected.
			this.SetUrlText( url );
			this.SetKeyword( keyword );
			this.SetFileName( file );
		}

		/// <summary>
		/// Fields not present keep their defaults and a failed number parse gives 0; for example
		/// {"url","kw","kw.csv","A&gt;B&gt;","12","300"} gives Rank 12, Total 300, Init 12, Status
		/// "12/300" and DiffText "±0". Best reads the history file.
		/// </summary>
		public ConfigData( string[] strs, string dir ) : this( dir ) {
			if ( strs.Length > 0 ) {
				this.SetUrlText( strs[0] );
			}
			if ( strs.Length > 1 ) {
				this.SetKeyword( strs[1] );
			}
			if ( strs.Length > 2 ) {
				this.SetFileName( strs[2] );
			}
			if ( strs.Length > 3 ) {
				BreadCrumb = strs[3];
			}
			if ( strs.Length > 4 ) {
				int.TryParse( strs[4], out Rank );
			}
			if ( strs.Length > 5 ) {
				int.TryParse( strs[5], out Total );
			}
			if ( strs.Length > 6 ) {
				int.TryParse( strs[6], out Init );
			} else {
				// Without a saved initial rank, Diff starts at 0.
				Init = Rank;
			}
			this.Status = this.GetRankingText();
			this.DiffText = GetCompText();
			this.Best = GetBestRanking();
		}

		//カラムデータのソート
		public class Comparer : IComparer<ConfigData>{
			/// <summary>
			/// Names the column; Direction 1 sorts ascending and -1 descending.
			/// </summary>
			public string Property = "Keyword";
			public int Direction = 1;

			public int Compare( ConfigData data1, ConfigData data2 ) {
				PropertyInfo info = typeof( ConfigData ).GetProperty( this.Property );
				if ( "Status".Equals( this.Property ) ) {
					// Negated so that, with Direction 1, a higher Rate (better rank) comes first.
					return -data1.Rate.CompareTo( data2.Rate ) * this.Direction;
				}
				if( "DiffText".Equals( this.Property ) ) {
					return data1.Diff.CompareTo( data2.Diff ) * this.Direction;
				}
				if( "Best".Equals( this.Property ) ) {
					return data1.Best.CompareTo( data2.Best ) * this.Direction;
				}
				// Other names compare as text through reflection; names that are not public
				// properties, such as the public fields, compare as equal.
				if ( info != null ) {
					object value1 = info.GetValue( data1, null );
					object value2 = info.GetValue( data2, null );
					if ( value1 != null && value2 != null ) {
						return string.Compare( value1.ToString(), value2.ToString() ) * this.Direction;
					}
				}
				return 0;
			}
		}


		//ソートおよび、リストオブジェクトのContainsを使用時に一致とみなす
		public int CompareTo( object obj ) {
			// Any non-ConfigData compares as less; ranks play no part, so two entries with the
			// same URL, keyword and file name compare as 0.
			ConfigData other = obj as ConfigData;
			if ( other == null ) {
				return -1;
			}
			int sign = String.Compare( this.Url, other.Url );
			if ( sign != 0 ) {
				return sign;
			}
			sign = String.Compare( this.Keyword, other.Keyword );
			if ( sign != 0 ) {
				return sign;
			}
			sign = String.Compare( this.FileName, other.FileName );
			return sign;
		}
		/// <summary>
		/// Reference identity is kept, so entries CompareTo calls equal remain distinct here.
		/// </summary>
		public override bool Equals( object obj ) {
			return base.Equals( obj );
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}


		#region 表示用 ToText

		public override string ToString() {
			return string.Format( "{0}, {1}, {2}, {3}, {4}", Keyword, FileName, Url, this.GetRankingText(), this.GetCompText() );
		}

		public string SetValue( int index, string value ) {
			// Index 0 is keyword, 1 file name and 2 URL; any other index changes nothing and
			// returns empty, the success value.
			if ( index == 0 ) {
				return this.SetKeyword( value );
			}
			if ( index == 1 ) {
				return this.SetFileName( value );
			}
			if ( index == 2 ) {
				return this.SetUrlText( value );
			}
			return string.Empty;
		}
		public string SetKeyword( string value ) {
			if ( string.IsNullOrEmpty( value ) ) {
				return "「キーワード」が指定されていません。";
			}
			if ( !wordRegex.Match( value ).Success ) {
				return "「キーワード」の値が不正です。";
			}
			// For example "a/b c" becomes "a_b_c", then "a_b_c.csv" when no file name is set yet.
			string file = invalidCharRegex.Replace( value, "_" );
			if ( !string.IsNullOrEmpty( value ) && string.IsNullOrEmpty( this.FileName ) ) {
				this.FileName = Path.ChangeExtension( file, ".csv" );
			}
			this.Keyword = value;
			return string.Empty;
		}
		public string SetFileName( string value ) {
			if ( string.IsNullOrEmpty( value ) ) {
				return "「ファイル名」が指定されていません。";
			}
			// Path separators are in the rejected set, so only a bare name is accepted; "rank.txt"
			// and "rank" both become "rank.csv".
			if ( ConfigData.invalidCharRegex.Match( value ).Success ) {
				return "「ファイル名」の値が不正です。";
			}
			this.FileName = Path.ChangeExtension( value, ".csv" );
			return string.Empty;
		}
		public string SetUrlText( string value ) {
			Match match;
			if ( string.IsNullOrEmpty( value ) ) {
				return "「URL」が指定されていません。";
			}
			if ( !( match = ConfigData.categoryUrlRegex.Match( value ) ).Success ) {
				return "「URL」の値が不正です。";
			}
			// The captured base is stored rather than the input, so a by_date.html address is
			// saved as its category base.
			this.Url = match.Groups["url"].Value;
			return string.Empty;
		}

		public string Validating( List<ConfigData> list ) {
			//全部から空がどうかのチェック
			if ( this.CompareTo( ConfigData.Empty ) == 0 ) {
				return "値が設定されていません。";
			}
			foreach ( ConfigData other in list ) {
				//自分自身ではなく値が一致したら
				if ( this != other && this.CompareTo( other ) == 0 ) {
					return "重複しています。";
				}
			}
			return string.Empty;
		}

		public static bool Validating( string url ) {
			// url must not be null, because Regex.Match throws on null input.
			return ConfigData.softUrlRegex.Match( url ).Success;
		}

		public string GetTextLine() {
			// Field order matches the array constructor, so a file written by WriteFile reads back
			// through ReadFile.
			return string.Format( "\"{0}\", \"{1}\", \"{2}\", \"{3}\", {4}, {5}, {6}", Url, Keyword, FileName, BreadCrumb, Rank, Total, Init );
		}
		//順位に応じたページのURL
		public string GetUrlText() {
			// Listings hold 50 per page: rank 50 gives index.html, 51 gives ceil(1.02) = 2, so
			// index_002.html, and 120 gives index_003.html; a rank of -1 falls in the first
			// branch.
			string url = Regex.Replace( this.Url, "/index\\.html$", "" );
			if ( Rank <= 50 ) {
				url += "/index.html";
			} else {
				url += string.Format( "/index_{0:D3}.html", ( Int32 ) Math.Ceiling( Rank / 50.0 ) );
			}
			return url;
		}

		public string GetRankingText() {
			// Both zero means never fetched; otherwise 1234 of 5678 shows as "1,234/5,678".
			if ( this.Rank == 0 && this.Total == 0 ) {
				return string.Empty;
			}
			return string.Format( "{0:#,0}/{1:#,0}", this.Rank, this.Total );
		}

		//順位の差分
		public string GetCompText() {
			// Diff 0 shows "±0", 3 shows "+3" and -2 shows "-2", since a negative number carries
			// its own sign.
			if ( this.Rank <= 0 && this.Total <= 0 ) {
				return string.Empty;
			}
			if ( this.Rank < 0 ) {
				return "-";
			}
			return string.Format( "{0}{1}", (this.Diff == 0 ) ? "±" : ( this.Diff > 0 ) ? "+" : "", this.Diff );
		}

		#endregion 表示用 ToText


		public int GetBestRanking() {
			// No history file yields the current Rank; a file with no usable rows yields 0. With a
			// recorded best of 5, a current rank of 3 gives 3 and a current rank of -1 gives 5.
			if ( !File.Exists( this.FilePath ) ) {
				return this.Rank;
			}
			RankingClass best = BestRanking;
			if ( best != null ) {
				// The current rank may be better than anything recorded yet, because the history
				// is appended only afterwards; -1 (not found) and 0 (not fetched) are no rank.
				if ( this.Rank <= 0 || this.Rank >= best.Rank ) {
					return best.Rank;
				} else {
					return this.Rank;
				}

			}
			return 0;
		}



		public void AppendFile( DateTime date, bool auto ) {
			// Takes a snapshot of the current Rank and Total under the given date.
			RankingClass ranking = new RankingClass( this, date );
			ranking.Append( this.FilePath );
		}

		private static Encoding enc = Encoding.GetEncoding( "Shift-JIS" );
		/// <summary>
		/// Shared all-empty entry used to detect blank rows and blank input.
		/// </summary>
		public static ConfigData Empty = new ConfigData();

		public static List<ConfigData> ReadFile(string file ) {
			using ( TextFieldParser parser = new TextFieldParser( file, enc ) ) {
				parser.TextFieldType = FieldType.Delimited;
				parser.SetDelimiters( new string[] { "," } );

				List<ConfigData> list = new List<ConfigData>();
				string dir = Path.GetDirectoryName( file );
				while ( !parser.EndOfData ) {
					// Each row also reads that entry's history file to compute Best.
					ConfigData data = new ConfigData( parser.ReadFields(), dir );
					if ( data.CompareTo( ConfigData.Empty ) != 0 ) {
						list.Add( data );
					}
				}
				// Sorted by CompareTo, that is by URL, keyword, then file name.
				list.Sort();
				return list;
			}
		}

		public static void WriteFile( List<ConfigData> list, string file ) {
			List<string> lines = new List<string>();
			foreach ( ConfigData config in list ) {
				lines.Add( config.GetTextLine() );
			}
			// Lines keep list order and are written with the encoding ReadFile expects.
			ExFile.WriteAllLines( file, lines.ToArray(), enc );
		}


		// カテゴリ一覧取得
		public List<string> GetTitleList( BackgroundWorker worker, List<ConfigData> list ) {

			// ほかのURLから設定を取得
			bool found = false;
			// The same list object is shared, not copied; another entry with this URL and a filled
			// list avoids a download.
			if ( list != null ) {
				foreach ( ConfigData template in list ) {
					if ( this.Equals( template ) ) {
						continue;
					}
					if ( String.Equals( this.Url, template.Url ) ) {
						if ( template.TitleList != null && template.TitleList.Count != 0 ) {
							this.TitleList = template.TitleList;
							found = true;
							break;
						}
					}
				}
			}
			// 取得
			if ( !found && !string.IsNullOrEmpty( this.Url ) ) {
				this.TitleList = GetTitleList( worker );
			}
			//ここから下が TitieListを使ってキーワードから順位を割り出している
			this.Init = this.Rank;

			int index = 1;
			foreach ( string title in this.TitleList ) {
				// Keyword is matched as plain text within the title, and the first matching title wins.
				if ( !string.IsNullOrEmpty( this.Keyword ) && title.Contains( this.Keyword ) ) {
					// Total becomes the number of titles collected, replacing the count read from
					// the page.
					this.Total = this.TitleList.Count;
					this.Rank = index;
					return this.TitleList;
				}
				index++;
			}
			// Reached with an empty keyword too; Total keeps its earlier value.
			this.Rank = -1;
			return this.TitleList;

		}
		//ここはWebClientを使って全部取得
		public  List<string> GetTitleList( BackgroundWorker worker ) {
			using ( WebClient client = new WebClient() ) {
				// A new list is built, so a list shared with another entry is left untouched.
				TitleList = new List<string>();
				// countMax starts at int.MaxValue so page 1 is fetched before the page count is
				// known; after it, Total 120 gives 3 pages, and Total 0 from a failed parse stops
				// after page 1.
				for ( int countMax = Int32.MaxValue, count = 1; count <= countMax; count++ ) {
					string message = string.Format( "{0} {1:#,0}ページ目/ {2:#,0}ページ中", "人気順位を取得中…。",
						count, ( countMax == Int32.MaxValue ? "?" : countMax.ToString() ) );
					// On page 1 this is 0; on page 2 of 3 it is 66. ReportProgress throws unless
					// the worker has progress reporting enabled.
					int progress = countMax == -1 ? 0 : count * 100 / countMax;
					worker.ReportProgress( progress, message );

					string url = ( count == 1 ) ? Url : string.Format( "{0}/index_{1:D3}.html", Url, count );
					List<string> list = GetTitleList( client, url );
					TitleList.AddRange( list );
					countMax = (int) Math.Ceiling( Total / 50.0 );
					// Checked after a page is added, so cancelling returns the titles gathered so
					// far.
					if ( worker.CancellationPending ) {
						break;
					}
				}
				return TitleList;
			}
		}


		//URLから<li></li>の中からAタグを削除してタイトルだけのリストを作っちゃう
		public List<string> GetTitleList( WebClient client, string url ) {
			client.Encoding = Encoding.GetEncoding( "Shift-JIS" );
			List<string> list = new List<string>();

			// The markup must match these patterns exactly, including "\n" line breaks; if the
			// list block is missing, the result is empty.
			string html = client.DownloadString( url );
			MatchCollection matches = Regex.Matches( Regex.Match( html, @"<!-- ファイルリスト -->\n\s*<ul  class=""file_list"">(?<list>(?:.|\n)+?)</ul>\n\s*<!--/ファイルリスト -->", IgnoreCase ).Groups["list"].Value, @"<LI>(?<item>(?:.|\n)+?)</LI>" );
			foreach ( Match match in matches ) {
				// An item without a matching anchor adds an empty string.
				string title = HttpUtility.HtmlDecode( Regex.Match( match.Groups["item"].Value, @"<A HREF=""(?<url>.+?)"">(?<title>.+?)</A>", IgnoreCase ).Groups["title"].Value );
				list.Add( title );
			}

			MatchCollection crumbs = Regex.Matches( Regex.Match( html, @"<ul id=""topicpath"">(?<crumbs>(?:.|\n)+?)</ul>" ).Groups["crumbs"].Value, @"<(a href="".+?""|strong)>(?<crumb>.+?)</(a|strong)>", IgnoreCase );
			this.BreadCrumb = string.Empty;
			// The first two crumbs are skipped; crumbs Home, Cat, A, B give "A>B>".
			for ( int i = 2; i < crumbs.Count; i++ ) {
				this.BreadCrumb += crumbs[i].Groups["crumb"].Value + ">";
			}

			// This sets Total as a side effect, and the paging loop reads it; no match gives 0.
			int.TryParse( Regex.Match( html, @"<div class=""sort"">(?:.|\n)+?(?<total>[\d]+)本中(?:.|\n)+?</div>", IgnoreCase ).Groups["total"].Value, out Total );

			return list;
		}

		//指定したURLからカテゴリURLとキーワードを解析
		public static ConfigData GetConfigClass( BackgroundWorker worker, string url ) {

			using ( WebClient client = new WebClient() ) {
				client.Encoding = Encoding.GetEncoding( "Shift-JIS" );
				string html = client.DownloadString( url );


				// The directory link is resolved against the page URL to give the category URL.
				Match dirMatch = Regex.Match( html, "<p id=\"v_directory\">.*<a href=\"(?<url>.+?)\">.*?</a></p>", IgnoreCase );
				Uri dir = new Uri( new Uri( url ), dirMatch.Groups["url"].Value );
				Match key = Regex.Match( html, "<h1><strong.*?>(?<keyword>.+?)</strong></h1>", IgnoreCase );

				string keyword = key.Groups["keyword"].Value;
				string file = string.Format( "{0}.csv", keyword );

				// Invalid file name characters become underscores.
				foreach ( char c in Path.GetInvalidFileNameChars() ) {
					file = file.Replace( c, '_' );
				}
				// SetUrlText in the constructor still requires the category pattern, otherwise Url
				// stays empty.
				if ( dirMatch.Success && key.Success ) {
					return new ConfigData( dir.ToString(), keyword, file );
				}

				return null;
			}
		}
	}

}
