namespace Designer.Actions
{
    partial class BlankActionForm
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.TargetActionListBox = new System.Windows.Forms.ListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.AddActionButton = new System.Windows.Forms.Button();
            this.DeleteActionButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(251, 36);
            this.ActionFunctionLabel.Text = "効果\r\n他のアクションを「起動」します。\r\nこのアクションでは、「対象ブロック」を設定できません。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.DeleteActionButton);
            this.ActionPropertiesGroupBox.Controls.Add(this.AddActionButton);
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            this.ActionPropertiesGroupBox.Controls.Add(this.TargetActionListBox);
            // 
            // TargetBlockListLabel
            // 
            this.TargetBlockListLabel.Enabled = false;
            // 
            // listBox1
            // 
            this.listBox1.Enabled = false;
            // 
            // AddTargetBlockButton
            // 
            this.AddTargetBlockButton.Enabled = false;
            // 
            // DeleteTargetBlockButton
            // 
            this.DeleteTargetBlockButton.Enabled = false;
            // 
            // TargetActionListBox
            // 
            this.TargetActionListBox.FormattingEnabled = true;
            this.TargetActionListBox.ItemHeight = 12;
            this.TargetActionListBox.Location = new System.Drawing.Point(6, 30);
            this.TargetActionListBox.Name = "TargetActionListBox";
            this.TargetActionListBox.Size = new System.Drawing.Size(318, 112);
            this.TargetActionListBox.TabIndex = 0;
            this.TargetActionListBox.DoubleClick += new System.EventHandler(this.TargetActionListBox_DoubleClick);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(149, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "対象となっているアクション一覧";
            // 
            // AddActionButton
            // 
            this.AddActionButton.Location = new System.Drawing.Point(330, 30);
            this.AddActionButton.Name = "AddActionButton";
            this.AddActionButton.Size = new System.Drawing.Size(75, 23);
            this.AddActionButton.TabIndex = 2;
            this.AddActionButton.Text = "追加";
            this.AddActionButton.UseVisualStyleBackColor = true;
            this.AddActionButton.Click += new System.EventHandler(this.AddActionButton_Click);
            // 
            // DeleteActionButton
            // 
            this.DeleteActionButton.Location = new System.Drawing.Point(330, 59);
            this.DeleteActionButton.Name = "DeleteActionButton";
            this.DeleteActionButton.Size = new System.Drawing.Size(75, 23);
            this.DeleteActionButton.TabIndex = 4;
            this.DeleteActionButton.Text = "削除";
            this.DeleteActionButton.UseVisualStyleBackColor = true;
            this.DeleteActionButton.Click += new System.EventHandler(this.DeleteActionButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(160, 275);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "(30以上必須)";
            // 
            // BlankActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Controls.Add(this.label1);
            this.Name = "BlankActionForm";
            this.Text = "空のアクション";
            this.Controls.SetChildIndex(this.ActionFunctionLabel, 0);
            this.Controls.SetChildIndex(this.ExecuteDefaultCheckBox, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.ActionPropertiesGroupBox, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button DeleteActionButton;
        private System.Windows.Forms.Button AddActionButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox TargetActionListBox;
        private System.Windows.Forms.Label label1;
    }
}
