using System;
using System.Windows.Forms;

namespace Designer
{
    /// <summary>
    /// Block Shooterステージ作成ツールのアプリケーション
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            // Returns only after the main form closes.
            Application.Run(new MainForm());
        }
    }
}
