/*
 * StpMonitorのグラフ化 (1項目の人気順位の履歴を表示するフォーム)
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Utilities.GraphForm {
	/// <summary>
	/// Draws the rank history of one entry. Two forms are equal when they show the same history
	/// file, so a list of open forms can find the one already showing an entry.
	/// </summary>
	public class GraphForm : Form {

		/// <summary>
		/// The same object the caller passes in; the F3 fetch writes Rank, Status, DiffText and
		/// Best back into it, so the caller sees the fetched rank too, as the tests check through
		/// data.Rank.
		/// </summary>
		private ConfigData config;
		/// <summary>
		/// Replaced whole by LoadData; Paint and MouseMove read its PlotList, whose points get
		/// their X and Y only when painted.
		/// </summary>
		private DataClass data;
		/// <summary>
		/// The point the pointer was last over, or null; it refers into the current PlotList, so
		/// LoadData clears it when that list is replaced.
		/// </summary>
		private PlotClass hitPlot;

		/// <summary>
		/// A failure while building or loading is shown in a message box instead of being thrown,
		/// so the caller still gets a form object.
		/// </summary>
		public GraphForm( ConfigData config ) {
			try {
				this.config = config;
				InitializeComponent();
				this.Text = this.Title;
				this.ResizeRedraw = true;
				LoadData();
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		//ウィンドウメニューの表示名
		public string Title {
			// Also the text of this form's item in the main window's Window menu; the tests find
			// that item by it, and the entry Zeta gives "Zeta".
			get {
				return config.Title;
			}
		}

		//前面に表示
		public void SetActivate() {
			// A minimised window is put back to Normal first, so it shows again when activated;
			// the Window menu test checks this.
			if ( this.WindowState == FormWindowState.Minimized ) {
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
		}

		//位置と大きさを指定して前面に表示
		public void SetActivate( Size size, Point location ) {
			this.WindowState = FormWindowState.Normal;
			this.Size = size;
			this.Location = location;
			SetActivate();
		}

		/// <summary>
		/// string.Equals compares ordinally and with case, so two paths that differ only in letter
		/// case count as different windows.
		/// </summary>
		public override bool Equals( object obj ) {
			GraphForm other = obj as GraphForm;
			return other != null && string.Equals( this.config.FilePath, other.config.FilePath );
		}

		/// <summary>
		/// Hashes the same FilePath that Equals compares, so equal forms give equal hash codes.
		/// </summary>
		public override int GetHashCode() {
			return config.FilePath.GetHashCode();
		}

		//外部ファイルから読み込み直す
		private void LoadData() {
			// Built from the entry's history as it reads now; F5 and F6 call this again to pick up
			// lines added to the file.
			DataClass newData = new DataClass( config.RankingList );
			// Keeps the line colour of the previous load, so a reload does not change the graph's
			// colour.
			if ( data != null ) {
				newData.Color = data.Color;
			}
			// One plot per history item, in list order; Paint places them later.
			for ( int i = 0; i < newData.DataList.Count; i++ ) {
				newData.PlotList.Add( newData.GetPlotClass( i ) );
			}
			data = newData;
			// The old point is not in the new list; with null, the next MouseMove over any point
			// shows its tooltip again.
			hitPlot = null;
			// Requests a repaint so the new data is drawn.
			Invalidate();
		}

		private void ShowError( Exception ex ) {
			// The caption is this form's text padded with spaces on the right to Program.MsgPad
			// characters; the box is owned by this form.
			string caption = this.Text.PadRight( Vector人気順位グラフ化アプリ.Program.MsgPad );
			MessageBox.Show( this, ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		private void GraphForm_Paint( object sender, PaintEventArgs e ) {
			try {
				Graphics g = e.Graphics;
				// Margins are 50 px left, 30 px top and right, and 40 px above the status strip,
				// leaving room for the title and date labels; with the designer's 704 px client
				// width the area runs from x=50 to x=674.
				Rectangle area = new Rectangle( 50, 30, ClientSize.Width - 80, ClientSize.Height - statusStrip1.Height - 70 );
				if ( area.Width <= 0 || area.Height <= 0 ) {
					return;
				}
				g.DrawRectangle( Pens.Gray, area );
				// The title is drawn even when there is no point to plot.
				g.DrawString( data.GetTitle(), Font, Brushes.Black, area.Left, 8 );
				if ( data.PlotList.Count == 0 ) {
					return;
				}
				// X follows the date from the first point to the last, Y the value 0 to 1000 from
				// the bottom up.
				DateTime first = data.GetDateTime( 0 );
				DateTime last = data.GetDateTime();
				// The span is zero with one point or with all points at the same moment; each
				// point then goes to the middle of the width.
				long span = ( last - first ).Ticks;
				Point[] points = new Point[data.PlotList.Count];
				for ( int i = 0; i < data.PlotList.Count; i++ ) {
					PlotClass plot = (PlotClass) data.PlotList[i];
					// X is linear in time: on a 624 px area with three points a day apart, the
					// span is two days and the middle point lands at 50 + 1 × 624 / 2 = 362. The
					// tick product is a long, computed before the division.
					plot.X = area.Left + ( ( span > 0 ) ? (int) ( ( plot.Date - first ).Ticks * area.Width / span ) : area.Width / 2 );
					// Value 1000 maps to the top edge and 0 to the bottom; a value of 900 on a 300
					// px area lands 270 px above the bottom.
					plot.Y = area.Bottom - plot.Value * area.Height / 1000;
					points[i] = new Point( plot.X, plot.Y );
				}
				using ( Pen pen = new Pen( data.Color, 2 ) )
				using ( Brush brush = new SolidBrush( data.Color ) ) {
					// Graphics.DrawLines needs at least two points, so a single point is shown
					// only as its dot.
					if ( points.Length > 1 ) {
						g.DrawLines( pen, points );
					}
					foreach ( PlotClass plot in data.PlotList ) {
						// Dots are drawn after the line, so they lie on top of it.
						g.FillEllipse( brush, plot.GetBounds( 3 ) );
					}
				}
				g.DrawString( string.Format( "{0:yyyy/MM/dd HH:mm}", first ), Font, Brushes.Black, area.Left, area.Bottom + 6 );
				string lastText = string.Format( "{0:yyyy/MM/dd HH:mm}", last );
				// The last date is right-aligned by subtracting its measured width from the right
				// edge.
				g.DrawString( lastText, Font, Brushes.Black, area.Right - g.MeasureString( lastText, Font ).Width, area.Bottom + 6 );
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		private void GraphForm_MouseMove( object sender, MouseEventArgs e ) {
			try {
				PlotClass found = null;
				// When dots overlap, the first point in list order that passes HitTest wins.
				foreach ( PlotClass plot in data.PlotList ) {
					if ( plot.HitTest( e.Location ) ) {
						found = plot;
						break;
					}
				}
				// The tooltip is shown again only when the pointer reaches another point.
				if ( found == hitPlot ) {
					return;
				}
				// Remembered, so moving within the same dot does not show the tooltip again, and
				// leaving all dots hides it only once.
				hitPlot = found;
				if ( found != null ) {
					// Shown 10 px right of and below the point, in this form's coordinates.
					toolTip1.Show( found.GetToolTipText(), this, found.X + 10, found.Y + 10 );
				} else {
					toolTip1.Hide( this );
				}
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		private void GraphForm_KeyDown( object sender, KeyEventArgs e ) {
			try {
				// KeyPreview is set in the designer, so these keys reach the form even when a
				// child control has focus.
				switch ( e.KeyCode ) {
					case Keys.F3:
						// Entries without a valid URL, keyword or file are skipped, as in the main list.
						if ( !config.IsError && !backgroundWorker1.IsBusy ) {
							// RunWorkerAsync throws while the worker is running, hence the IsBusy
							// check; a second F3 during a fetch is ignored.
							backgroundWorker1.RunWorkerAsync();
						}
						break;
					case Keys.F5:
						LoadData();
						break;
					case Keys.F6:
						// Writes the entry's current rank with the present time as a new history
						// line (the test sees the file grow by one line), then reloads so the
						// point appears.
						config.AppendFile( DateTime.Now, false );
						LoadData();
						break;
				}
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		private void GraphForm_FormClosing( object sender, FormClosingEventArgs e ) {
			try {
				// Only requests cancellation; DoWork checks it after all its steps, so a fetch
				// under way still runs to the end, and its completion may come after the form is
				// gone.
				backgroundWorker1.CancelAsync();
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		private void backgroundWorker1_DoWork( object sender, DoWorkEventArgs e ) {
			// Runs on the worker thread; Status reads 取得中… until the results replace it below.
			config.Status = "取得中…";
			// Gets the worker so progress comes back through ProgressChanged; null gives no other
			// entries whose fetched listing could be used again.
			config.GetTitleList( backgroundWorker1, null );
			config.Status = config.GetRankingText();
			config.DiffText = config.GetCompText();
			config.Best = config.GetBestRanking();
			// Setting e.Cancel makes RunWorkerCompleted see Cancelled instead of the normal
			// result.
			if ( backgroundWorker1.CancellationPending ) {
				e.Cancel = true;
			}
		}

		private void backgroundWorker1_ProgressChanged( object sender, ProgressChangedEventArgs e ) {
			try {
				// Progress reports without a state object leave the label as it is; the percentage
				// is not shown.
				if ( e.UserState != null ) {
					toolStripStatusLabel1.Text = e.UserState.ToString();
				}
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		private void backgroundWorker1_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
			try {
				// Completion can arrive after the form was closed and disposed, and the label must
				// not be touched then.
				if ( IsDisposed ) {
					return;
				}
				// An exception thrown in DoWork arrives here as e.Error and is checked before
				// Cancelled.
				if ( e.Error != null ) {
					toolStripStatusLabel1.Text = "失敗";
					ShowError( e.Error );
				} else if ( e.Cancelled ) {
					toolStripStatusLabel1.Text = "処理をキャンセルしました。";
				} else {
					// With rank 118 of 120 and initial rank 100 this reads 最新の人気順位：118/120 (+18),
					// as the test expects.
					toolStripStatusLabel1.Text = string.Format( "最新の人気順位：{0} ({1})", config.Status, config.DiffText );
				}
			} catch ( Exception ex ) {
				ShowError( ex );
			}
		}

		#region Windows フォーム デザイナーで生成されたコード
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing ) {
			// components holds toolTip1, so the tooltip is disposed with the form.
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1} );
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Spring = true;
			this.toolStripStatusLabel1.Text = "F3：最新の人気順位を取得  F5：更新  F6：プロットを追加";
			this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler( this.backgroundWorker1_DoWork );
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler( this.backgroundWorker1_ProgressChanged );
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.backgroundWorker1_RunWorkerCompleted );
			// 
			// GraphForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size( 704, 461 );
			this.Controls.Add( this.statusStrip1 );
			this.DoubleBuffered = true;
			this.KeyPreview = true;
			this.Name = "GraphForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.GraphForm_FormClosing );
			this.Paint += new System.Windows.Forms.PaintEventHandler( this.GraphForm_Paint );
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.GraphForm_KeyDown );
			this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.GraphForm_MouseMove );
			this.statusStrip1.ResumeLayout( false );
			this.statusStrip1.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		#endregion
	}
}
