/*
 * Runs the main window, which edits a list of ConfigData entries in a grid, fetches their
 * popularity ranks in the background and opens GraphForm windows for them. The list lives in
 * configList, which is the data source of bindingSource and so of the grid, and most handlers
 * treat a grid row index as the same index in configList. A text file is read into the list on
 * Shown, by Open or by a dropped .txt file. It is written back by Save, Save As or the auto run.
 * One BackgroundWorker does all fetching: it takes a URL string, a list of selected entries, or a
 * bool meaning the whole list, and reports back per entry so only that row is refreshed. With the
 * auto flag the form fetches everything at Shown, appends plots, saves the file and may then close
 * itself by timer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Text.RegularExpressions;
using Utilities.GraphForm;

namespace Vector人気順位グラフ化アプリ
{
    /// <summary>
    /// Main window. Its fields hold the bound entry list, the open graph windows and the edit and
    /// auto state. Most UI handlers wrap their body in try/catch and report failures through
    /// ShowError rather than letting them escape.
    /// </summary>
    public class MainForm : Form
    {
        //-------------------------------------------------------------packe-------------------------------------------------------------//
        //-------------------------------------------------------------public------------------------------------------------------------//
        public MainForm (string file,bool auto)
        {
            try
            {
                // Both values are stored before InitializeComponent. Nothing reads them until
                // Shown, which opens fileName and, when autoFlag is true, starts the unattended
                // run.
                fileName = file;
                autoFlag = auto;
                InitializeComponent();
            }
            catch(Exception e)
            {
                ShowError(e);
            }
        }

        //-------------------------------------------------------------private-----------------------------------------------------------//
        private string fileDir
        {
            // Gives the folder of the current file, or the program's startup folder when no file
            // is named. DoWork gives this folder to entries created from a dropped URL.
            get{return (!string.IsNullOrEmpty(fileName)) ? Path.GetDirectoryName(fileName) : Application.StartupPath;}
        }
        /// <summary>
        /// Writing the flag also rewrites the status label, so a trailing '*' marks unsaved edits.
        /// The worker thread sets it too, which is why SetStatusLabel marshals to the UI thread.
        /// </summary>
        private bool editFlag{get{return _editFlag;}set{SetStatusLabel(fileName,(_editFlag=value));}}

        //-------------------------------------------------------------フィールド-----------------------------------------------------------//
        private string fileName = string.Empty;
        /// <summary>
        /// loadFlag becomes true once Shown starts. After that, any Enter on the form, menu or grid
        /// clears autoFlag, so user interaction stops an unattended close. _editFlag is the backing
        /// field of editFlag and is read directly where the label must be redrawn without changing
        /// the flag.
        /// </summary>
        private bool loadFlag,autoFlag,_editFlag;
        /// <summary>
        /// Open graph windows. Each also has an item under the Window menu whose Tag is the form,
        /// and graphForm_FormClosed removes both together.
        /// </summary>
        private List<GraphForm> formList = new List<GraphForm>();
        /// <summary>
        /// The entry list bound to the grid through bindingSource. Its order is the grid's row
        /// order, which handlers rely on when they index it with a row index. Sorting reorders it
        /// in place.
        /// </summary>
        private List<ConfigData> configList = new List<ConfigData>();
        /// <summary>
        /// Bold variant of the grid font, made on first need in CellFormatting and reused
        /// afterwards.
        /// </summary>
        private Font boldFont;
        private BindingSource bindingSource = new BindingSource();

        //-------------------------------------------------------------プライベート-----------------------------------------------------------//
        private void MainForm_Load (object sender, EventArgs e)
        {
            try
            {
                // The caption carries the product version, and ShowError pads this text for its
                // dialog captions.
                Text = string.Format("Vector人気順位グラフ化アプリ  - Version {0}",Application.ProductVersion);

                //データグリッドビュー
                dataGridView1.AutoGenerateColumns = false;
                // The header click handler sorts the list itself; Mono's automatic sort would reset the glyph it reads.
                foreach(DataGridViewColumn column in dataGridView1.Columns)column.SortMode = DataGridViewColumnSortMode.Programmatic;
                // Columns are defined in the designer with DataPropertyName. AutoGenerateColumns
                // is turned off before binding so other public properties of ConfigData do not
                // appear as extra columns.
                dataGridView1.DataSource = bindingSource;
                // Binding and conversion errors from the grid and the binding source are shown as
                // message boxes. The handlers are removed again in FormClosing.
                dataGridView1.DataError += new DataGridViewDataErrorEventHandler(DataGridView_DataError);
                bindingSource.DataError += new BindingManagerDataErrorEventHandler(BindingSource_DataError);
                // Mono never raises RowValidating, so leaving a row runs the same row check.
                dataGridView1.RowLeave += (s, ev) => dataGridView1_RowValidating(s, new DataGridViewCellCancelEventArgs(ev.ColumnIndex, ev.RowIndex));

                //設定
                Program.Setting = SettingClass.Load();
                // The menu check mirrors the stored flag, and 設定を保存ToolStripMenuItem_Click writes
                // it back.
                設定を保存ToolStripMenuItem.Checked = Program.Setting.SaveXML;
                // Only the diff column (index 4) and the best column (index 5) can be hidden.
                // Their ColumnClass settings go into these menu items' Tags, replacing the string
                // tags set in the designer. The four other column items keep string tags and stay
                // disabled.
                比較ToolStripMenuItem.Tag = Program.Setting.Main.GetColumn(4,"DiffText");
                最高順位ToolStripMenuItem.Tag = Program.Setting.Main.GetColumn(5,"Best");
                // The settings column list is rebuilt from exactly these two objects. The menu
                // Tags and Program.Setting therefore share the same objects, so later toggles in
                // 表示列ToolStripMenuItem_Click are saved with the settings.
                Program.Setting.Main.Columns.Clear();
                foreach (ToolStripMenuItem x in new ToolStripMenuItem[]{比較ToolStripMenuItem,最高順位ToolStripMenuItem})
                {
                    SettingClass.MainClass.ColumnClass data = x.Tag as SettingClass.MainClass.ColumnClass;
                    // Applies the saved visibility to both the grid column at data.Index and the
                    // menu check.
                    dataGridView1.Columns[data.Index].Visible = x.Checked = data.Visible;
                    Program.Setting.Main.Columns.Add(data);
                }

                CenterToScreen();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void MainForm_Shown (object sender, EventArgs e)
        {
            try
            {
                // Set before ReadFile, so from now on MainForm_Enter ends auto mode as soon as the
                // user focuses the form.
                loadFlag = true;
                ReadFile(fileName);
                // Binding the list adds grid rows, which raises RowsAdded and sets editFlag.
                // Clearing it afterward leaves a freshly opened file unmarked.
                editFlag = false;
                if(autoFlag)
                {
                    if(!backgroundWorker1.IsBusy)
                    {
                        //前面に表示する。
                        TopMost = !(TopMost = true);
                        Activate();
                        // The bool argument true makes DoWork fetch every entry, append a plot to
                        // each and write the file. RunWorkerCompleted then arms the auto-close
                        // timer.
                        backgroundWorker1.RunWorkerAsync(true);
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void MainForm_FormClosing(object sender,FormClosingEventArgs e)
        {
            try
            {
                // The discard prompt is skipped in auto mode and when the task manager or an OS
                // shutdown closes the form, so an unattended run can close without waiting for
                // input.
                if(editFlag && !autoFlag && e.CloseReason != CloseReason.TaskManagerClosing && e.CloseReason != CloseReason.WindowsShutDown)
                {
                    string caption = this.Text.PadRight(Program.MsgPad);
                    if(MessageBox.Show(this,"編集を破棄しても宜しいですか？",caption,MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // Settings are handed to SettingClass.Save on every close that is not cancelled,
                // auto-close included.
                SettingClass.Save(Program.Setting);
                dataGridView1.DataError -= new DataGridViewDataErrorEventHandler(DataGridView_DataError);
                bindingSource.DataError -= new BindingManagerDataErrorEventHandler(BindingSource_DataError);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void MainForm_Enter(object sender,EventArgs e)
        {
            try
            {
                // Wired to the Enter events of the form, the menu strip and the grid. Once the
                // form has loaded, any of them turns auto mode off, which keeps RunWorkerCompleted
                // from starting the close timer.
                if(loadFlag)
                {
                    autoFlag = false;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Chooses the drop effect that MainForm_DragDrop later branches on: Link for a dragged
        /// URL, Copy for files, None for anything else.
        /// </summary>
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                //URLである
                if(e.Data.GetDataPresent("UniformResourceLocator"))
                {
                    e.Effect = DragDropEffects.Link;
                }
                //ファイルがドロップされた
                else if(e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Handles the two drops allowed by MainForm_DragEnter. A URL becomes a new entry through
        /// the worker, and each existing .csv or .txt file among the dropped files is opened.
        /// </summary>
        private void MainForm_DragDrop(object sender,DragEventArgs e)
        {
            try
            {
                //URL
                if(e.Effect == DragDropEffects.Link)
                {
                    string url = e.Data.GetData(DataFormats.Text).ToString();
                    // The URL must pass ConfigData.Validating and the worker must be idle,
                    // otherwise the drop does nothing. The new entry reaches configList only in
                    // RunWorkerCompleted.
                    if(ConfigData.Validating(url) && !backgroundWorker1.IsBusy)
                    {
                        backgroundWorker1.RunWorkerAsync(url);
                        // The list is marked edited at once, before the fetch has finished.
                        editFlag = true;
                    }
                }
                //ファイルがドロップされた
                else if(e.Effect == DragDropEffects.Copy)
                {
                    string[] dragFiles = (string[])e.Data.GetData(DataFormats.FileDrop,false);
                    foreach(string file in dragFiles)
                    {
                        FileInfo info = new FileInfo(file);
                        if(info.Exists)
                        {
                            //設定ファイルを読み込む
                            if(string.Equals(info.Extension,".csv",StringComparison.CurrentCultureIgnoreCase))
                            {
                                // A dropped .csv is opened straight into a graph window from the
                                // file; the list is not changed.
                                ConfigData data = new ConfigData(info);
                                graphForm_FormShow(data);
                            }

                            //他のファイル
                            if(string.Equals(info.Extension,".txt",StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Answering No to either prompt returns from the handler, so any
                                // files later in the dropped set are not looked at.
                                if(MessageBox.Show(this,string.Format("「{0}」を読み込みますか？",file),this.Text.PadLeft(Program.MsgPad),MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)return;
                                if(editFlag && MessageBox.Show(this,"編集を破棄しても宜しいですか？",this.Text.PadRight(Program.MsgPad),MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)return;
                                // Graph windows are closed before the list is replaced. fileName
                                // is set to the dropped file so that Save writes back to it.
                                全て閉じるToolStripMenuItem_Click(sender,e);
                                ReadFile(fileName = file);
                                editFlag = false;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Reports a grid data error as a message box built from its exception.
        /// </summary>
        private void DataGridView_DataError (object sender,DataGridViewDataErrorEventArgs e)
        {
            try
            {
                ShowError(e.Exception);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Reports exceptions raised while the binding source moves values between the list and the
        /// grid.
        /// </summary>
        private void BindingSource_DataError (object sender,BindingManagerDataErrorEventArgs e)
        {
            try
            {
                ShowError(e.Exception);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        
        /// <summary>
        /// All error reports end in the three-argument overload. It shows a box owned by this form,
        /// with the window caption padded to Program.MsgPad characters.
        /// </summary>
        private void ShowError (Exception ex)
        {
            ShowError(ex.Message);
        }
        private void ShowError (string error)
        {
            ShowError(error,MessageBoxIcon.Error);
        }
        private void ShowError (string error,MessageBoxIcon icon)
        {
            string caption = this.Text.PadRight(Program.MsgPad);
            MessageBox.Show(this,error,caption,MessageBoxButtons.OK,icon);
        }
        
        /// <summary>
        /// Save is enabled only when there are unsaved edits and a file name exists, so a list
        /// started by New must go through Save As.
        /// </summary>
        private void ファイルToolStripMenuItem_DropDownOpening (object sender,EventArgs e)
        {
            try
            {
                上書き保存ToolStripMenuItem.Enabled = editFlag && !string.IsNullOrEmpty(fileName);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Starts an empty list: ReadFile with an empty name yields a new empty list, and the
        /// cleared fileName makes the status label show no file name.
        /// </summary>
        private void 新規ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                if(editFlag && MessageBox.Show(this,"編集を破棄しても宜しいですか？",this.Text.PadRight(Program.MsgPad),MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)return;
                全て閉じるToolStripMenuItem_Click(sender,e);
                ReadFile(fileName=string.Empty);
                editFlag = false;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Opens a file chosen in the dialog, after the discard prompt. The dialog starts in the
        /// current file's folder with its name, or in the startup folder with Config.txt when no
        /// file is set.
        /// </summary>
        private void 開くToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                if(editFlag && MessageBox.Show(this,"編集を破棄しても宜しいですか？",this.Text.PadRight(Program.MsgPad),MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes)return;
                FileDialog fileDialog = openFileDialog1;
                fileDialog.DefaultExt = "txt";
                fileDialog.InitialDirectory = (string.IsNullOrEmpty(fileName)) ? Application.StartupPath : Path.GetDirectoryName(fileName);
                fileDialog.FileName = (string.IsNullOrEmpty(fileName)) ? "Config.txt" : Path.GetFileName(fileName);
                fileDialog.Filter = "テキスト(*.txt)|*.txt|すべて(*.*)|*.*";
                fileDialog.FilterIndex = 1;
                if(fileDialog.ShowDialog() == DialogResult.OK)
                {
                    全て閉じるToolStripMenuItem_Click(sender,e);
                    ReadFile(fileName=fileDialog.FileName);
                    editFlag = false;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 上書き保存ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Only reachable with a file name, since the menu item is disabled otherwise.
                WriteFile(fileName);
                // Redraws every row from the list. The false argument means the set of properties
                // is unchanged and only the values are re-read.
                bindingSource.ResetBindings(false);
                editFlag = false;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Writes to a chosen file and makes it the current file, so later Save commands and the
        /// status label use the new name.
        /// </summary>
        private void 名前を付けて保存ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                FileDialog fileDialog = saveFileDialog1;
                fileDialog.DefaultExt = "txt";
                fileDialog.InitialDirectory = (string.IsNullOrEmpty(fileName)) ? Application.StartupPath : Path.GetDirectoryName(fileName);
                fileDialog.FileName = (string.IsNullOrEmpty(fileName)) ? "Config.txt" : Path.GetFileName(fileName);
                fileDialog.Filter = "テキスト(*.txt)|*.txt|すべて(*.*)|*.*";
                fileDialog.FilterIndex = 1;
                if(fileDialog.ShowDialog() == DialogResult.OK)
                {
                    WriteFile(fileName=fileDialog.FileName);
                    bindingSource.ResetBindings(false);
                    editFlag = false;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 終了ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Closing goes through MainForm_FormClosing, so the discard prompt and the
                // settings save apply here too.
                Close();
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        
        private void ReadFile (string file)
        {
            // A missing file or an empty name gives an empty list, which is how New starts a blank
            // list; the grid is bound to the new list. The grid is bound again after the list is set:
            // under Mono its columns bind only to a list that is already there, and an empty list
            // replacing a shown one otherwise throws "list position".
            dataGridView1.DataSource = null;
            // The same list object becomes both configList and the binding source's data, so grid
            // edits, additions and deletions change configList directly.
            bindingSource.DataSource = (configList = (!File.Exists(file)) ? new List<ConfigData>() : ConfigData.ReadFile(file) );
            dataGridView1.DataSource = bindingSource;
            // The label keeps the current edit mark. Callers reset editFlag afterward when the
            // load should count as unchanged.
            SetStatusLabel(file);
        }
        private void WriteFile (string file)
        {
            // Writes the whole list through ConfigData.WriteFile. Callers clear the edit mark, not
            // this method.
            ConfigData.WriteFile(configList,file);
            SetStatusLabel(file);
        }
        
        private void SetStatusLabel (string file)
        {
            // Redraws the label with the stored edit state, without changing editFlag.
            SetStatusLabel(file,_editFlag);
        }
        private void SetStatusLabel (string file,bool edit)
        {
            // The fetch worker sets editFlag too; the label is changed on the UI thread only.
            if(InvokeRequired){Invoke(new Action<string,bool>(SetStatusLabel),file,edit);return;}
            // For a file named Config.txt with unsaved edits, the label reads 'ファイル：Config.txt*'
            // and the tooltip shows the full path. With no file, the label is just 'ファイル：'.
            toolStripStatusLabel1.Text = string.Format("ファイル：{0}{1}",Path.GetFileName(file),edit ? "*" : "");
            toolStripStatusLabel1.ToolTipText = string.Format("ファイル：{0}",file);
        }
        
        private void 編集ToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                //ビジー状態ではない
                bool busy = backgroundWorker1.IsBusy;
                // Fetch is offered only while the worker is idle, and Cancel only while it runs.
                人気順位を取得ToolStripMenuItem.Enabled = !(中止ToolStripMenuItem.Enabled = busy);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 人気順位を取得ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // false fetches all entries but neither appends plots nor writes the file, so the
                // results only update the rows.
                if(!backgroundWorker1.IsBusy)backgroundWorker1.RunWorkerAsync(false);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Appends a plot stamped with the current time to every entry not equal to
        /// ConfigData.Empty, then refreshes that row. index counts every entry, so it stays equal
        /// to the row index.
        /// </summary>
        private void プロットを追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int index = 0;
                foreach(ConfigData data in configList)
                {
                    if(data.CompareTo(ConfigData.Empty) != 0)
                    {
                        data.AppendFile(DateTime.Now,false);
                        bindingSource.ResetItem(index);
                    }
                    index++;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 中止ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Only requests cancellation. DoWork checks it after each entry, so the entry
                // being fetched finishes first, and RunWorkerCompleted then reports the cancel.
                backgroundWorker1.CancelAsync();
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        
        private void 表示ToolStripMenuItem_DropDownOpening (object sender,EventArgs e)
        {
            try
            {
                // The menu check is read from TopMost each time the menu opens, so it also
                // reflects changes made by the status-bar button.
                最前面に表示ToolStripMenuItem.Checked = TopMost;
                // Arranging is offered only when at least one graph window is open.
                重ねて表示ToolStripMenuItem.Enabled = 並べて表示ToolStripMenuItem.Enabled = (formList.Count > 0);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 最前面に表示ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Flips the check and applies it to TopMost. The status-bar button text gains a
                // leading '*' while the form stays on top.
                TopMost = (最前面に表示ToolStripMenuItem.Checked = !最前面に表示ToolStripMenuItem.Checked);
                toolStripDropDownButton1.Text = TopMost ? "*最前面" : "最前面";
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Cascades all graph windows at 720×500 from the working area's top-left, each 30 pixels
        /// right and down from the last. On a 1920×1040 area at 0,0, windows go to (30,30), (60,60)
        /// and on to (540,540). The next, (570,570), would pass the bottom (570+500 &gt; 1040), so
        /// it moves to (600,30) and the cascade continues from the top.
        /// </summary>
        private void 重ねて表示ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                int width = Screen.GetWorkingArea(this).Width;
                int height = Screen.GetWorkingArea(this).Height;
                int left = Screen.GetWorkingArea(this).Left;
                int top = Screen.GetWorkingArea(this).Top;
                Size size = new Size(720,500);
                Point origin = new Point(left,top);
                foreach(GraphForm s in formList)
                {
                    origin.Offset(30,30);
                    // The right-edge check runs first and restarts at the top-left corner. The
                    // bottom-edge check then shifts one step right and back to the top.
                    if(origin.X + size.Width > left + width){origin.X = left + 30;origin.Y = top + 30;}
                    if(origin.Y + size.Height > top + height){origin.X += 30;origin.Y = top + 30;}
                    s.SetActivate(size,origin);
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Tiles graph windows in screen quadrants in list order: top-left, top-right, bottom-left,
        /// bottom-right. The fifth and later windows start again from top-left and stack on earlier
        /// ones.
        /// </summary>
        private void 並べて表示ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                int width = Screen.GetWorkingArea(this).Width;
                int height = Screen.GetWorkingArea(this).Height;
                int left = Screen.GetWorkingArea(this).Left;
                int top = Screen.GetWorkingArea(this).Top;
                // One window keeps 720×500, two get half the width at 500 high, and three or more
                // get a quarter of the screen each. On a 1920×1040 area with three windows, each
                // is 960×520, placed at (0,0), (960,0) and (0,520).
                Size size = new Size((formList.Count <= 1) ? 720 : width / 2,(formList.Count <= 2) ? 500 : height / 2);
                Point origin = new Point(left,top);
                int index = 0;
                foreach(GraphForm s in formList)
                {
                    switch(index % 4)
                    {
                        case 0: origin.X = left; origin.Y = top; break;
                        case 1: origin.X = width / 2 + left; origin.Y = top; break;
                        case 2: origin.X = left; origin.Y = height / 2 + top; break;
                        case 3: origin.X = width / 2 + left; origin.Y = height / 2 + top; break;
                    }
                    s.SetActivate(size,origin);
                    ++index;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void toolStripDropDownButton_Click (object sender,EventArgs e)
        {
            try
            {
                // The status-bar button does exactly what the View menu's topmost item does.
                最前面に表示ToolStripMenuItem_Click(sender,e);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void ウィンドウToolStripMenuItem_DropDownOpening (object sender,EventArgs e)
        {
            try
            {
                全て閉じるToolStripMenuItem.Enabled = (formList.Count > 0);
                // The Window menu holds two fixed items, the close-all item and this separator. A
                // count above two means graph-window items follow, and only then is the separator
                // shown.
                toolStripSeparator6.Visible = (ウィンドウToolStripMenuItem.DropDownItems.Count > 2);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 全て閉じるToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Each Close raises FormClosed, and graphForm_FormClosed removes that form from
                // formList. That removal is what shrinks the list so the loop ends.
                while(formList.Count > 0)
                {
                    GraphForm s = formList[0];
                    if(s != null && !s.IsDisposed)s.Close();
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void graphFormMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                // The menu item's Tag is the graph window it was created for in
                // graphForm_FormShow. A disposed window is ignored.
                GraphForm s = (menuItem != null) ? menuItem.Tag as GraphForm : null;
                if(s != null && !s.IsDisposed)s.SetActivate();
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 表示列ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                // Only the diff and best items carry a ColumnClass Tag. The other items have
                // string Tags and are disabled, so data is null for them.
                menuItem.Checked = !menuItem.Checked;
                SettingClass.MainClass.ColumnClass data = menuItem.Tag as SettingClass.MainClass.ColumnClass;
                if(data != null)
                {
                    // Sets the grid column and the shared settings object together, so the choice
                    // is kept when settings are saved.
                    dataGridView1.Columns[data.Index].Visible = data.Visible = menuItem.Checked;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 一定時間後に閉じるToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Shows the current auto-close setting. Writing the text raises TextChanged, which
                // parses it back into the same setting.
                toolStripTextBox1.Text = (!Program.Setting.Auto.AutoClose)? "無効" : string.Format("{0:#,0} 秒後",Program.Setting.Auto.ElapsedSec);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void toolStripTextBox1_Validating (object sender,CancelEventArgs e)
        {
            
        }
        /// <summary>
        /// Parses the box into the auto-close setting on each change. '無効', or any text that is not
        /// digits with optional commas and '秒後', turns auto-close off. For example, '1,200 秒後'
        /// gives the group '1,200', then 1200, so AutoClose is true and ElapsedSec is 1200. '15000'
        /// parses but fails value &lt; 10000, so AutoClose is false and ElapsedSec keeps its old
        /// value.
        /// </summary>
        private void toolStripTextBox1_TextChanged (object sender,EventArgs e)
        {
            try
            {
                // A box holding only '無効' becomes empty, which the match below cannot accept,
                // leaving an empty value.
                string text = Regex.Replace(toolStripTextBox1.Text,"^\\s*無効\\s*$","");
                text = Regex.Match(text,"^\\s*(?<value>[\\d,]+)\\s*(秒後)?\\s*$").Groups["value"].Value;
                text = text.Replace(",","");
                text = text.Trim();
                int value;
                // A failed parse, such as a digit string too large for int, becomes -1 and fails
                // the range check.
                if(!int.TryParse(text,out value))value = -1;
                // The assignment inside the condition stores whether auto-close is on. ElapsedSec
                // changes only when the new value is accepted.
                if(Program.Setting.Auto.AutoClose = (!string.IsNullOrEmpty(text) && value >= 0 && value < 10000))
                {
                    Program.Setting.Auto.ElapsedSec = value;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 設定を保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the check and stores it in Program.Setting.SaveXML.
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                menuItem.Checked = !menuItem.Checked;
                Program.Setting.SaveXML = menuItem.Checked;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void vectorサイトを開くToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Opens a fixed site address through OpenURL.
                string url = "https://www.vector.co.jp/";
                OpenURL(url);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void ヘルプの表示ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // The help and version dialogs come from Program and are shown over this form.
                Program.ShowHelp(this);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void バージョン情報ToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                Program.ShowInfo(this);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        
        private void OpenURL (string url)
        {
            // Starts a process whose file name is the URL itself, leaving the system to pick the
            // program that opens it. The Process object is not kept.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = url;
            p.Start();
        }
        
        /// <summary>
        /// Runs on the worker thread and takes one of three arguments. A URL string builds a single
        /// new entry, returned as the result; a List&lt;ConfigData&gt; holds selected entries; a
        /// bool means all of configList. Rows are refreshed through ReportProgress rather than
        /// touched here.
        /// </summary>
        private void backgroundWorker1_DoWork (object sender,DoWorkEventArgs e)
        {
            // A null argument does nothing and completes with a null result.
            if (e.Argument == null)return;
            string url = e.Argument as string;
            if(!string.IsNullOrEmpty(url))
            {
                // The entry's FileDir is set to the current file's folder before it is handed
                // back. It is added to configList only in RunWorkerCompleted, on the UI thread.
                ConfigData data = ConfigData.GetConfigClass(backgroundWorker1, url);
                data.FileDir = fileDir;
                e.Result = data;
                editFlag = true;
                return;
            }
            // A list argument is used as given; any other non-string argument falls back to the
            // whole configList.
            List<ConfigData> list = e.Argument as List<ConfigData> ?? configList;
            // Plots are appended and the file is written only when the argument is the bool true,
            // as the auto run passes. false and a list both leave the file alone.
            bool appendFileFlag = e.Argument.GetType().Equals(typeof(bool)) && (bool)e.Argument;
            // Collects the entries fetched so far in this run; each later GetTitleList call
            // receives it.
            List<ConfigData> titleList = new List<ConfigData>();
            for(int i=0; i<list.Count; i++)
            {
                ConfigData data = list[i];
                // Entries flagged IsError are skipped and keep their previous status.
                if(data.IsError)continue;
                data.Status = "取得中…";
                // Progress -1 switches the bar to marquee, and passing the entry as user state
                // makes ProgressChanged refresh only its row. The report is sent before and after
                // the fetch, so '取得中…' shows while waiting.
                backgroundWorker1.ReportProgress(-1,data);
                data.GetTitleList (backgroundWorker1,titleList);
                // Status, diff text and best rank are recomputed from the fetched data before the
                // second report redraws the row.
                data.Status = data.GetRankingText();
                data.DiffText = data.GetCompText();
                data.Best = data.GetBestRanking();
                backgroundWorker1.ReportProgress(-1,data);
                if(appendFileFlag)data.AppendFile(DateTime.Now,true);
                titleList.Add(data);
                editFlag = true;
                // Cancellation is checked only after an entry is complete. e.Cancel makes
                // RunWorkerCompleted see Cancelled.
                if (backgroundWorker1.CancellationPending){e.Cancel = true;break;}
            }
            // This write also runs after a cancelled loop, so entries finished before the cancel
            // are saved to fileName, and the edit mark is then cleared.
            if(appendFileFlag)
            {
                WriteFile(fileName);
                editFlag = false;
            }
        }
        private void backgroundWorker1_ProgressChanged (object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Percentages 0 to 100 show a normal bar. The -1 used by DoWork, or any other
                // value, shows a marquee.
                if(0 <= e.ProgressPercentage && e.ProgressPercentage <= 100)
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                    toolStripProgressBar1.Value = e.ProgressPercentage;
                }
                else
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
                    toolStripProgressBar1.Value = 0;
                }

                if (e.UserState != null)
                {
                    ConfigData data = e.UserState as ConfigData;
                    if(data != null)
                    {
                        // An entry not found in configList gives -1 and is not refreshed.
                        int index = configList.IndexOf(data);
                        if(index != -1)
                        {
                            bindingSource.ResetItem(index);
                        }
                    }
                    else
                    {
                        // Any other user state is shown as text in the status label. The finally
                        // block of RunWorkerCompleted restores the file name there.
                        toolStripStatusLabel1.Text = e.UserState.ToString();
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Runs on the UI thread after DoWork ends and handles one outcome, checked in this order:
        /// an exception, a cancel, a new entry from a dropped URL, or, in auto mode, arming the
        /// close timer.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted (object sender,RunWorkerCompletedEventArgs e)
        {
            try
            {
                if(e.Error != null)
                {
                    // Entries the failed run left at '取得中…' are marked '失敗', so no row keeps
                    // showing a fetch in progress.
                    foreach(ConfigData data in configList)
                    {
                        if(string.Equals(data.Status,"取得中…"))
                        {
                            data.Status = "失敗";
                        }
                    }

                    bindingSource.ResetBindings(false);
                    ShowError(e.Error);
                }
                else if(e.Cancelled)
                {
                    ShowError("処理をキャンセルしました。",MessageBoxIcon.Warning);
                }
                else if(e.Result != null)
                {
                    ConfigData data = e.Result as ConfigData;
                    if(data != null)
                    {
                        // The entry from a dropped URL joins the list here, on the UI thread.
                        // Entries equal to ConfigData.Empty are then removed, and the whole grid
                        // is redrawn to show the change.
                        configList.Add(data);
                        DeleteEmptyEntry();
                        bindingSource.ResetBindings(false);
                    }
                }
                else if(autoFlag)
                {
                    // The close timer starts only when there was no error, no cancel and no URL
                    // result, and the user has not entered the form since it loaded.
                    timer1.Enabled = false;
                    // The interval is kept at 1 ms or more; an ElapsedMilli of 0 gives 1. The
                    // timer is enabled only when AutoClose is on, so with auto-close off the
                    // window stays open.
                    timer1.Interval = Math.Min(int.MaxValue,Math.Max(1,Program.Setting.Auto.ElapsedMilli));
                    timer1.Enabled = Program.Setting.Auto.AutoClose;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                // Skipped when the form is already disposed. Otherwise the bar is emptied and the
                // label shows the file name again, replacing any progress text.
                if(!IsDisposed)
                {
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                    toolStripProgressBar1.Value = 0;
                    SetStatusLabel(fileName);
                }
            }
        }
        
        /// <summary>
        /// Removes every entry equal to ConfigData.Empty. Matches are gathered into a second list
        /// first, because removing from configList while enumerating it would throw.
        /// </summary>
        private void DeleteEmptyEntry ()
        {
            List<ConfigData> list = new List<ConfigData>();
            foreach (ConfigData data in configList)
            {
                if(data.CompareTo(ConfigData.Empty) == 0)
                {
                    list.Add(data);
                }
            }
            foreach(ConfigData data in list)
            {
                configList.Remove(data);
            }
        }

        private void timer1_Tick (object sender,EventArgs e)
        {
            try
            {
                // Disabling first makes the tick fire only once. Close then runs FormClosing,
                // which in auto mode skips the discard prompt.
                timer1.Enabled = false;
                Close();
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The column header row and the new-row placeholder are ignored.
                if(e.RowIndex >= 0 && !dataGridView1.Rows[e.RowIndex].IsNewRow)
                {
                    // Double-clicking the rank column (3) fetches the selected rows. The row
                    // header (-1) and the diff and best columns (4 and up) open their graph
                    // windows. Columns 0 to 2 keep normal editing.
                    if(e.ColumnIndex == 3)
                    {
                        //ランキング 
                        最新の人気順位を取得するToolStripMenuItem_Click(sender,e);
                    }
                    else if(e.ColumnIndex == -1 || e.ColumnIndex >= 4)
                    {
                        //行ヘッダー ｜ 比較以降
                        グラフフォームを表示するToolStripMenuItem_Click(sender,e);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Draws the row headers. Each data row shows its 1-based number, right-aligned, and the
        /// top-left corner shows the row count less one, which with the new-row placeholder present
        /// counts only entries. Three entries plus the placeholder make Rows.Count 4, so the corner
        /// shows '3' and the rows show '1' to '3'. The placeholder's header is left to default
        /// painting.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                DataGridView datagrid = sender as DataGridView;

                //行ヘッダー
                if (e.ColumnIndex < 0)
                {
                    if(e.RowIndex < 0 || (datagrid != null && !datagrid.Rows[e.RowIndex].IsNewRow))
                    {
                        int index = (e.RowIndex < 0) ? datagrid.Rows.Count - 1: e.RowIndex + 1;
                        // A count of 0 draws nothing. '#,0' groups digits, so 1234 prints as
                        // '1,234'.
                        string value = (index == 0) ? string.Empty : index.ToString("#,0");
                        // The default background and borders are painted first, then the text.
                        // Handled stops the grid from painting over it.
                        e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                        Rectangle rect = e.CellBounds;
                        rect.Inflate(-2, -2);
                        TextRenderer.DrawText(e.Graphics, value, e.CellStyle.Font, rect, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if(e.RowIndex >= 0)
                {
                    //ランキング
                    if(e.ColumnIndex == 3)
                    {
                        // Rank text containing '-1' is crimson, text with '/' is black, and
                        // anything else is slate blue.
                        string value = e.Value == null ? string.Empty : e.Value.ToString();
                        e.CellStyle.ForeColor = (value.Contains("-1"))? Color.Crimson :
                                                (value.Contains("/")) ? Color.Black : 
                                                                        Color.SlateBlue;
                    }
                    //比較
                    if(e.ColumnIndex == 4)
                    {
                        string value = e.Value == null ? string.Empty : e.Value.ToString();
                        // Diff text containing '+' is crimson, text with '-' is slate blue, and
                        // anything else is black; '+' is tested first.
                        e.CellStyle.ForeColor = (value.Contains("+")) ? Color.Crimson :
                                                (value.Contains("-")) ? Color.SlateBlue : 
                                                                        Color.Black;
                    }
                    //最高順位
                    if(e.ColumnIndex == 5 && e.RowIndex >= 0 && e.RowIndex < configList.Count)
                    {
                        // A best value that is 0, negative or not parseable as int (TryParse
                        // leaves 0) is crimson. When the current Rank is positive and equals Best,
                        // it is slate blue. A best of exactly 1 is also drawn bold.
                        string value = e.Value == null ? string.Empty : e.Value.ToString();
                        ConfigData data = configList[e.RowIndex];
                        int i;
                        int.TryParse(value,out i);
                        e.CellStyle.ForeColor = (i <= 0) ? Color.Crimson :
                                                (data!=null && data.Rank > 0 && data.Rank == data.Best) ? Color.SlateBlue :
                                                                        Color.Black;
                       e.CellStyle.Font = (i!=1)?dataGridView1.Font : (boldFont = boldFont ?? new Font(dataGridView1.Font,FontStyle.Bold));
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_CellValidating (object sender,DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Only the editable text columns 0 to 2 are checked.
                if(0 <= e.RowIndex && e.RowIndex < configList.Count && 0 <= e.ColumnIndex && e.ColumnIndex <= 2)
                {
                    ConfigData data = configList[e.RowIndex];
                    string value = e.FormattedValue == null ? string.Empty : e.FormattedValue.ToString();
                    // SetValue returns the message shown as the cell's error icon. e.Cancel is
                    // never set, so the edit always ends and the message only marks the cell.
                    string msg = data.SetValue(e.ColumnIndex,value);
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = msg;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_CellValueChanged (object sender,DataGridViewCellEventArgs e)
        {
            try
            {
                // Any cell value change marks the list edited.
                editFlag = true;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_CellBeginEdit (object sender,DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // While editing, the grid switches to cell selection and only the edited cell
                // stays selected. CellEndEdit and SelectionChanged switch back to full-row
                // selection.
                dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
                foreach(DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    cell.Selected = false;
                }
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_CellEndEdit (object sender,DataGridViewCellEventArgs e)
        {
            try
            {
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                editFlag = true;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_RowValidating (object sender,DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if(0 <= e.RowIndex && e.RowIndex < configList.Count)
                {
                    // The whole list is passed so the entry can be checked against the others. The
                    // result becomes the row's error text and does not block leaving the row.
                    string msg = configList[e.RowIndex].Validating(configList);
                    dataGridView1.Rows[e.RowIndex].ErrorText = msg;
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_RowsAdded (object sender,DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Any added row marks the list edited, including rows the grid adds while binding
                // a list.
                editFlag = true;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_RowsRemoved (object sender,DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                // Deleting rows, from the context menu or from the grid itself, marks the list
                // edited.
                editFlag = true;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void dataGridView1_SelectionChanged (object sender,EventArgs e)
        {
            try
            {
                // Restores full-row selection after a cell edit switched it to cell selection.
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Sorts configList itself with ConfigData.Comparer on the clicked column's property, then
        /// redraws the grid. Direction comes from the column's current glyph: anything but
        /// Ascending sorts with 1 and then shows Ascending, while Ascending sorts with -1 and shows
        /// Descending. Repeated clicks therefore alternate. All other glyphs are cleared.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick (object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DataGridViewColumn column = dataGridView1.Columns[e.ColumnIndex];
                ConfigData.Comparer comparer = new ConfigData.Comparer();
                comparer.Property = column.DataPropertyName;
                comparer.Direction = (column.HeaderCell.SortGlyphDirection != SortOrder.Ascending) ? 1 : -1;
                configList.Sort(comparer);
                // The list is reordered outside the binding source, so the grid is only redrawn,
                // and row indexes still match list indexes.
                dataGridView1.Refresh();

                foreach (DataGridViewColumn col in dataGridView1.Columns)
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;

                column.HeaderCell.SortGlyphDirection = (comparer.Direction == 1) ? SortOrder.Ascending : SortOrder.Descending;
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void contextMenuStrip1_Opening (object sender,CancelEventArgs e)
        {
            try
            {
                // The URL item and its separator appear only when a selected row holds text that
                // passes ConfigData.CheckURL; column 2 is the URL column.
                bool existsURL = false;
                foreach(DataGridViewRow row in dataGridView1.Rows)
                {
                    object value = row.Cells[2].Value;
                    string text = (value==null) ?string.Empty : value.ToString();
                    existsURL |= row.Selected && ConfigData.CheckURL(text);
                }
                uRLを開くToolStripMenuItem.Visible = toolStripSeparator8.Visible = existsURL;
                最新の人気順位を取得するToolStripMenuItem.Enabled = !(backgroundWorker1.IsBusy);
                // The menu does not open when no whole row is selected.
                e.Cancel = (dataGridView1.SelectedRows.Count == 0);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void uRLを開くToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                foreach(DataGridViewRow row in dataGridView1.Rows)
                {
                    object value = row.Cells[2].Value;
                    string text = (value==null) ?string.Empty : value.ToString();
                    // Every selected row with a valid URL is opened, one process each.
                    if(row.Selected && ConfigData.CheckURL(text))OpenURL(text);
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 最新の人気順位を取得するToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                // Gathers the entries of selected rows, skipping the new-row placeholder, and
                // hands that list to the worker. DoWork treats a list argument as fetch-only, with
                // no plot appended and no file written. Nothing happens while the worker is busy.
                List<ConfigData> selectedList = new List<ConfigData>();
                foreach(DataGridViewRow row in dataGridView1.Rows)
                {
                    if(0 <= row.Index && row.Index < configList.Count && row.Selected && !row.IsNewRow)
                    {
                        ConfigData data = configList[row.Index];
                        if(data != null)
                        {
                            selectedList.Add(data);
                        }
                    }
                }
                if(!(backgroundWorker1.IsBusy)) backgroundWorker1.RunWorkerAsync(selectedList);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Same as the Edit menu's plot command, limited to selected rows.
        /// </summary>
        private void プロットを追加するToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                foreach(DataGridViewRow row in dataGridView1.Rows)
                {
                    if(0 <= row.Index && row.Index < configList.Count && row.Selected)
                    {
                        ConfigData data = configList[row.Index];
                        if(data != null && data.CompareTo(ConfigData.Empty) != 0)
                        {
                            data.AppendFile(DateTime.Now,false);
                            bindingSource.ResetItem(row.Index);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Opens or activates a graph window for each selected entry.
        /// </summary>
        private void グラフフォームを表示するToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                foreach(DataGridViewRow row in dataGridView1.Rows)
                {
                    if(0 <= row.Index && row.Index < configList.Count && row.Selected)
                    {
                        ConfigData data = configList[row.Index];
                        if(data != null)
                        {
                            graphForm_FormShow(data);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        private void 削除するToolStripMenuItem_Click (object sender,EventArgs e)
        {
            try
            {
                foreach(DataGridViewRow row in dataGridView1.SelectedRows)
                {
                    // Removing through bindingSource takes the entry out of configList and the
                    // grid together; RowsRemoved then marks the list edited.
                    bindingSource.Remove(row.DataBoundItem);
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        
        /// <summary>
        /// Shows a graph window for an entry unless formList already holds one equal to it under
        /// GraphForm's Equals. In that case the existing window is brought up and the new one is
        /// not shown. A shown window is tracked in formList and gets a Window menu item named by
        /// its Title and tagged with the form.
        /// </summary>
        private void graphForm_FormShow(ConfigData data)
        {
            try
            {
                GraphForm s = new GraphForm(data);
                int index = formList.IndexOf(s);
                if(index == -1)
                {
                    // FormClosed is subscribed before Show, so closing the window cleans up both
                    // formList and the menu.
                    s.FormClosed += new FormClosedEventHandler(graphForm_FormClosed);
                    s.Show();
                    formList.Add(s);
                    
                    ToolStripMenuItem menu = new ToolStripMenuItem(s.Title);
                    menu.Click += new EventHandler(graphFormMenuItem_Click);
                    menu.Tag = s;
                    ウィンドウToolStripMenuItem.DropDownItems.Add(menu);
                }
                else
                {
                    formList[index].SetActivate();
                }
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
        }
        /// <summary>
        /// Drops the closed window from formList and removes the first Window menu item whose Tag
        /// equals it. The fixed items have no GraphForm Tag and never match.
        /// </summary>
        private void graphForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                GraphForm s = sender as GraphForm;
                formList.Remove(s);

                ToolStripItem delMenu = null;
                foreach(ToolStripItem x in ウィンドウToolStripMenuItem.DropDownItems)
                {
                    if(s.Equals(x.Tag as GraphForm))
                    {
                        delMenu = x;
                        break;
                    }
                }
                if(delMenu != null)ウィンドウToolStripMenuItem.DropDownItems.Remove(delMenu);
            }
            catch(Exception ex)
            {
                ShowError(ex);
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
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu, tooltip and timer created with it in
            // InitializeComponent, so disposing it releases them with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新規ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.上書き保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.名前を付けて保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.人気順位を取得ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.プロットを追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.中止ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最前面に表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.重ねて表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.並べて表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ウィンドウToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全て閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示列ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.キーワードToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ファイル名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uRLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.順位ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.比較ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最高順位ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一定時間後に閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.設定を保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vectorサイトを開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプの表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uRLを開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.最新の人気順位を取得するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.プロットを追加するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.グラフフォームを表示するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.削除するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.編集ToolStripMenuItem,
            this.表示ToolStripMenuItem,
            this.ウィンドウToolStripMenuItem,
            this.設定ToolStripMenuItem,
            this.ヘルプToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(804, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.TabStop = true;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Enter += new System.EventHandler(this.MainForm_Enter);
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新規ToolStripMenuItem,
            this.開くToolStripMenuItem,
            this.上書き保存ToolStripMenuItem,
            this.名前を付けて保存ToolStripMenuItem,
            this.toolStripSeparator1,
            this.終了ToolStripMenuItem});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.ファイルToolStripMenuItem.Text = "ファイル(&F)";
            this.ファイルToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ファイルToolStripMenuItem_DropDownOpening);
            // 
            // 新規ToolStripMenuItem
            // 
            this.新規ToolStripMenuItem.Name = "新規ToolStripMenuItem";
            this.新規ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.新規ToolStripMenuItem.Text = "新規(&N)";
            this.新規ToolStripMenuItem.Click += new System.EventHandler(this.新規ToolStripMenuItem_Click);
            // 
            // 開くToolStripMenuItem
            // 
            this.開くToolStripMenuItem.Name = "開くToolStripMenuItem";
            this.開くToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.開くToolStripMenuItem.Text = "開く(&O)";
            this.開くToolStripMenuItem.Click += new System.EventHandler(this.開くToolStripMenuItem_Click);
            // 
            // 上書き保存ToolStripMenuItem
            // 
            this.上書き保存ToolStripMenuItem.Name = "上書き保存ToolStripMenuItem";
            this.上書き保存ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.上書き保存ToolStripMenuItem.Text = "上書き保存(&S)";
            this.上書き保存ToolStripMenuItem.Click += new System.EventHandler(this.上書き保存ToolStripMenuItem_Click);
            // 
            // 名前を付けて保存ToolStripMenuItem
            // 
            this.名前を付けて保存ToolStripMenuItem.Name = "名前を付けて保存ToolStripMenuItem";
            this.名前を付けて保存ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.名前を付けて保存ToolStripMenuItem.Text = "名前を付けて保存(&A)";
            this.名前を付けて保存ToolStripMenuItem.Click += new System.EventHandler(this.名前を付けて保存ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.終了ToolStripMenuItem.Text = "終了(&X)";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // 編集ToolStripMenuItem
            // 
            this.編集ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.人気順位を取得ToolStripMenuItem,
            this.プロットを追加ToolStripMenuItem,
            this.toolStripSeparator4,
            this.中止ToolStripMenuItem});
            this.編集ToolStripMenuItem.Name = "編集ToolStripMenuItem";
            this.編集ToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.編集ToolStripMenuItem.Text = "編集(&E)";
            this.編集ToolStripMenuItem.DropDownOpening += new System.EventHandler(this.編集ToolStripMenuItem_DropDownOpening);
            // 
            // 人気順位を取得ToolStripMenuItem
            // 
            this.人気順位を取得ToolStripMenuItem.Name = "人気順位を取得ToolStripMenuItem";
            this.人気順位を取得ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.人気順位を取得ToolStripMenuItem.Text = "人気順位を取得(&R)";
            this.人気順位を取得ToolStripMenuItem.Click += new System.EventHandler(this.人気順位を取得ToolStripMenuItem_Click);
            // 
            // プロットを追加ToolStripMenuItem
            // 
            this.プロットを追加ToolStripMenuItem.Name = "プロットを追加ToolStripMenuItem";
            this.プロットを追加ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.プロットを追加ToolStripMenuItem.Text = "プロットを追加(&P)";
            this.プロットを追加ToolStripMenuItem.Click += new System.EventHandler(this.プロットを追加ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(167, 6);
            // 
            // 中止ToolStripMenuItem
            // 
            this.中止ToolStripMenuItem.Name = "中止ToolStripMenuItem";
            this.中止ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.中止ToolStripMenuItem.Text = "中止(&A)";
            this.中止ToolStripMenuItem.Click += new System.EventHandler(this.中止ToolStripMenuItem_Click);
            // 
            // 表示ToolStripMenuItem
            // 
            this.表示ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.最前面に表示ToolStripMenuItem,
            this.toolStripSeparator2,
            this.重ねて表示ToolStripMenuItem,
            this.並べて表示ToolStripMenuItem});
            this.表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            this.表示ToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.表示ToolStripMenuItem.Text = "表示(&V)";
            this.表示ToolStripMenuItem.DropDownOpening += new System.EventHandler(this.表示ToolStripMenuItem_DropDownOpening);
            // 
            // 最前面に表示ToolStripMenuItem
            // 
            this.最前面に表示ToolStripMenuItem.Name = "最前面に表示ToolStripMenuItem";
            this.最前面に表示ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.最前面に表示ToolStripMenuItem.Text = "最前面に表示(&M)";
            this.最前面に表示ToolStripMenuItem.Click += new System.EventHandler(this.最前面に表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // 重ねて表示ToolStripMenuItem
            // 
            this.重ねて表示ToolStripMenuItem.Name = "重ねて表示ToolStripMenuItem";
            this.重ねて表示ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.重ねて表示ToolStripMenuItem.Text = "重ねて表示(&C)";
            this.重ねて表示ToolStripMenuItem.Click += new System.EventHandler(this.重ねて表示ToolStripMenuItem_Click);
            // 
            // 並べて表示ToolStripMenuItem
            // 
            this.並べて表示ToolStripMenuItem.Name = "並べて表示ToolStripMenuItem";
            this.並べて表示ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.並べて表示ToolStripMenuItem.Text = "並べて表示(&T)";
            this.並べて表示ToolStripMenuItem.Click += new System.EventHandler(this.並べて表示ToolStripMenuItem_Click);
            // 
            // ウィンドウToolStripMenuItem
            // 
            this.ウィンドウToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全て閉じるToolStripMenuItem,
            this.toolStripSeparator6});
            this.ウィンドウToolStripMenuItem.Name = "ウィンドウToolStripMenuItem";
            this.ウィンドウToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.ウィンドウToolStripMenuItem.Text = "ウィンドウ(&W)";
            this.ウィンドウToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ウィンドウToolStripMenuItem_DropDownOpening);
            // 
            // 全て閉じるToolStripMenuItem
            // 
            this.全て閉じるToolStripMenuItem.Name = "全て閉じるToolStripMenuItem";
            this.全て閉じるToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.全て閉じるToolStripMenuItem.Text = "全て閉じる(&C)";
            this.全て閉じるToolStripMenuItem.Click += new System.EventHandler(this.全て閉じるToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.表示列ToolStripMenuItem,
            this.一定時間後に閉じるToolStripMenuItem,
            this.toolStripSeparator7,
            this.設定を保存ToolStripMenuItem});
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            this.設定ToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.設定ToolStripMenuItem.Text = "設定(&S)";
            // 
            // 表示列ToolStripMenuItem
            // 
            this.表示列ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.キーワードToolStripMenuItem,
            this.ファイル名ToolStripMenuItem,
            this.uRLToolStripMenuItem,
            this.順位ToolStripMenuItem,
            this.比較ToolStripMenuItem,
            this.最高順位ToolStripMenuItem});
            this.表示列ToolStripMenuItem.Name = "表示列ToolStripMenuItem";
            this.表示列ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.表示列ToolStripMenuItem.Text = "表示列(&C)";
            // 
            // キーワードToolStripMenuItem
            // 
            this.キーワードToolStripMenuItem.Checked = true;
            this.キーワードToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.キーワードToolStripMenuItem.Enabled = false;
            this.キーワードToolStripMenuItem.Name = "キーワードToolStripMenuItem";
            this.キーワードToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.キーワードToolStripMenuItem.Tag = "0";
            this.キーワードToolStripMenuItem.Text = "キーワード(&K)";
            this.キーワードToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // ファイル名ToolStripMenuItem
            // 
            this.ファイル名ToolStripMenuItem.Checked = true;
            this.ファイル名ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ファイル名ToolStripMenuItem.Enabled = false;
            this.ファイル名ToolStripMenuItem.Name = "ファイル名ToolStripMenuItem";
            this.ファイル名ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.ファイル名ToolStripMenuItem.Tag = "1";
            this.ファイル名ToolStripMenuItem.Text = "ファイル名(&F)";
            this.ファイル名ToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // uRLToolStripMenuItem
            // 
            this.uRLToolStripMenuItem.Checked = true;
            this.uRLToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uRLToolStripMenuItem.Enabled = false;
            this.uRLToolStripMenuItem.Name = "uRLToolStripMenuItem";
            this.uRLToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.uRLToolStripMenuItem.Tag = "2";
            this.uRLToolStripMenuItem.Text = "URL(&U)";
            this.uRLToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // 順位ToolStripMenuItem
            // 
            this.順位ToolStripMenuItem.Checked = true;
            this.順位ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.順位ToolStripMenuItem.Enabled = false;
            this.順位ToolStripMenuItem.Name = "順位ToolStripMenuItem";
            this.順位ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.順位ToolStripMenuItem.Tag = "3";
            this.順位ToolStripMenuItem.Text = "順位(&R)";
            this.順位ToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // 比較ToolStripMenuItem
            // 
            this.比較ToolStripMenuItem.Checked = true;
            this.比較ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.比較ToolStripMenuItem.Name = "比較ToolStripMenuItem";
            this.比較ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.比較ToolStripMenuItem.Tag = "4";
            this.比較ToolStripMenuItem.Text = "比較(&D)";
            this.比較ToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // 最高順位ToolStripMenuItem
            // 
            this.最高順位ToolStripMenuItem.Checked = true;
            this.最高順位ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.最高順位ToolStripMenuItem.Name = "最高順位ToolStripMenuItem";
            this.最高順位ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.最高順位ToolStripMenuItem.Tag = "5";
            this.最高順位ToolStripMenuItem.Text = "最高順位(&B)";
            this.最高順位ToolStripMenuItem.Click += new System.EventHandler(this.表示列ToolStripMenuItem_Click);
            // 
            // 一定時間後に閉じるToolStripMenuItem
            // 
            this.一定時間後に閉じるToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBox1});
            this.一定時間後に閉じるToolStripMenuItem.Name = "一定時間後に閉じるToolStripMenuItem";
            this.一定時間後に閉じるToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.一定時間後に閉じるToolStripMenuItem.Text = "一定時間後に閉じる";
            this.一定時間後に閉じるToolStripMenuItem.DropDownOpening += new System.EventHandler(this.一定時間後に閉じるToolStripMenuItem_DropDownOpening);
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBox1.Text = "3秒後";
            this.toolStripTextBox1.ToolTipText = "0～9999秒 / 空白=無効";
            this.toolStripTextBox1.Validating += new System.ComponentModel.CancelEventHandler(this.toolStripTextBox1_Validating);
            this.toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(170, 6);
            // 
            // 設定を保存ToolStripMenuItem
            // 
            this.設定を保存ToolStripMenuItem.Name = "設定を保存ToolStripMenuItem";
            this.設定を保存ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.設定を保存ToolStripMenuItem.Text = "設定を保存(&X)";
            this.設定を保存ToolStripMenuItem.Click += new System.EventHandler(this.設定を保存ToolStripMenuItem_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vectorサイトを開くToolStripMenuItem,
            this.ヘルプの表示ToolStripMenuItem,
            this.toolStripSeparator3,
            this.バージョン情報ToolStripMenuItem});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // vectorサイトを開くToolStripMenuItem
            // 
            this.vectorサイトを開くToolStripMenuItem.Name = "vectorサイトを開くToolStripMenuItem";
            this.vectorサイトを開くToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.vectorサイトを開くToolStripMenuItem.Text = "Vectorのサイトを開く";
            this.vectorサイトを開くToolStripMenuItem.Click += new System.EventHandler(this.vectorサイトを開くToolStripMenuItem_Click);
            // 
            // ヘルプの表示ToolStripMenuItem
            // 
            this.ヘルプの表示ToolStripMenuItem.Name = "ヘルプの表示ToolStripMenuItem";
            this.ヘルプの表示ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.ヘルプの表示ToolStripMenuItem.Text = "ヘルプの表示(&H)";
            this.ヘルプの表示ToolStripMenuItem.Click += new System.EventHandler(this.ヘルプの表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(159, 6);
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報(&A)";
            this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripDropDownButton1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(804, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.TabStop = true;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(120, 16);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(610, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusLabel2.Text = "|";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.ShowDropDownArrow = false;
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(47, 20);
            this.toolStripDropDownButton1.Text = "最前面";
            this.toolStripDropDownButton1.ToolTipText = "最前面に表示する";
            this.toolStripDropDownButton1.Click += new System.EventHandler(this.toolStripDropDownButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Location = new System.Drawing.Point(12, 27);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(780, 309);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
            this.dataGridView1.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_RowValidating);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.Enter += new System.EventHandler(this.MainForm_Enter);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Keyword";
            this.Column1.HeaderText = "キーワード";
            this.Column1.Name = "Column1";
            this.Column1.Width = 180;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "FileName";
            this.Column2.HeaderText = "ファイル名";
            this.Column2.Name = "Column2";
            this.Column2.Width = 180;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "Url";
            this.Column3.HeaderText = "URL";
            this.Column3.Name = "Column3";
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Status";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column4.HeaderText = "順位";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 80;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "DiffText";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column5.HeaderText = "比較";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 55;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "Best";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.Column6.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column6.HeaderText = "最高順位";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 55;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uRLを開くToolStripMenuItem,
            this.toolStripSeparator8,
            this.最新の人気順位を取得するToolStripMenuItem,
            this.プロットを追加するToolStripMenuItem,
            this.グラフフォームを表示するToolStripMenuItem,
            this.toolStripSeparator5,
            this.削除するToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(209, 148);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // uRLを開くToolStripMenuItem
            // 
            this.uRLを開くToolStripMenuItem.Name = "uRLを開くToolStripMenuItem";
            this.uRLを開くToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.uRLを開くToolStripMenuItem.Text = "URLを開く";
            this.uRLを開くToolStripMenuItem.Click += new System.EventHandler(this.uRLを開くToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(205, 6);
            // 
            // 最新の人気順位を取得するToolStripMenuItem
            // 
            this.最新の人気順位を取得するToolStripMenuItem.Name = "最新の人気順位を取得するToolStripMenuItem";
            this.最新の人気順位を取得するToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.最新の人気順位を取得するToolStripMenuItem.Text = "最新の人気順位を取得する";
            this.最新の人気順位を取得するToolStripMenuItem.Click += new System.EventHandler(this.最新の人気順位を取得するToolStripMenuItem_Click);
            // 
            // プロットを追加するToolStripMenuItem
            // 
            this.プロットを追加するToolStripMenuItem.Name = "プロットを追加するToolStripMenuItem";
            this.プロットを追加するToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.プロットを追加するToolStripMenuItem.Text = "プロットを追加する";
            this.プロットを追加するToolStripMenuItem.Click += new System.EventHandler(this.プロットを追加するToolStripMenuItem_Click);
            // 
            // グラフフォームを表示するToolStripMenuItem
            // 
            this.グラフフォームを表示するToolStripMenuItem.Name = "グラフフォームを表示するToolStripMenuItem";
            this.グラフフォームを表示するToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.グラフフォームを表示するToolStripMenuItem.Text = "グラフフォームを表示する";
            this.グラフフォームを表示するToolStripMenuItem.Click += new System.EventHandler(this.グラフフォームを表示するToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(205, 6);
            // 
            // 削除するToolStripMenuItem
            // 
            this.削除するToolStripMenuItem.Name = "削除するToolStripMenuItem";
            this.削除するToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.削除するToolStripMenuItem.Text = "削除する";
            this.削除するToolStripMenuItem.Click += new System.EventHandler(this.削除するToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 361);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(600, 350);
            this.Name = "MainForm";
            this.Text = "Vector人気順位グラフ化アプリ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.Enter += new System.EventHandler(this.MainForm_Enter);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新規ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 開くToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 上書き保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 名前を付けて保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 編集ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 人気順位を取得ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem プロットを追加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重ねて表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 並べて表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Its first two items are fixed. Graph-window items are appended after them and removed
        /// when their window closes.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ウィンドウToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem ヘルプの表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
        /// <summary>
        /// Shows a marquee while the worker fetches and is reset when it completes.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        /// <summary>
        /// Shows the current file name with an edit mark, and progress text from the worker.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Columns 0 to 5 bind Keyword, FileName, Url, Status, DiffText and Best. Handlers refer to
        /// them by these indexes, and columns 3 to 5 are read-only.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 中止ToolStripMenuItem;
        /// <summary>
        /// A single worker for every fetch, with progress and cancellation enabled. Each place that
        /// starts it checks IsBusy first.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 最新の人気順位を取得するToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem グラフフォームを表示するToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem 削除するToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem プロットを追加するToolStripMenuItem;
        /// <summary>
        /// Status-bar toggle for staying on top; its text reads '*最前面' while that is on.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 最前面に表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripMenuItem 全て閉じるToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示列ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem キーワードToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ファイル名ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uRLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 順位ToolStripMenuItem;
        /// <summary>
        /// Together with 最高順位ToolStripMenuItem, the only column items whose Tag is replaced by a
        /// ColumnClass in MainForm_Load.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 比較ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 最高順位ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 設定を保存ToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        /// <summary>
        /// Auto-close timer. It stays off until RunWorkerCompleted arms it after an auto run, and
        /// its single tick closes the form.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem 一定時間後に閉じるToolStripMenuItem;
        /// <summary>
        /// Holds the auto-close delay in seconds, parsed on every change. The designer text '3秒後'
        /// is replaced when the menu opens.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripMenuItem vectorサイトを開くToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uRLを開くToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        #endregion
    }
}
