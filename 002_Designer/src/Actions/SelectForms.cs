/*
 * Builds the pick-list dialogs that link actions, target blocks and triggers on a Stage.
 * SelectFormBase owns a multi-select list and the OK and Cancel buttons. OK or a double click
 * hands each selected index and item to the virtual SelectItem and then closes the form. Each
 * subclass fills the list in its constructor and overrides SelectItem to call the Stage's
 * AddAction, AddActionTarget or AddTriggerObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XMLSystem;
using Designer.Blocks;

namespace Designer.Actions
{
    /// <summary>
    /// 選択肢の一覧とOK/キャンセルだけの選択フォームの共通部分
    /// </summary>
    public class SelectFormBase : DesignerWindowBase
    {
        /// <summary>
        /// The base never assigns this; each subclass constructor sets it before the list can be
        /// used.
        /// </summary>
        protected Stage Stage;
        protected ListBox SelectListBox;
        private Button OKButton;
        private Button CancelButton1;

        public SelectFormBase()
        {
            this.SelectListBox = new ListBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();
            this.SelectListBox.Location = new Point(12, 12);
            this.SelectListBox.Size = new Size(460, 244);
            // MultiExtended lets Shift and Ctrl pick several rows, and SelectItem is then called
            // once for each of them.
            this.SelectListBox.SelectionMode = SelectionMode.MultiExtended;
            this.SelectListBox.Name = "SelectListBox";
            // A double click behaves like OK and handles every selected row, not only the one
            // clicked.
            this.SelectListBox.DoubleClick += new EventHandler(this.OKButton_Click);
            this.OKButton.Location = new Point(316, 262);
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Name = "OKButton";
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.CancelButton1.Location = new Point(397, 262);
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Text = "キャンセル";
            // This closes the form when it is shown as a dialog, without calling SelectItem.
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(484, 297);
            this.Controls.Add(this.SelectListBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            // Enter runs OKButton_Click.
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 選ばれた項目ごとにSelectItemを呼んで閉じる
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // SelectedIndices come in ascending order, so new actions are created in the order of
            // their rows.
            foreach (int i in SelectListBox.SelectedIndices)
            {
                SelectItem(i, SelectListBox.Items[i]);
            }
            // The form closes even when nothing is selected, and the Stage is then left unchanged.
            Close();
        }

        /// <summary>
        /// The body is empty, so the base form on its own changes nothing.
        /// </summary>
        protected virtual void SelectItem(int nIndex, object Item) { }
    }

    /// <summary>
    /// 端子(ブロックの状態・空のアクション)が起動するアクションを、新規作成するか既存のものから選ぶ。
    /// ブロックのO端子なら、アクションの対象にそのブロックを加える。
    /// </summary>
    public class SelectActionForm : SelectFormBase
    {
        private TriggerElement Trigger;

        /// <summary>
        /// These eight rows head the list, and their order must match the case numbers in
        /// CreateAction. SelectItem treats any index below this length as a request for a new
        /// action.
        /// </summary>
        private static readonly string[] NewActionNames = { "新規：[消]ブロック消去", "新規：[再]ブロック再生", "新規：[ボ]ボール生成", "新規：[ア]アイテム生成", "新規：[爆]ボム", "新規：[直]直線移動", "新規：[移]ボールワープ", "新規：[空]空のアクション" };

        public SelectActionForm(Stage Stage, TriggerElement Trigger)
        {
            this.Stage = Stage;
            this.Trigger = Trigger;
            this.Text = "アクションの追加";
            SelectListBox.Items.AddRange(NewActionNames);
            // Existing actions follow the eight fixed rows; actions native to a block are left
            // out.
            foreach (ActionBase Action in Stage.GetActions().Where(A => !A.IsNativeToTheBlock))
            {
                SelectListBox.Items.Add(Action);
            }
        }

        private ActionBase CreateAction(int nIndex)
        {
            switch (nIndex)
            {
                case 0: return new DeleteBlockAction(Stage, false);
                case 1: return new RegenerateBlockAction(Stage, false);
                case 2: return new CreateBallAction(Stage, false);
                case 3: return new CreateItemAction(Stage, false);
                case 4: return new BombAction(Stage, false);
                case 5: return new LinearMovementAction(Stage, false);
                case 6: return new BallWarpAction(Stage, false);
                // Index 7, and any index not matched above, gives a blank action.
                default: return new BlankAction(Stage, false);
            }
        }

        protected override void SelectItem(int nIndex, object Item)
        {
            ActionBase Action = Item as ActionBase;
            // For example, index 5 creates a LinearMovementAction and adds it to the Stage, while
            // index 8 or higher reuses the existing action shown in that row.
            if (nIndex < NewActionNames.Length)
            {
                Action = CreateAction(nIndex);
                Stage.AddAction(Action);
            }

            BlockTriggerElement BTE = Trigger as BlockTriggerElement;
            // When the element is a block's O state, the block becomes a target of the action
            // rather than a trigger. B, H and N states and blank actions go through
            // AddTriggerObject.
            if (BTE != null && BTE.State == TriggerBlockState.O)
            {
                Stage.AddActionTarget(Action, BTE.Block);
            }
            else
            {
                Stage.AddTriggerObject(Action, Trigger);
            }
        }
    }

    /// <summary>
    /// アクションの対象とするブロックを選ぶ
    /// </summary>
    public class SelectObjectBlockForm : SelectFormBase
    {
        private ActionBase Action;

        public SelectObjectBlockForm(Stage Stage, ActionBase Action)
        {
            this.Stage = Stage;
            this.Action = Action;
            this.Text = "対象ブロックの追加";
            // The blocks are copied and sorted by DefaultBlock's own ordering, so the rows do not
            // follow the set's order.
            List<DefaultBlock> Blocks = Stage.Blocks.ToList();
            Blocks.Sort();
            SelectListBox.Items.AddRange(Blocks.ToArray());
        }

        protected override void SelectItem(int nIndex, object Item)
        {
            Stage.AddActionTarget(Action, Item as DefaultBlock);
        }
    }

    /// <summary>
    /// アクションを起動するブロックの状態(B/H/N)か空のアクションを選ぶ
    /// </summary>
    public class SelecteTriggerBlockForm : SelectFormBase
    {
        private ActionBase Action;

        public SelecteTriggerBlockForm(Stage Stage, ActionBase Action)
        {
            this.Stage = Stage;
            this.Action = Action;
            this.Text = "起動条件の追加";
            List<DefaultBlock> Blocks = Stage.Blocks.ToList();
            Blocks.Sort();
            foreach (DefaultBlock DB in Blocks)
            {
                // Each block gives three rows, its B, H and N states; the O state is not offered
                // here.
                SelectListBox.Items.Add(DB.BTriggerElement);
                SelectListBox.Items.Add(DB.HTriggerElement);
                SelectListBox.Items.Add(DB.NTriggerElement);
            }
            // Blank actions follow the block rows and are added as TriggerElement items, so
            // another action can also start this one.
            SelectListBox.Items.AddRange(Stage.GetBlankAction().ToArray());
        }

        protected override void SelectItem(int nIndex, object Item)
        {
            Stage.AddTriggerObject(Action, Item as TriggerElement);
        }
    }
}
