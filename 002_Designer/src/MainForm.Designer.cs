using System.Windows.Forms;

namespace Designer
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CreateNewStageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.名前をつけて保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.選択されたブロックを削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.テンプレートの追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.選択解除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.コピーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.移動ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.プレビューToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExecutePreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BlockSelectionPictureBox = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.DeleteBlockButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BlockSelectionPictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.編集ToolStripMenuItem,
            this.プレビューToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(879, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateNewStageToolStripMenuItem,
            this.開くToolStripMenuItem,
            this.保存ToolStripMenuItem,
            this.名前をつけて保存ToolStripMenuItem});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(68, 22);
            this.ファイルToolStripMenuItem.Text = "ファイル";
            // 
            // CreateNewStageToolStripMenuItem
            // 
            this.CreateNewStageToolStripMenuItem.Name = "CreateNewStageToolStripMenuItem";
            this.CreateNewStageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.CreateNewStageToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.CreateNewStageToolStripMenuItem.Text = "新規作成";
            this.CreateNewStageToolStripMenuItem.Click += new System.EventHandler(this.CreateNewStageToolStripMenuItem_Click);
            // 
            // 開くToolStripMenuItem
            // 
            this.開くToolStripMenuItem.Name = "開くToolStripMenuItem";
            this.開くToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.開くToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.開くToolStripMenuItem.Text = "開く";
            this.開くToolStripMenuItem.Click += new System.EventHandler(this.開くToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.保存ToolStripMenuItem.Text = "上書き保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 名前をつけて保存ToolStripMenuItem
            // 
            this.名前をつけて保存ToolStripMenuItem.Name = "名前をつけて保存ToolStripMenuItem";
            this.名前をつけて保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.名前をつけて保存ToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.名前をつけて保存ToolStripMenuItem.Text = "名前をつけて保存";
            this.名前をつけて保存ToolStripMenuItem.Click += new System.EventHandler(this.名前をつけて保存ToolStripMenuItem_Click);
            // 
            // 編集ToolStripMenuItem
            // 
            this.編集ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.選択されたブロックを削除ToolStripMenuItem,
            this.テンプレートの追加ToolStripMenuItem,
            this.選択解除ToolStripMenuItem,
            this.コピーToolStripMenuItem,
            this.移動ToolStripMenuItem});
            this.編集ToolStripMenuItem.Name = "編集ToolStripMenuItem";
            this.編集ToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.編集ToolStripMenuItem.Text = "編集";
            // 
            // 選択されたブロックを削除ToolStripMenuItem
            // 
            this.選択されたブロックを削除ToolStripMenuItem.Name = "選択されたブロックを削除ToolStripMenuItem";
            this.選択されたブロックを削除ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.選択されたブロックを削除ToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.選択されたブロックを削除ToolStripMenuItem.Text = "選択されたブロックを削除";
            this.選択されたブロックを削除ToolStripMenuItem.Click += new System.EventHandler(this.DeleteBlockButton_Click);
            // 
            // テンプレートの追加ToolStripMenuItem
            // 
            this.テンプレートの追加ToolStripMenuItem.Name = "テンプレートの追加ToolStripMenuItem";
            this.テンプレートの追加ToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.テンプレートの追加ToolStripMenuItem.Text = "テンプレートの追加";
            this.テンプレートの追加ToolStripMenuItem.Click += new System.EventHandler(this.テンプレートの追加ToolStripMenuItem_Click);
            // 
            // 選択解除ToolStripMenuItem
            // 
            this.選択解除ToolStripMenuItem.Name = "選択解除ToolStripMenuItem";
            this.選択解除ToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.選択解除ToolStripMenuItem.Text = "選択解除/キャンセル";
            this.選択解除ToolStripMenuItem.Click += new System.EventHandler(this.選択解除ToolStripMenuItem_Click);
            // 
            // コピーToolStripMenuItem
            // 
            this.コピーToolStripMenuItem.Name = "コピーToolStripMenuItem";
            this.コピーToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.コピーToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.コピーToolStripMenuItem.Text = "コピー";
            this.コピーToolStripMenuItem.Click += new System.EventHandler(this.コピーToolStripMenuItem_Click);
            // 
            // 移動ToolStripMenuItem
            // 
            this.移動ToolStripMenuItem.Name = "移動ToolStripMenuItem";
            this.移動ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.移動ToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.移動ToolStripMenuItem.Text = "移動";
            this.移動ToolStripMenuItem.Click += new System.EventHandler(this.移動ToolStripMenuItem_Click);
            // 
            // プレビューToolStripMenuItem
            // 
            this.プレビューToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExecutePreviewToolStripMenuItem});
            this.プレビューToolStripMenuItem.Name = "プレビューToolStripMenuItem";
            this.プレビューToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
            this.プレビューToolStripMenuItem.Text = "プレビュー";
            // 
            // ExecutePreviewToolStripMenuItem
            // 
            this.ExecutePreviewToolStripMenuItem.Name = "ExecutePreviewToolStripMenuItem";
            this.ExecutePreviewToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.ExecutePreviewToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.ExecutePreviewToolStripMenuItem.Text = "Block Shooterで実行";
            this.ExecutePreviewToolStripMenuItem.Click += new System.EventHandler(this.ExecutePreviewToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Location = new System.Drawing.Point(15, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(738, 512);
            this.panel1.TabIndex = 1;
            // 
            // BlockSelectionPictureBox
            // 
            this.BlockSelectionPictureBox.Image = global::Designer.Properties.Resources.Blocks;
            this.BlockSelectionPictureBox.InitialImage = null;
            this.BlockSelectionPictureBox.Location = new System.Drawing.Point(5, 2);
            this.BlockSelectionPictureBox.Name = "BlockSelectionPictureBox";
            this.BlockSelectionPictureBox.Size = new System.Drawing.Size(60, 320);
            this.BlockSelectionPictureBox.TabIndex = 2;
            this.BlockSelectionPictureBox.TabStop = false;
            this.BlockSelectionPictureBox.Click += new System.EventHandler(this.BlockSelectionPictureBox_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(5, 328);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "詳細";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DeleteBlockButton
            // 
            this.DeleteBlockButton.Location = new System.Drawing.Point(5, 357);
            this.DeleteBlockButton.Name = "DeleteBlockButton";
            this.DeleteBlockButton.Size = new System.Drawing.Size(60, 23);
            this.DeleteBlockButton.TabIndex = 5;
            this.DeleteBlockButton.Text = "削除";
            this.DeleteBlockButton.UseVisualStyleBackColor = true;
            this.DeleteBlockButton.Click += new System.EventHandler(this.DeleteBlockButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.DeleteBlockButton);
            this.panel2.Controls.Add(this.BlockSelectionPictureBox);
            this.panel2.Location = new System.Drawing.Point(786, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(80, 407);
            this.panel2.TabIndex = 7;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 546);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.ShowInTaskbar = true;
            this.Text = "Block Shooterステージ作成プログラム";
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MainForm_Scroll);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BlockSelectionPictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem ファイルToolStripMenuItem;
        private ToolStripMenuItem CreateNewStageToolStripMenuItem;
        private Panel panel1;
        private PictureBox BlockSelectionPictureBox;
        private Button button1;
        private Button DeleteBlockButton;
        private Panel panel2;
        private ToolStripMenuItem 保存ToolStripMenuItem;
        private ToolStripMenuItem 開くToolStripMenuItem;
        private ToolStripMenuItem 編集ToolStripMenuItem;
        private ToolStripMenuItem テンプレートの追加ToolStripMenuItem;
        private ToolStripMenuItem 選択されたブロックを削除ToolStripMenuItem;
        private ToolStripMenuItem 選択解除ToolStripMenuItem;
        private ToolStripMenuItem コピーToolStripMenuItem;
        private ToolStripMenuItem 移動ToolStripMenuItem;
        private ToolStripMenuItem 名前をつけて保存ToolStripMenuItem;
        private ToolStripMenuItem プレビューToolStripMenuItem;
        private ToolStripMenuItem ExecutePreviewToolStripMenuItem;
    }
}
