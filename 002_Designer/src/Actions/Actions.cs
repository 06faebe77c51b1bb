/*
 * Defines two editor action types, one holding a destruction range in pixels and one holding an
 * item type with a numeric parameter, together with the WinForms dialogs that edit them and two
 * dialogs that have no settings of their own. Each action has three constructors (fresh with
 * defaults, loaded from its XML record, copied from another action), opens its own modal dialog
 * from ShowDialog, and writes an XML record in GetXMLData. Each dialog builds its controls and
 * then lets ReviseData copy the action's fields into them. IsValid checks the typed text, and
 * UpDate parses it back into the action before the base class finishes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XMLSystem;
using Designer.Blocks;

namespace Designer.Actions
{
    public class BombAction : ActionBase
    {
        public int nRange { get; set; }

        public BombAction(Stage stage,bool bUnique) : base(stage,bUnique)
        {
            nRange = 30;
        }

        /// <summary>
        /// Copy constructor used by Clone: base(Action) copies the shared fields and only nRange is
        /// copied here.
        /// </summary>
        public BombAction(BombAction Action)
            : base(Action)
        {
            nRange = Action.nRange;
        }

        public BombAction(Stage stage, XMLBombAction XMLData)
            : base(stage, XMLData)
        {
            nRange = XMLData.nRange;
        }

        /// <summary>
        /// The form receives this instance, so its edits land on this action, and the form is
        /// disposed once the modal call returns.
        /// </summary>
        public override void ShowDialog()
        {
            BombActionForm form = new BombActionForm(stage,this);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// With nRange 30 the range part reads "破壊範囲=30", placed between the base text and the
        /// target list from GetTargetString.
        /// </summary>
        public override string ToString()
        {
            return "[爆]" + base.ToString() + "破壊範囲=" + nRange.ToString() + base.GetTargetString();
        }

        /// <summary>
        /// Besides filling the record, this stores the given ID on the action itself, so anything
        /// that later reads sActionID, such as ActionTarget.GetXMLData, gets the same ID.
        /// </summary>
        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLBombAction Data = new XMLBombAction();
            Data.IsDefault = IsDefault;
            Data.IsNativeToTheBlock = IsNativeToTheBlock;
            Data.sActionID = sActionID;
            Data.nDelay = nDelay;
            this.sActionID = sActionID;
            Data.nRange = nRange;
            return Data;
        }

        public override ActionBase Clone()
        {
            return new BombAction(this);
        }
    }

    public class BombActionForm : ActionBaseForm
    {
        private Label label9;
        private Label label8;
        private TextBox textBox2;
        private Label label7;

        /// <summary>
        /// ReviseData runs last because it fills controls that InitializeComponent creates. The
        /// execute-by-default box is cleared and locked, and textBox1 is fixed at 0 and disabled
        /// for this action type.
        /// </summary>
        public BombActionForm(Stage Stage, BombAction Action)
            : base(Stage, Action)
        {
            this.InitializeComponent();
            ExecuteDefaultCheckBox.Checked = false;
            ExecuteDefaultCheckBox.Enabled = false;
            this.textBox1.Text = "0";
            this.textBox1.Enabled = false;
            ReviseData();
        }

        /// <summary>
        /// Base fields are loaded first, then textBox2 shows nRange.
        /// </summary>
        public override void ReviseData()
        {
            base.ReviseData();
            textBox2.Text = (Action as BombAction).nRange.ToString();
        }

        /// <summary>
        /// int.Parse throws on non-numeric or out-of-range text, so this depends on IsValid having
        /// accepted textBox2 first; the subclass field is written before base.UpDate runs.
        /// </summary>
        public override void UpDate()
        {
            (Action as BombAction).nRange = int.Parse(textBox2.Text);
            base.UpDate();
        }

        /// <summary>
        /// The range is checked before the base checks, so an error box appears for it and the base
        /// fields are not checked at all.
        /// </summary>
        public override bool IsValid()
        {
            if (!Tool.IsIntValid(textBox2.Text))
            {
                MessageBox.Show("破壊範囲には半角自然数を指定してください。", "エラー");
                return false;
            }
            return base.IsValid();
        }

        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(318, 24);
            this.ActionFunctionLabel.Text = "効果\r\n「対象」に指定されているブロックの周囲にあるブロックを破壊します。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label9);
            this.ActionPropertiesGroupBox.Controls.Add(this.label8);
            this.ActionPropertiesGroupBox.Controls.Add(this.textBox2);
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "破壊範囲";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(65, 19);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 19);
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "30";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(171, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "ピクセル";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 79);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(371, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "対象ブロックの各辺から上で指定した距離の範囲内のブロックが破壊されます。";
            // 
            // BombActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Name = "BombActionForm";
            this.Text = "ボムアクションの設定";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class CreateItemAction : ActionBase
    {
        public ItemType Type { get; set; }
        /// <summary>
        /// Per the dialog's help text this is a duration in frames at 60 per second, so 600 means
        /// 10 seconds; only some item types use it.
        /// </summary>
        public int nParameter { get; set; }

        /// <summary>
        /// New actions start as ScoreUp with a parameter of 600.
        /// </summary>
        public CreateItemAction(Stage stage,bool IsNative) : base(stage,IsNative)
        {
            Type = ItemType.ScoreUp;
            nParameter = 600;
        }

        public CreateItemAction(Stage stage, XMLCreateItemAction XMLData)
            : base(stage, XMLData)
        {
            Type = XMLData.Type;
            nParameter = XMLData.nParameter;
        }

        public CreateItemAction(CreateItemAction Action)
            : base(Action)
        {
            Type = Action.Type;
            nParameter = Action.nParameter;
        }

        public override void ShowDialog()
        {
            CreateItemActionForm form = new CreateItemActionForm(stage,this);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// A Type with no case in the switch adds no label but still gets the base text and the
        /// target list.
        /// </summary>
        public override string ToString()
        {
            string S = "";
            S += "[ア]" + base.ToString();
            switch (Type)
            {
                case ItemType.BallSpeedUp:
                    S += "ボール速度↑";
                    break;
                case ItemType.BallSpeedDown:
                    S += "ボール速度↓";
                    break;
                case ItemType.ScoreUp:
                    S += "得点";
                    break;
                case ItemType.Opposite:
                    S += "操作反転";
                    break;
                case ItemType.DammyBall:
                    S += "偽ボール";
                    break;
                case ItemType.BallInvisible:
                    S += "ボール不可視";
                    break;
                case ItemType.Shield:
                    S += "無敵状態";
                    break;
                case ItemType.OneLife:
                    S += "+1ライフ";
                    break;
                case ItemType.HalfLife:
                    S += "+1/2ライフ";
                    break;
                case ItemType.QuarterLife:
                    S += "+1/4ライフ";
                    break;
                case ItemType.OneBomb:
                    S += "+1ボム";
                    break;
                case ItemType.HalfBomb:
                    S += "+1/2ボム";
                    break;
                case ItemType.QuarterBomb:
                    S += "+1/4ボム";
                    break;
                case ItemType.OneRazor:
                    S += "+1レーザー";
                    break;
                case ItemType.HalfRazor:
                    S += "+1/2レーザー";
                    break;
                case ItemType.QuarterRazor:
                    S += "+1/4レーザー";
                    break;
                case ItemType.GameSpeedUp:
                    S += "ゲーム速度↑";
                    break;
                case ItemType.GameSpeedDown:
                    S += "ゲーム速度↓";
                    break;
            }
            S += base.GetTargetString();
            return S;
        }


        /// <summary>
        /// As in BombAction, the passed ID is also kept on this instance.
        /// </summary>
        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLCreateItemAction Data = new XMLCreateItemAction();
            Data.IsDefault = IsDefault;
            Data.IsNativeToTheBlock = IsNativeToTheBlock;
            Data.sActionID = sActionID;
            Data.nDelay = nDelay;
            this.sActionID = sActionID;
            Data.Type = Type;
            Data.nParameter = nParameter;
            return Data;
        }

        public override ActionBase Clone()
        {
            return new CreateItemAction(this);
        }
    }

    public class CreateItemActionForm : ActionBaseForm
    {
        private TextBox ItemParameterTextBox;
        private Label label8;
        private ComboBox comboBox1;
        private Label label9;
        private Label label7;

        /// <summary>
        /// Same setup order as BombActionForm: controls first, then the locked default box and
        /// textBox1, then ReviseData.
        /// </summary>
        public CreateItemActionForm(Stage Stage, CreateItemAction Action)
            : base(Stage, Action)
        {
            this.InitializeComponent();
            ExecuteDefaultCheckBox.Enabled = false;
            ExecuteDefaultCheckBox.Checked = false;
            this.textBox1.Text = "0";
            this.textBox1.Enabled = false;
            ReviseData();
        }

        public override void ReviseData()
        {
            base.ReviseData();
            // The enum value is used directly as the list index, so the 18 combo items must stay
            // in the enum's numeric order; a value past the last item makes setting SelectedIndex
            // throw.
            comboBox1.SelectedIndex = (int)(Action as CreateItemAction).Type;
            ItemParameterTextBox.Text = (Action as CreateItemAction).nParameter.ToString();
        }  

        /// <summary>
        /// Casts the selected index back to ItemType, the inverse of ReviseData, and parses the
        /// parameter, which relies on IsValid having accepted it.
        /// </summary>
        public override void UpDate()
        {
            (Action as CreateItemAction).Type = (XMLSystem.ItemType)comboBox1.SelectedIndex;
            (Action as CreateItemAction).nParameter = int.Parse(ItemParameterTextBox.Text);
            base.UpDate();
        }

        public override bool IsValid()
        {
            if (!Tool.IsIntValid(ItemParameterTextBox.Text))
            {
                MessageBox.Show("パラメータ欄には半角自然数を入力してください。", "エラー");
                return false;
            }
            return base.IsValid();
        }

        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ItemParameterTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(392, 36);
            this.ActionFunctionLabel.Text = "効果\r\n対象のブロックが破壊されていない場合に限り、その場所からアイテムを生成します。\r\n尚、このアクションによ" +
    "ってブロックは破壊されません。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label9);
            this.ActionPropertiesGroupBox.Controls.Add(this.ItemParameterTextBox);
            this.ActionPropertiesGroupBox.Controls.Add(this.label8);
            this.ActionPropertiesGroupBox.Controls.Add(this.comboBox1);
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "アイテムの種類";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "ボール速度上昇",
            "ボール速度低下",
            "スコアアップ",
            "操作上下左右反転",
            "ダミーボール",
            "ボール不可視化",
            "無敵状態",
            "+1ライフ",
            "+1/2ライフ",
            "+1/4ライフ",
            "+1ボム",
            "+1/2ボム",
            "+1/4ボム",
            "+1レーザー",
            "+1/2レーザー",
            "+1/4レーザー",
            "ゲーム進行速度上昇",
            "ゲーム進行速度低下"});
            this.comboBox1.Location = new System.Drawing.Point(88, 14);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(153, 20);
            this.comboBox1.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(145, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "効果持続時間(半角自然数)";
            // 
            // ItemParameterTextBox
            // 
            this.ItemParameterTextBox.Location = new System.Drawing.Point(154, 43);
            this.ItemParameterTextBox.Name = "ItemParameterTextBox";
            this.ItemParameterTextBox.Size = new System.Drawing.Size(100, 19);
            this.ItemParameterTextBox.TabIndex = 3;
            this.ItemParameterTextBox.Text = "600";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(283, 84);
            this.label9.TabIndex = 4;
            this.label9.Text = "効果持続時間を指定すべきアイテムは一部のみです。\r\n◆効果時間（単位：フレーム）を指定すべきもの\r\n・ボール速度" +
    "上昇/低下・操作上下左右反転・ダミーボール\r\n・無敵状態・ボール不可視化・ゲーム進行速度上昇/低下\r\n注：1秒=60フレーム\r\n\r\nそれ以外のアイテム" +
    "の場合は、設定の必要はありません。";
            // 
            // CreateItemActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Name = "CreateItemActionForm";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class DeleteBlockActionForm : ActionBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;

        /// <summary>
        /// Dialog for an action with no settings of its own: only the base fields are shown, with
        /// default execution and textBox1 locked as in the other dialogs.
        /// </summary>
        public DeleteBlockActionForm(Stage Stage,DeleteBlockAction Action) : base(Stage,Action)
        {
            this.InitializeComponent();
            ExecuteDefaultCheckBox.Checked = false;
            ExecuteDefaultCheckBox.Enabled = false;
            this.textBox1.Text = "0";
            this.textBox1.Enabled = false;
            ReviseData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(223, 24);
            this.ActionFunctionLabel.Text = "効果\r\n「対象」に指定されているブロックを破壊します。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label1);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(201, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "設定項目はありません。無視してください。";
            // 
            // DeleteBlockActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 396);
            this.Name = "DeleteBlockActionForm";
            this.Text = "DeleteBlockActionForm";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Like the delete dialog it only shows a note that there is nothing to set, and it overrides
    /// neither ReviseData, UpDate nor IsValid, so the base versions handle all fields.
    /// </summary>
    public class RegenerateBlockActionForm : ActionBaseForm
    {
        private Label label7;

        public RegenerateBlockActionForm(Stage Stage, RegenerateBlockAction Action)
            : base(Stage, Action)
        {
            this.InitializeComponent();
            ExecuteDefaultCheckBox.Checked = false;
            ExecuteDefaultCheckBox.Enabled = false;
            this.textBox1.Text = "0";
            this.textBox1.Enabled = false;
            ReviseData();
        }

        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(388, 36);
            this.ActionFunctionLabel.Text = "効果\r\n「対象」に指定されているブロックが破壊されている場合、そのブロックを再生します。\r\n但し、近辺にボールやバ" +
    "ーがある場合には再生されません。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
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
            // RegenerateBlockActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Name = "RegenerateBlockActionForm";
            this.Text = "ブロック再生アクション";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
