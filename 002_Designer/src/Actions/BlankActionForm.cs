/*
 * Dialog for a blank action. The delay must be at least 30, and a list box shows the actions the
 * blank action triggers. Those can be added through SelectActionForm, opened for editing, or
 * removed. Each button first validates with IsValid and calls UpDate, then refreshes the list with
 * ReviseData after the change.
 */
using System;
using System.Windows.Forms;
using XMLSystem;

namespace Designer.Actions
{
    /// <summary>
    /// 空のアクションを編集する
    /// </summary>
    public partial class BlankActionForm : ActionBaseForm
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="Stage">現在のプロジェクトのステージ型</param>
        /// <param name="Action">設定したい空のアクションの参照</param>
        public BlankActionForm(Stage Stage, BlankAction Action)
            : base(Stage, Action)
        {
            InitializeComponent();
            // Default delay shown on opening, equal to the minimum IsValid accepts.
            textBox1.Text = "30";
            ReviseData();
        }
        #endregion

        #region 動作
        /// <summary>
        /// 空のアクションの参照に設定を反映して、フォームを閉じる。
        /// </summary>
        /// <param name="sender"><see cref= "System.ComponentModel.Component"/>が渡されます。</param>
        /// <param name="e"><see cref="System.EventArgs"/>型が渡されます。空イベント引数として用いられます。</param>
        public override void OKButton_Click(object sender, EventArgs e)
        {
            base.OKButton_Click(sender, e);
        }

        /// <summary>
        /// 画面の更新用関数。対象となっているアクションの一覧を更新する。
        /// </summary>
        public override void ReviseData()
        {
            base.ReviseData();

            // Rebuilt from the stage each time, so the list reflects links added or removed by
            // other dialogs.
            TargetActionListBox.Items.Clear();
            foreach (ActionBase ba in Stage.SearchTriggerObject(this.Action as TriggerElement))
            {
                TargetActionListBox.Items.Add(ba);
            }
        }

        public override bool IsValid()
        {
            if (base.IsValid())
            {
                // Checked only after the base checks pass; "25" shows the error and returns false,
                // while "30" passes.
                if (int.Parse(textBox1.Text) < 30)
                {
                    MessageBox.Show("遅延実行には30フレーム以上の値を入力してください。", "エラー");
                    return false;
                }
                return true;
            }
            return false;
        }

        private void AddActionButton_Click(object sender, EventArgs e)
        {
            if (!IsValid())
                return;

            // UpDate is called before the selector opens and ReviseData after it closes, so the
            // list picks up any action added there.
            UpDate();

            var F = new SelectActionForm(Stage, this.Action as BlankAction);

            F.ShowDialog();
            F.Dispose();

            ReviseData();
        }

        private void TargetActionListBox_DoubleClick(object sender, EventArgs e)
        {
            if (!IsValid())
                return;

            UpDate();

            //編集フォームを開く
            if (TargetActionListBox.SelectedItems.Count > 0)
                ShowWindow(TargetActionListBox.SelectedItems[0] as ActionBase);

            ReviseData();

        }

        private void DeleteActionButton_Click(object sender, EventArgs e)
        {
            if (!IsValid())
                return;

            UpDate();

            // Nothing is removed when no row is selected. Otherwise the selected action is passed
            // to RemoveTriggerObject with this blank action as the trigger.
            if (TargetActionListBox.SelectedItems.Count > 0)
            {
                //削除
                Stage.RemoveTriggerObject(TargetActionListBox.SelectedItems[0] as ActionBase, this.Action as TriggerElement);
            }

            ReviseData();
        }



        #endregion
    }
}
