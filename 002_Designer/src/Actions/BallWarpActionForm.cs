/*
 * Editing form for a ball warp action. It uses the shared action form but locks out default
 * execution, trigger-block editing and the delay field, which is fixed at 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using XMLSystem;

namespace Designer.Actions
{
    /// <summary>
    /// ボールワープのプロパティを編集するフォーム
    /// </summary>
    public partial class BallWarpActionForm : ActionBaseForm
    {
        private Label label7;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="Stage">ステージ型</param>
        /// <param name="Action">設定したいボールワープアクションの参照</param>
        public BallWarpActionForm(Stage Stage, BallWarpAction Action)
            : base(Stage, Action)
        {
            InitializeComponent();
            ExecuteDefaultCheckBox.Checked = false;
            ExecuteDefaultCheckBox.Enabled = false;
            groupBox1.Enabled = true;// このアクションの場合、ブロックの切り替わりを考慮せず、常に有効
            AddTriggerBlockButton.Enabled = false;
            DeleteTriggerBlockButton.Enabled = false;
            TriggerBlockListLabel.Enabled = false;
            listBox2.Enabled = false;
            // Set before ReviseData runs, so the disabled delay field holds 0.
            textBox1.Text = "0";
            textBox1.Enabled = false;
            ReviseData();
        }

        /// <summary>
        /// 設定を反映して、フォームを閉じる。
        /// </summary>
        /// <param name="sender"><see cref= "System.ComponentModel.Component"/>が渡される。</param>
        /// <param name="e"><see cref="EventArgs"/>型が渡されます。空イベントとして利用されます。</param>
        public override void OKButton_Click(object sender, EventArgs e)
        {
            // Adds nothing to the base handler.
            base.OKButton_Click(sender, e);

        }

    }
}
