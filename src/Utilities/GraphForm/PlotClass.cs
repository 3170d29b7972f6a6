/*
 * StpMonitorのグラフ化
 */
using System;
using System.Drawing;


namespace Utilities.GraphForm {
	/// <summary>
	/// One graph point: X and Y are screen coordinates set from outside, while Date and Value come
	/// from a history row.
	/// </summary>
	public class PlotClass {

		public int X;
		public int Y;
		public int Value;

		public DateTime Date;

		//外部ファイルのRANKINGLIST
		public RankingClass Ranking;

		/// <summary>
		/// Ranking stays null here, and GetToolTipText needs it set.
		/// </summary>
		public PlotClass() {
			//中身なし
		}

		public PlotClass( RankingClass ranking ) {
			this.Ranking = ranking;

			//元データはCSVファイルから読み込んで作成しているので、各行のDate,Value(計算して求めている)をセット
			this.Date = ranking.Date;
			this.Value = ranking.Value;
		}

		public string GetToolTipText() {
			return string.Format( "Ranking: {0:#,0}/{1:#,0}\n{2:yyyy/MM/dd(ddd) HH:mm}", this.Ranking.Rank, this.Ranking.Total, this.Date );
		}

		public bool HitTest( Point point ) {
			// A 10 by 10 box centred on the point; at X 100, Y 40 it is (95, 35, 10, 10), right
			// and bottom edges excluded.
			return GetBounds( 5 ).Contains( point );
		}

		public Rectangle GetBounds( Int32 val ) {
			return new Rectangle( X - val, Y - val, val * 2, val * 2 );
		}

		public override string ToString() {
			return string.Format( "{0}, {1}, {2:g}, {3}", X, Y, Date, Value );
		}
	}
}
