/*
 * StpMonitorのグラフ化
 */
using System;
using System.Collections;
using System.Drawing;


namespace Utilities.GraphForm {

	/// <summary>
	/// One plotted series: a file's history rows as RankingClass items, plus the color and
	/// visibility used for drawing.
	/// </summary>
	public class DataClass {

		public int Type;        // 種類
		public ArrayList DataList = new ArrayList();  // 元データ
		public ArrayList PlotList = new ArrayList();  // 表示用データ

		public Color Color;     // 表示色
		public bool Visible;    // 表示フラグ

		public DataClass( ArrayList list ) {
			Type = 1;

			// The caller's list is stored and then sorted in place, so it is reordered by date.
			DataList = list;        // 元データ

			//初期化
			Color = ColorClass.GetColor();
			Visible = true;         // 表示フラグ

			// 古い順に並び替え
			DataList.Sort();
		}

		/// <summary>
		/// A 0 to 1000 score in which a better rank is higher.
		/// </summary>
		public int GetValue( int index ) {
			return ( (RankingClass) DataList[index] ).Value;
		}
		//最終データの日時
		public DateTime GetDateTime() {
			int index = DataList.Count - 1;
			return GetDateTime( index );
		}

		public DateTime GetDateTime( int index ) {
			// Below range gives MinValue and past the end gives MaxValue, so an empty series
			// yields MinValue.
			if ( index < 0 ) {
				return DateTime.MinValue;
			}
			if ( index >= DataList.Count ) {
				return DateTime.MaxValue;
			}
			return ( (RankingClass) DataList[index] ).Date;
		}

		public PlotClass GetPlotClass( int index ) {
			//範囲外ならnew
			if ( index < 0 || index >= DataList.Count ) {
				// The empty point has a null Ranking.
				return new PlotClass();
			}
			return new PlotClass( (RankingClass) DataList[index] );
		}

		public override string ToString() {
			return "Ranking";
		}
		//グラフ(折れ線)のTitle
		public string GetTitle() {
			if ( DataList.Count != 0 ) {
				// After the date sort this is the newest row.
				RankingClass ranking = (RankingClass) DataList[DataList.Count - 1];
				int rank = ranking.Rank; //外部ファイルのYYYY/MM/DD,100,1000 rank は100
				return string.Format( "Ranking: {0:#,0}/{1:#,0}", rank, ranking.Total );
			}
			return string.Empty;
		}
	}
}
