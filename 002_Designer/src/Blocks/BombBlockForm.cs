/*
 * Edits the bomb action tied to one block: ReviseData finds the block's native BombAction among
 * its trigger actions and shows, in three check boxes, whether that action is attached to the
 * block's B, H and N trigger elements. Each box toggle adds or removes the action on its element
 * in Stage and calls ReviseData again to reread the state. The settings button opens the found
 * action, or creates, registers and opens a new one.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Designer.Actions;

namespace Designer.Blocks
{
    public class BombBlockForm : DefaultBlockForm
    {
        public BombBlockForm(Stage stage, DefaultBlock Block) : base(stage, Block)
        {
            InitializeComponent();

            // Must follow InitializeComponent, since ReviseData writes to the controls created
            // there.
            ReviseData();
        }

        /// <summary>
        /// Recomputes the cached action and every box state from Stage on each call; nothing here
        /// keeps its own record of trigger membership.
        /// </summary>
        public override void ReviseData()
        {
            base.ReviseData();

            UniqueBombAction = null;
            foreach (ActionBase ab in TriggerActions)
            {
                // GetType equality excludes subclasses of BombAction, and the loop stops at the
                // first native match.
                if (ab.GetType() == typeof(BombAction) && (ab as BombAction).IsNativeToTheBlock)
                {
                    UniqueBombAction = ab as BombAction;
                    break;
                }
            }
            // With no native bomb action the boxes are unchecked and disabled, so toggling cannot
            // pass a null action to Stage.
            if (UniqueBombAction == null)
            {
                BallActionTextBox.Text = "未設定";
                BCheckBox.Checked = false;
                HCheckBox.Checked = false;
                NCheckBox.Checked = false;
                BCheckBox.Enabled = false;
                HCheckBox.Enabled = false;
                NCheckBox.Enabled = false;
            }
            else
            {
                BCheckBox.Enabled = true;
                HCheckBox.Enabled = true;
                NCheckBox.Enabled = true;
                BallActionTextBox.Text = UniqueBombAction.ToString();
                if (Stage.SearchTriggerObject(Block.BTriggerElement).Contains(UniqueBombAction))
                {
                    BCheckBox.Checked = true;
                }
                else
                {
                    BCheckBox.Checked = false;
                }
                if (Stage.SearchTriggerObject(Block.HTriggerElement).Contains(UniqueBombAction))
                {
                    HCheckBox.Checked = true;
                }
                else
                {
                    HCheckBox.Checked = false;
                }
                if (Stage.SearchTriggerObject(Block.NTriggerElement).Contains(UniqueBombAction))
                {
                    NCheckBox.Checked = true;
                }
                else
                {
                    NCheckBox.Checked = false;
                }
            }
        }

        public override void OKButton_Click(object sender, EventArgs e)
        {
            base.OKButton_Click(sender, e);
        }

        /// <summary>
        /// Builds the controls only; ReviseData is skipped because no Stage or Block is given.
        /// </summary>
        public BombBlockForm()
        {
            InitializeComponent();

        }
        private GroupBox groupBox1;
        private CheckBox NCheckBox;
        private Label BallActionTextBox;
        private CheckBox HCheckBox;
        private Button BombActionSettingButton;
        private CheckBox BCheckBox;
        /// <summary>
        /// Set by ReviseData; null until the block has a native bomb action.
        /// </summary>
        private BombAction UniqueBombAction;
        /// <summary>
        /// Hooks CheckedChanged here, so every later Checked assignment that changes a value also
        /// runs the matching handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NCheckBox = new System.Windows.Forms.CheckBox();
            this.BallActionTextBox = new System.Windows.Forms.Label();
            this.HCheckBox = new System.Windows.Forms.CheckBox();
            this.BombActionSettingButton = new System.Windows.Forms.Button();
            this.BCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NCheckBox);
            this.groupBox1.Controls.Add(this.BallActionTextBox);
            this.groupBox1.Controls.Add(this.HCheckBox);
            this.groupBox1.Controls.Add(this.BombActionSettingButton);
            this.groupBox1.Controls.Add(this.BCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(14, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 149);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ブロック破壊に関するアクション";
            // 
            // NCheckBox
            // 
            this.NCheckBox.AutoSize = true;
            this.NCheckBox.Location = new System.Drawing.Point(6, 114);
            this.NCheckBox.Name = "NCheckBox";
            this.NCheckBox.Size = new System.Drawing.Size(258, 16);
            this.NCheckBox.TabIndex = 22;
            this.NCheckBox.Text = "ブロックが、ボール以外の理由により破壊されたとき";
            this.NCheckBox.UseVisualStyleBackColor = true;
            this.NCheckBox.CheckedChanged += new System.EventHandler(this.NCheckBox_CheckedChanged);
            // 
            // BallActionTextBox
            // 
            this.BallActionTextBox.AutoSize = true;
            this.BallActionTextBox.Location = new System.Drawing.Point(17, 30);
            this.BallActionTextBox.Name = "BallActionTextBox";
            this.BallActionTextBox.Size = new System.Drawing.Size(41, 12);
            this.BallActionTextBox.TabIndex = 17;
            this.BallActionTextBox.Text = "未設定";
            // 
            // HCheckBox
            // 
            this.HCheckBox.AutoSize = true;
            this.HCheckBox.Location = new System.Drawing.Point(6, 92);
            this.HCheckBox.Name = "HCheckBox";
            this.HCheckBox.Size = new System.Drawing.Size(251, 16);
            this.HCheckBox.TabIndex = 23;
            this.HCheckBox.Text = "ブロックにボールが当たったが破壊されなかったとき";
            this.HCheckBox.UseVisualStyleBackColor = true;
            this.HCheckBox.CheckedChanged += new System.EventHandler(this.HCheckBox_CheckedChanged);
            // 
            // BombActionSettingButton
            // 
            this.BombActionSettingButton.Location = new System.Drawing.Point(19, 45);
            this.BombActionSettingButton.Name = "BombActionSettingButton";
            this.BombActionSettingButton.Size = new System.Drawing.Size(75, 23);
            this.BombActionSettingButton.TabIndex = 7;
            this.BombActionSettingButton.Text = "設定";
            this.BombActionSettingButton.UseVisualStyleBackColor = true;
            this.BombActionSettingButton.Click += new System.EventHandler(this.BombActionSettingButton_Click);
            // 
            // BCheckBox
            // 
            this.BCheckBox.AutoSize = true;
            this.BCheckBox.Location = new System.Drawing.Point(6, 70);
            this.BCheckBox.Name = "BCheckBox";
            this.BCheckBox.Size = new System.Drawing.Size(204, 16);
            this.BCheckBox.TabIndex = 21;
            this.BCheckBox.Text = "ブロックにボールが当たり破壊されたとき";
            this.BCheckBox.UseVisualStyleBackColor = true;
            this.BCheckBox.CheckedChanged += new System.EventHandler(this.BCheckBox_CheckedChanged);
            // 
            // BombBlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(709, 448);
            this.Controls.Add(this.groupBox1);
            this.Name = "BombBlockForm";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void BombActionSettingButton_Click(object sender, EventArgs e)
        {
            if (UniqueBombAction != null)
            {
                ShowWindow(UniqueBombAction);
            }
            else
            {
                // Created with default settings, registered against this block and attached to the
                // B and N elements only; H stays off until its box is checked.
                BombAction ba = new BombAction(Stage, true);
                Stage.AddActionTarget(ba, Block);
                Stage.AddTriggerObject(ba, Block.BTriggerElement);
                Stage.AddTriggerObject(ba, Block.NTriggerElement);
                Stage.AddAction(ba);
                ShowWindow(ba);

            }
        }

        private void BCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (BCheckBox.Checked)
            {
                // The Contains check keeps the action from being listed twice on the element.
                if (!Stage.SearchTriggerObject(Block.BTriggerElement).Contains(UniqueBombAction))
                {
                    Stage.AddTriggerObject(UniqueBombAction, Block.BTriggerElement);
                }
            }
            else
            {
                Stage.RemoveTriggerObject(UniqueBombAction, Block.BTriggerElement);
            }
            // ReviseData writes back the membership Stage now reports, equal to the box's current
            // value, so WinForms raises no further CheckedChanged and the recursion stops.
            ReviseData();
        }

        private void HCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            if (HCheckBox.Checked)
            {
                if (!Stage.SearchTriggerObject(Block.HTriggerElement).Contains(UniqueBombAction))
                {
                    Stage.AddTriggerObject(UniqueBombAction, Block.HTriggerElement);
                }
            }
            else
            {
                // Same add-or-remove pattern for the H trigger element.
                Stage.RemoveTriggerObject(UniqueBombAction, Block.HTriggerElement);
            }
            ReviseData();
        }

        private void NCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            if (NCheckBox.Checked)
            {
                if (!Stage.SearchTriggerObject(Block.NTriggerElement).Contains(UniqueBombAction))
                {
                    Stage.AddTriggerObject(UniqueBombAction, Block.NTriggerElement);
                }
            }
            else
            {
                // Same pattern for the N trigger element.
                Stage.RemoveTriggerObject(UniqueBombAction, Block.NTriggerElement);
            }
            ReviseData();
        }
    }
}
