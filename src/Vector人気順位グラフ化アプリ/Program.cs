/*
 * Entry point of a Windows Forms app. Main reads the first argument as a help, info or update
 * switch, resolves the config file path (Config.txt beside the executable by default), installs
 * exception handlers that show a message box and end the app, then runs MainForm with the path and
 * update flag. Help and info text is printed to the parent command prompt when the app was started
 * from cmd, and shown in a message box otherwise.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Vector人気順位グラフ化アプリ
{
    static class Program
    {
        #region DllImport

        /// <summary>
        /// 呼び出し元のプロセスに関連付けられているコンソールを使用（あれば）
        /// FreeConsole() より呼び出し元のコンソールを切り離す
        /// </summary>
        /// <param name="dwProcessId">プロセス ID
        /// プロセスが存在しない場合や、プロセスに関連付けられたコンソールが既にある場合は、アタッチに失敗します
        /// ATTACH_PARENT_PROCESS(-1)。UI= CUI で起動したときの呼び出し元のプロセスが使用されます
        /// 呼び出し元のプロセスにコンソールがない場合は、アタッチに失敗します</param>
        /// <returns>成功すると非ゼロを返します。失敗すると 0 を返します</returns>
        [DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
        private static extern bool AttachConsole(UInt32 dwProcessId);

        /// <summary>
        /// 呼び出したプロセスに新しいコンソールを割り当てる
        /// 成功すると非ゼロを返します。失敗すると 0 を返します。
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "AllocConsole")]
        private static extern bool AllocConsole();

        /// <summary>
        /// 呼び出したプロセスの呼び出し元のプロセスコンソールを切り離し
        /// 成功すると非ゼロを返します。失敗すると 0 を返します。
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "FreeConsole")]
        private static extern bool FreeConsole();

        #endregion

        #region Static Declarations

        /// <summary>
        /// プログラム設定
        /// </summary>
        public static SettingClass Setting = new SettingClass();

        /// <summary>
        /// デバッグ中フラグ
        /// </summary>
        public static bool IsDebug = false;

        /// <summary>
        /// ウィンドウメッセージキャプションの空白文字埋めの幅
        /// </summary>
        public static Int32 MsgPad = 40;

        /// <summary>
        /// ウィンドウメッセージキャプション
        /// </summary>
        public static String Title { get { return Process.GetCurrentProcess().ProcessName; } }

        /// <summary>
        /// Shared by the switch patterns in Main.
        /// </summary>
        static RegexOptions ignoreCase = RegexOptions.IgnoreCase;

        #endregion

        #region Method - Main

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static Int32 Main(String[] args)
        {
            try
            {
                String file = "Config.txt";
                Boolean update = false;
                if (args != null && args.Length > 0)
                {
                    // The patterns accept an optional leading slash or hyphen, so "/?", "-help"
                    // and "Help" all match.
                    if (Regex.Match(args[0], @"^[/-]?(Help|\?)$", ignoreCase).Success)
                    {
                        ShowHelp(null); return 0;
                    }
                    else if (Regex.Match(args[0], @"^[/-]?(Info|i|I|License|L)$", ignoreCase).Success)
                    {
                        ShowInfo(null); return 0;
                    }
                    else if (Regex.Match(args[0], @"^[/-]?(Update|Auto|U|A)$", ignoreCase).Success)
                    {
                        // Update only sets a flag; startup continues and MainForm receives it.
                        update = true;
                    }
                    // With two or more arguments the last is the config file, so "/Update
                    // data.txt" uses data.txt; a lone argument never names the file.
                    if (args.Length > 1) file = args[args.Length-1];
                }
                // A bare file name is placed in the startup folder, so launching from another
                // working directory still finds it; "sub\x.txt" stays relative to the current
                // directory.
                if (String.IsNullOrEmpty(Path.GetDirectoryName(file))) {
                    file = Path.Combine(Application.StartupPath, file);
                }
                // Both handlers are registered before Application.Run, so exceptions raised by the
                // form reach them.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                Application.ThreadException += Application_ThreadException;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm(file, update));
            }
            catch (Exception ex)
            {
                String caption = Program.Title.PadRight(MsgPad);
                MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exceptions thrown during startup give exit code -1.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 例外イベント処理
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try {
                String caption = Program.Title.PadRight(MsgPad);
                MessageBox.Show(((Exception)e.ExceptionObject).Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The rethrow never leaves this handler: the finally block calls
                // Environment.Exit(1) as it unwinds, ending the process with code 1.
                throw (Exception)e.ExceptionObject;
            } finally {
                System.Environment.Exit(1);
            }
        }

        /// <summary>
        /// 例外イベント処理
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try {
                String caption = Program.Title.PadRight(MsgPad);
                MessageBox.Show(e.Exception.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                // Application.Exit closes the forms and ends the message loop, so Run returns and
                // Main exits with 0.
                Application.Exit();
            }
        }

        #endregion

        #region Method - Help

        /// <summary>
        /// プログラムの著作権および免責事項表示
        /// </summary>
        public static Boolean ShowInfo(Form form)
        {
            // Header line naming the product and version, tagged Debug or Release from IsDebug.
            String ver = "「"+ Application.ProductName + "」  - Version "+ Application.ProductVersion + (IsDebug ? " (Debug)":" (Release)") + "\n" +
                "---------------------------------------------------------------------------\n";

            String msg = "・このアプリの著作権は、作者である 'fenroria' が保有しています。\n\n";
            msg += "・このアプリを使用したことによって生じたすべての障害・損害・\n";
            msg += "不具合等に関して、作者は一切の責任を負いません。\n";

            // With a form passed, the message box is used; otherwise the text goes to the parent
            // console, and the box appears only if that fails.
            if (form != null || ! AttachText("\n\n"+ ver+ msg))
            {
                String caption = String.Format("{0}  - {1}", Application.ProductName, "著作権および免責事項").PadRight(MsgPad);
                MessageBox.Show(form, ver+"\n"+ msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Returns true in every case.
            return true;
        }

        /// <summary>
        /// プログラム機能の使用方法を表示する。
        /// </summary>
        public static Boolean ShowHelp(Form form)
        {
            String ver = "「"+ Application.ProductName + "」  - Version "+ Application.ProductVersion + (IsDebug ? " (Debug)":" (Release)") + "\n" +
                "---------------------------------------------------------------------------\n";
            String msg = "【コマンドライン パラメータ】\n";
            msg += "・/Update [Config.txt]　 \t: 自動取得・更新(ファイル名は省略可)\n";
            msg += "\n";
            msg += "【グラフフォーム Fキー】\n";
            msg += "・「F3」キー　　　　　　 \t: 最新の人気順位を取得\n";
            msg += "・「F5」キー　　　　　　 \t: 更新する\n";
            msg += "・「F6」キー　　　　　　 \t: プロットを追加する";

            // Same console-or-message-box choice as ShowInfo.
            if (form != null || ! AttachText("\n\n"+ ver+ msg))
            {
                String caption = String.Format("{0}  - {1}", Application.ProductName, "ヘルプ").PadRight(MsgPad);
                MessageBox.Show(form, ver+"\n"+ msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            return true;
        }

        /// <summary>
        /// 文字列を既存の親プロセスに単独アタッチする。
        /// </summary>
        public static Boolean AttachText(String text)
        {
            try {
                // The "Creating Process Id" counter for this process's instance name gives the
                // parent's process id.
                using (var ppc = new PerformanceCounter("Process", "Creating Process Id", Program.Title))
                if (Regex.Match(Process.GetProcessById((Int32)ppc.RawValue).ProcessName, @"^Cmd$", RegexOptions.IgnoreCase).Success)
                {
                    // UInt32.MaxValue is the unsigned form of -1, selecting the parent process.
                    AttachConsole(UInt32.MaxValue);  //親プロセス

                    Console.WriteLine(text);

                    FreeConsole();  //親プロセスから切り離す
                    return true;
                }
                return false;
            } catch {
                return false;
            }
        }

        #endregion
    }
}
