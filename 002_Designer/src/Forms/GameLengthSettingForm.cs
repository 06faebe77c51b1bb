/*
 * Asks for a game length in a modal dialog and returns it as an int. GetGameLength shows the form
 * and then reads nReturnContent, which the OK and Cancel handlers set before closing it. The text
 * box's key filter sends Enter and Esc to those same handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Designer.Forms
{
    public class GameLengthSettingForm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox GameLengthTextBox;
        private Label label2;
        private Button OKButton;
        private Button CancelButton2;

        /// <summary>
        /// Holds -1 unless OK has parsed a positive integer; GetGameLength returns whatever is left
        /// here when the dialog closes.
        /// </summary>
        int nReturnContent = -1;//DialogResultのつもり

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GameLengthSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ゲームの長さの入力に使うボックスがキー入力されたときに実行
        /// </summary>
        private void GameLengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace and '.' reach the box unchanged; Enter and Esc go to the button handlers
            // with null event args, which those handlers never read.
            switch (e.KeyChar)
            {
                case '\b':
                case '.':
                    return;

                case '\r':
                    OKButton_Click(sender, null);
                    return;
                case (Char)(27)://Escキー押下
                    CancelButton_Click(sender, null);
                    return;
            }

            //0-9、小数点、Back、Enter、Esc以外は無効
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                // Marking the key handled stops a non-digit from being inserted.
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// ゲームの長さを獲得する関数
        /// </summary>
        public int GetGameLength()
        {
            // ShowDialog blocks until Close, so the value returned is the one the last handler
            // stored.
            ShowDialog();
            return (nReturnContent);
        }

        /// <summary>
        /// 「OK」ボタンを押した時に実行
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(GameLengthTextBox.Text, out nReturnContent))
            {
                MessageBox.Show("入力された値が不正です。半角数字で自然数を入力してください。", "エラー");
                // TryParse stores 0 on failure, so this resets it to -1; without Close the dialog
                // stays open for another try.
                nReturnContent = -1;

                return;
            }
            // "0" passes TryParse but is not a natural number, so it is refused here.
            if (nReturnContent <= 0)
            {
                MessageBox.Show("入力された値が不正です。半角数字で自然数を入力してください。", "エラー");
                nReturnContent = -1;

                return;
            }

            Close();
        }

        /// <summary>
        /// 「キャンセル」ボタンを押した時に実行
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel and Esc both end with -1, so the caller sees the same value as for bad input.
            nReturnContent = -1;
            Close();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box starts with "3000", and ControlBox is false, so the title bar has no close
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.GameLengthTextBox = new TextBox();
            this.label2 = new Label();
            this.OKButton = new Button();
            this.CancelButton2 = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(157, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ゲームの長さを設定してください。";
            //
            // GameLengthTextBox
            //
            this.GameLengthTextBox.Location = new Point(69, 24);
            this.GameLengthTextBox.Name = "GameLengthTextBox";
            this.GameLengthTextBox.Size = new Size(100, 19);
            this.GameLengthTextBox.TabIndex = 1;
            this.GameLengthTextBox.Text = "3000";
            this.GameLengthTextBox.KeyPress += new KeyPressEventHandler(this.GameLengthTextBox_KeyPress);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(175, 27);
            this.label2.Name = "label2";
            this.label2.Size = new Size(66, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "+600ピクセル";
            //
            // OKButton
            //
            this.OKButton.Location = new Point(119, 49);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            //
            // CancelButton2
            //
            this.CancelButton2.DialogResult = DialogResult.Cancel;
            this.CancelButton2.Location = new Point(200, 49);
            this.CancelButton2.Name = "CancelButton";
            this.CancelButton2.Size = new Size(75, 23);
            this.CancelButton2.TabIndex = 4;
            this.CancelButton2.Text = "キャンセル";
            this.CancelButton2.UseVisualStyleBackColor = true;
            this.CancelButton2.Click += new EventHandler(this.CancelButton_Click);
            //
            // GameLengthSettingForm
            //
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(286, 80);
            this.ControlBox = false;
            this.Controls.Add(this.CancelButton2);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.GameLengthTextBox);
            this.Controls.Add(this.label1);
            this.Name = "GameLengthSettingForm";
            this.Text = "ステージの新規作成";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
