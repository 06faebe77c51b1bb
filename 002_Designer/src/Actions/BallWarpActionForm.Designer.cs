namespace Designer.Actions
{
    partial class BallWarpActionForm
    {
        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(376, 36);
            this.ActionFunctionLabel.Text = "効果\r\n「対象」に破壊されていないものが存在する場合、アクションを起動したボールを、\r\n「対象」のブロックの場所へ移動させ、さらに移動先のブロックを破壊します。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            // 
            // ExecuteDefaultCheckBox
            // 
            this.ExecuteDefaultCheckBox.Enabled = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 28);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(201, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "設定項目はありません。無視してください。";
            // 
            // BallWarpActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Name = "BallWarpActionForm";
            this.Text = "ボール移動アクション";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
