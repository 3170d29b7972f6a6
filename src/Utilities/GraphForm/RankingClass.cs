/*
 * StpMonitorのCSVファイル
 */
using System;
using System.Collections;
using System.Text;

namespace Utilities.GraphForm {
	/// <summary>
	/// One history row; instances order by Date.
	/// </summary>
	public class RankingClass : IComparable {

		// yyyy/MM/dd hh:mm, 順位, 総数
		public DateTime Date;        // 日付
		public int Total;            // 総数
		public int Rank;             // 順位

		//グラフ表示用の値
		public int Value {
			// Total 200 and Rank 1 give 199 * 1000 / 200 = 995, and Rank 200 gives 0; Total must
			// not be 0, which GetRankingList ensures by skipping such rows.
			get { return (Total - Rank) * 1000 / Total; }
		}

		public RankingClass( ConfigData config, DateTime date ) {
			//タイマー処理 CSVファイル保存処理
			this.Date = date;
			this.Total = config.Total;
			this.Rank = config.Rank;
		}

		//CSVの1行から作成
		public RankingClass( string line ) {
			// Fields keep their leading space, which int.TryParse accepts; a failed parse leaves
			// 0, and fewer than three fields throws.
			string[] values = line.Split( ',' );
			DateTime.TryParse( values[0], out this.Date );
			int.TryParse( values[1], out this.Rank );
			int.TryParse( values[2], out this.Total );
		}


		//CSVに追加する1行
		public string GetTextLine() {
			// Uses the current culture's general date pattern, read back by DateTime.TryParse; the
			// trailing newline keeps each append on its own line.
			return string.Format( "{0:G}, {1}, {2}{3}", Date, Rank, Total, Environment.NewLine );
		}

		//偏差値の計算
		public double GetDevValue() {
			return GetDevValue( this.Rank, this.Total );
		}

		public static double GetDevValue( int rank, int total ) {
			// Invalid input gives -1. Otherwise the result is a standard score among the values
			// total-(i-1) over total: for total 3 the values are 1, 2/3 and 1/3, the mean is 2/3
			// and the deviation is about 0.272, so rank 1 gives 50 + 10 * (1/3) / 0.272 ≈ 62.2.
			if ( total <= 0 || rank <= 0 ) {
				return -1;
			}

			//平均の式
			double avg = 0;
			for ( int i = 1; i <= total; i++ ) {
				// 小さい値が高評価
				double value = ( total - ( i - 1 ) ) / ( double ) ( total );

				//偏差値の平均を求める
				avg += value;
			}
			avg = avg / total;

			//偏差の式
			double sum = 0;
			for ( int i = 1; i <= total; i++ ) {
				// 小さい値が高評価
				double value = ( total - ( i - 1 ) ) / ( double ) ( total );

				//偏差値の式
				sum += Math.Pow( value - avg, 2 );
			}
			//偏差値の計算
			sum = Math.Sqrt( sum / total );

			double rankValue = ( total - ( rank - 1 ) ) / ( double ) ( total );

			//偏差値の計算
			return ( 10 * ( rankValue - avg ) ) / sum + 50;
		}


		//ランキング追加
		public void Append( string file ) {
			Encoding enc = Encoding.GetEncoding( "Shift-JIS" );
			string line = this.GetTextLine();
			ExFile.AppendAllText( file, line, enc );
		}
		//ランキングLIST取得
		public static ArrayList GetRankingList( string file ) {
			ArrayList list = new ArrayList();
			// Any exception, such as a missing file or a short line, ends reading and returns the
			// rows gathered so far.
			try {
				Encoding enc = Encoding.GetEncoding( "Shift-JIS" );
				string text = ExFile.ReadAllText( file, enc );
				//改行してStringの型に戻して
				foreach ( string line in text.Split( new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries ) ) {
					RankingClass ranking = new RankingClass( line );
					// Unranked rows and rows with no total are dropped, keeping file order.
					if ( ranking.Rank != -1 && ranking.Total > 0 ) {
						list.Add( ranking );
					}
				}
			} catch {
			}
			//リストデータを戻す
			return list;
		}

		public int CompareTo( object obj ) {
			RankingClass other = obj as RankingClass;
			if ( other == null ) {
				// Anything other than a RankingClass compares as equal.
				return 0;
			}
			return DateTime.Compare( this.Date, other.Date );
		}

		public override bool Equals( object obj ) {
			return base.Equals( obj );
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return string.Format( "{0:G}", Date );
		}
	}
}
