/*
 * Main window of the stage editor: it keeps one Stage control inside the scrolling panel1 and
 * routes menu, button, palette and key input to it. Assigning CurrentStage removes and disposes
 * the previous stage before adding the new one, so the new and open commands both go through that
 * property. CurrentFileName tracks where the stage was last opened or saved, and an empty string
 * makes the overwrite command ask for a path first. Preview saves the stage under a random
 * temporary name, runs the game executable on it while the editor is hidden, then deletes the
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Designer.Forms;
using System.Xml.Serialization;
using XMLSystem;
using System.Diagnostics;

namespace Designer
{
    /// <summary>
    /// Designerメインフォームクラス
    /// </summary>
    public partial class MainForm : DesignerWindowBase
    {
        /// <summary>
        /// 現在のStageオブジェクト
        /// </summary>
        private Stage _CurrentStage;

        /// <summary>
        /// 現在のStageオブジェクト
        /// </summary>
        private Stage CurrentStage
        {
            get
            {
                return this._CurrentStage;
            }
            // The old stage is taken out of panel1 and disposed before the new one is added, so
            // the panel never holds two stages at once.
            set
            {
                if(this._CurrentStage != null)
                {
                    panel1.Controls.Remove(this._CurrentStage);
                    this._CurrentStage.Dispose();
                }
                this._CurrentStage = value;
                panel1.Controls.Add(this._CurrentStage);
                // Places the view at x 570 and at the stage's nGameLength vertically, as the
                // starting view for a freshly assigned stage.
                panel1.AutoScrollPosition = new Point(570, _CurrentStage.nGameLength);
            }
        }

        /// <summary>
        /// メインウィンドウのコンストラクタ。
        /// ウィンドウを初期化します
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Runs the resize layout once with null arguments, which the handler ignores, so
            // panel1 and panel2 fit the initial window size before any Resize event arrives.
            this.MainForm_Resize(null, null);
        }

        /// <summary>
        /// 新規作成ボタンのクリックイベント
        /// 新規Stageオブジェクトを作成する
        /// </summary>
        private void CreateNewStageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GameLengthSettingForm s = new GameLengthSettingForm();
            // -1 means the dialog was cancelled. Any other value replaces the current stage.
            int gameLength = s.GetGameLength();
            if (gameLength != -1)
            {
                this.CurrentStage = new Stage(this, gameLength);
                // Clearing the file name makes the next overwrite save ask for a path rather than
                // writing over a previously opened file.
                this.CurrentFileName = "";
            }
        }

        /// <summary>
        /// ブロック選択画像のクリックイベント
        /// ブロック選択画像のどのエリアをクリックされているかチェックし、該当するブロックを新規作成とする。
        /// </summary>
        private void BlockSelectionPictureBox_Click(object sender, EventArgs e)
        {
            if(this.CurrentStage == null)
            {
                return;
            }
            // The mouse position is converted to picture-box coordinates because the Click event
            // carries no location.
            Point clickPoint = BlockSelectionPictureBox.PointToClient(Control.MousePosition);
            
            // The palette image is a column of 20-pixel rows, one block type per row; a click at y
            // = 45 gives 45 / 20 = 2 and creates DefaultBlock2, and rows 0 to 15 cover the
            // 320-pixel height.
            switch ((int)clickPoint.Y / 20)
            {
                // Any other row index creates nothing.
                default:
                    return;

                case 0:this.CurrentStage.CreateBlock(BlockType.SolidBlock); return;

                case 1:this.CurrentStage.CreateBlock(BlockType.DefaultBlock1); return;

                case 2:this.CurrentStage.CreateBlock(BlockType.DefaultBlock2); return;

                case 3:this.CurrentStage.CreateBlock(BlockType.DefaultBlock3); return;

                case 4:this.CurrentStage.CreateBlock(BlockType.DefaultBlock4); return;

                case 5:this.CurrentStage.CreateBlock(BlockType.DefaultBlock5); return;

                case 6:this.CurrentStage.CreateBlock(BlockType.DefaultBlock6); return;

                case 7:this.CurrentStage.CreateBlock(BlockType.DefaultBlock7); return;

                case 8:this.CurrentStage.CreateBlock(BlockType.DefaultBlock8); return;

                case 9: this.CurrentStage.CreateBlock(BlockType.ItemBlock); return;

                case 10: this.CurrentStage.CreateBlock(BlockType.BombBlock); return;

                case 11: this.CurrentStage.CreateBlock(BlockType.SwitchBlock); return;

                case 12: this.CurrentStage.CreateBlock(BlockType.BallBlock1); return;

                case 13: this.CurrentStage.CreateBlock(BlockType.BallBlock2); return;

                case 14: this.CurrentStage.CreateBlock(BlockType.BallBlock3); return;

                case 15: this.CurrentStage.CreateBlock(BlockType.WarpBlock); return;
            }
        }

        /// <summary>
        /// 詳細ボタンのクリックイベント
        /// 選択されているブロックの詳細パラメータ編集画面を開く
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if(CurrentStage != null)
            {
                CurrentStage.ShowBlockDialog();
            }
        }

        /// <summary>
        /// 保存ボタンのクリックイベント
        /// </summary>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                // An empty name means the stage was never saved or loaded from a file, so a path
                // is asked for once; later saves write straight to the stored path.
                if (CurrentFileName == "")
                {
                    SaveFileDialog d = new SaveFileDialog();
                    d.InitialDirectory = Environment.CurrentDirectory + "\\Save\\";
                    d.RestoreDirectory = true;
                    d.Filter = "Block Shooter ステージ保存ファイル | *.xml";
                    
                    // Cancelling leaves CurrentFileName empty and writes nothing.
                    if(d.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    CurrentFileName = d.FileName;
                }
                this.CurrentStage.SaveXML(CurrentFileName);
            }
        }

        /// <summary>
        /// 開くボタンのクリックイベント
        /// Stageを開く
        /// </summary>
        private void 開くToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.InitialDirectory = Environment.CurrentDirectory + "\\Save\\";
            d.RestoreDirectory = true;
            d.Filter = "Block Shooter ステージ保存ファイル | *.xml";
            if (d.ShowDialog() != DialogResult.Cancel)
            {
                XMLStage stg = null;
                // A load failure shows an error and returns before CurrentStage is touched, so the
                // open stage and its file name stay as they were.
                try
                {
                    stg = XMLStage.Load(d.FileName);
                }
                catch
                {
                    MessageBox.Show("XMLファイルの読み込みに失敗しました。", "エラー");
                    return ;
                }

                this.CurrentStage = new Stage(this, stg);
                // The name is recorded only after the stage is built, so later overwrite saves
                // target the file that was opened.
                CurrentFileName = d.FileName;
            }
        }

        /// <summary>
        /// 削除ボタンのクリックイベント
        /// 選択されているブロックを削除する
        /// </summary>
        private void DeleteBlockButton_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                CurrentStage.DeleteSelectedBlock();
            }
        }

        /// <summary>
        /// 保存先のファイル名
        /// </summary>
        private string CurrentFileName = "";

        /// <summary>
        /// ウィンドウのリサイズイベント
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // The stage panel takes the window size minus a margin and panel2 sits near the right
            // edge; a 900 by 600 window gives a 750 by 520 panel1 and puts panel2 at x 800.
            panel1.Size = new Size(this.Width - 150, this.Height - 80);
            panel2.Location = new Point(this.Width - 100, 40);
        }

        /// <summary>
        /// ウィンドウのスクロールイベント
        /// </summary>
        private void MainForm_Scroll(object sender, ScrollEventArgs e)
        {
            // AutoScrollPosition reads back as negative offsets but is set with positive ones, so
            // negating both keeps the horizontal position and moves the view 50 pixels further
            // down.
            panel1.AutoScrollPosition = new Point(-panel1.AutoScrollPosition.X, -panel1.AutoScrollPosition.Y + 50);
        }

        /// <summary>
        /// テンプレート追加ボタンのクリックイベント
        /// </summary>
        private void テンプレートの追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A template is merged into an existing stage, so without one there is nothing to add
            // to.
            if(CurrentStage == null)
            {
                return;
            }
            OpenFileDialog d = new OpenFileDialog();
            d.InitialDirectory = Environment.CurrentDirectory + "\\Templates\\";
            d.RestoreDirectory = true;
            d.Filter = "Block Shooter ステージ保存ファイル | *.xml";
            if (d.ShowDialog() != DialogResult.Cancel)
            {
                // Unlike opening, the template goes to the current stage instead of replacing it.
                // A file that is not a stage adds nothing.
                try
                {
                    CurrentStage.StartTemplate(XMLStage.Load(d.FileName));
                }
                catch
                {
                    MessageBox.Show("XMLファイルの読み込みに失敗しました。", "エラー");
                    return;
                }
            }
        }

        /// <summary>
        /// キーコマンドのキャンセル
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape cancels the pending stage operation; returning false reports the key as not
            // handled, so the usual key processing still runs afterwards.
            if(keyData == Keys.Escape)
            {
                if (CurrentStage != null)
                {
                    CurrentStage.CancelProcess();
                }
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 選択解除ボタンのクリックイベント
        /// </summary>
        private void 選択解除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                // Same action as the Escape key in ProcessCmdKey.
                CurrentStage.CancelProcess();
            }
        }

        /// <summary>
        /// コピーボタンのクリックイベント
        /// </summary>
        private void コピーToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                CurrentStage.StartCopy();
            }
        }

        /// <summary>
        /// 移動ボタンのクリックイベント
        /// </summary>
        private void 移動ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                CurrentStage.StartCut();
            }
        }

        /// <summary>
        /// 名前をつけて保存ボタンのクリックイベント
        /// </summary>
        private void 名前をつけて保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentStage != null)
            {
                // Unlike overwrite save, this always asks for a path and replaces CurrentFileName
                // before writing.
                SaveFileDialog d = new SaveFileDialog();
                d.InitialDirectory = Environment.CurrentDirectory + "\\Save\\";
                d.RestoreDirectory = true;
                d.Filter = "Block Shooter ステージ保存ファイル | *.xml";

                if (d.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                CurrentFileName = d.FileName;
                this.CurrentStage.SaveXML(CurrentFileName);
            }
        }

        /// <summary>
        /// Block ShooterプレビューのメニューEventHandle
        /// </summary>
        private void ExecutePreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Preview runs only when a stage exists and BlockShooter.exe is in the current
            // directory; otherwise the command does nothing.
            if (CurrentStage != null && File.Exists(Environment.CurrentDirectory + "\\BlockShooter.exe"))
            {
                // Builds a random 50-character file name from the 62 characters of passwordChars
                // for the temporary stage file.
                StringBuilder builder = new StringBuilder(50);
                Random rand = new Random();
                for (int i = 0; i < 50; ++i)
                {
                    int index = rand.Next(passwordChars.Length);
                    // 配列からランダムに抜き出した文字をstringに追加
                    char c = passwordChars[index];
                    builder.Append(c);
                }
                this.CurrentStage.SaveXML(Environment.CurrentDirectory + "\\" + builder.ToString());
                // The path is wrapped in double quotes so a current directory containing spaces
                // still reaches the game as one argument.
                Process proc = Process.Start(Path.Combine(Environment.CurrentDirectory, "BlockShooter.exe"), "\"" + Environment.CurrentDirectory + "\\" + builder.ToString() + "\"");
                this.Visible = false;
                // Under Mono the hide reaches the screen only when messages are handled.
                Application.DoEvents();
                // WaitForExit blocks the UI thread until the game closes, so the editor stays
                // hidden and unresponsive for the whole preview.
                proc.WaitForExit();
                this.Visible = true;
                // The temporary stage file is removed after the game exits, if it is still there.
                if (File.Exists(Environment.CurrentDirectory + "\\" + builder.ToString()))
                {
                    File.Delete(Environment.CurrentDirectory + "\\" + builder.ToString());
                }
            }
        }

        /// <summary>
        /// ランダムな文字列取得用の文字列
        /// </summary>
        private static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
    }
}
