/*
 * Edits the ball-creating action tied to one block: ReviseData looks up that block's native
 * CreateBallAction among its trigger actions and mirrors, in three check boxes, whether the action
 * is attached to the block's B, H and N trigger elements. Toggling a box adds or removes the
 * action on the matching element in Stage and then calls ReviseData again so the boxes are reread
 * from Stage. The settings button opens the found action, or first creates and registers a new
 * one.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Designer.Actions;

namespace Designer.Blocks
{
    public class BallBlockForm : DefaultBlockForm
    {
        public BallBlockForm(Stage stage, DefaultBlock Block) : base(stage, Block)
        {
            InitializeComponent();

            // ReviseData runs after InitializeComponent because it writes to the check boxes and
            // label created there.
            ReviseData();
        }

        /// <summary>
        /// Rebuilds the cached action and all check box states from Stage, so the form never keeps
        /// its own copy of trigger membership.
        /// </summary>
        public override void ReviseData()
        {
            base.ReviseData();

            UniqueBallAction = null;
            foreach (ActionBase ab in TriggerActions)
            {
                // The exact type test skips subclasses of CreateBallAction, and only the first
                // native match is used.
                if (ab.GetType() == typeof(CreateBallAction) && (ab as CreateBallAction).IsNativeToTheBlock)
                {
                    UniqueBallAction = ab as CreateBallAction;
                    break;
                }
            }
            // With no native action the boxes are cleared and disabled, so no toggle can reach
            // Stage with a null action.
            if (UniqueBallAction == null)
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
                BallActionTextBox.Text = UniqueBallAction.ToString();
                if (Stage.SearchTriggerObject(Block.BTriggerElement).Contains(UniqueBallAction))
                {
                    BCheckBox.Checked = true;
                }
                else
                {
                    BCheckBox.Checked = false;
                }
                if (Stage.SearchTriggerObject(Block.HTriggerElement).Contains(UniqueBallAction))
                {
                    HCheckBox.Checked = true;
                }
                else
                {
                    HCheckBox.Checked = false;
                }
                if (Stage.SearchTriggerObject(Block.NTriggerElement).Contains(UniqueBallAction))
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
        /// Builds the controls only; without a Stage and Block, ReviseData is not called.
        /// </summary>
        public BallBlockForm()
        {
            InitializeComponent();

        }
        private GroupBox groupBox1;
        private CheckBox NCheckBox;
        private Label BallActionTextBox;
        private CheckBox HCheckBox;
        private Button CreateBallActionSettingButton;
        private CheckBox BCheckBox;
        /// <summary>
        /// Cached by ReviseData; null when the block has no native ball action yet.
        /// </summary>
        private CreateBallAction UniqueBallAction;
        /// <summary>
        /// Wires the CheckedChanged handlers, so any later assignment to Checked that changes a
        /// box's value also runs its handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NCheckBox = new System.Windows.Forms.CheckBox();
            this.BallActionTextBox = new System.Windows.Forms.Label();
            this.HCheckBox = new System.Windows.Forms.CheckBox();
            this.CreateBallActionSettingButton = new System.Windows.Forms.Button();
            this.BCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NCheckBox);
            this.groupBox1.Controls.Add(this.BallActionTextBox);
            this.groupBox1.Controls.Add(this.HCheckBox);
            this.groupBox1.Controls.Add(this.CreateBallActionSettingButton);
            this.groupBox1.Controls.Add(this.BCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(14, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 149);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ボール生成に関するアクション";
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
            // CreateBallActionSettingButton
            // 
            this.CreateBallActionSettingButton.Location = new System.Drawing.Point(19, 45);
            this.CreateBallActionSettingButton.Name = "CreateBallActionSettingButton";
            this.CreateBallActionSettingButton.Size = new System.Drawing.Size(75, 23);
            this.CreateBallActionSettingButton.TabIndex = 7;
            this.CreateBallActionSettingButton.Text = "設定";
            this.CreateBallActionSettingButton.UseVisualStyleBackColor = true;
            this.CreateBallActionSettingButton.Click += new System.EventHandler(this.CreateBallActionSettingButton_Click);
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
            // BallBlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(709, 448);
            this.Controls.Add(this.groupBox1);
            this.Name = "BallBlockForm";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void CreateBallActionSettingButton_Click(object sender, EventArgs e)
        {
            if (UniqueBallAction != null)
            {
                ShowWindow(UniqueBallAction);
            }
            else
            {
                // New action with a ball count of 2, attached to the B and N elements but not H;
                // it becomes the native action the next time ReviseData runs.
                CreateBallAction cba = new CreateBallAction(Stage, true){nNumberOfBalls = 2};
                Stage.AddActionTarget(cba, Block);
                Stage.AddTriggerObject(cba, Block.BTriggerElement);
                Stage.AddTriggerObject(cba, Block.NTriggerElement);
                Stage.AddAction(cba);
                ShowWindow(cba);
            }
        }

        private void BCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (BCheckBox.Checked)
            {
                // Guards against adding the same action to the element twice.
                if (!Stage.SearchTriggerObject(Block.BTriggerElement).Contains(UniqueBallAction))
                {
                    Stage.AddTriggerObject(UniqueBallAction, Block.BTriggerElement);
                }
            }
            else
            {
                Stage.RemoveTriggerObject(UniqueBallAction, Block.BTriggerElement);
            }

            // ReviseData sets the box to what Stage now holds, which matches the value just
            // applied; WinForms raises CheckedChanged only on a real change, so the nested call
            // ends there.
            ReviseData();
        }

        private void HCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (HCheckBox.Checked)
            {
                if (!Stage.SearchTriggerObject(Block.HTriggerElement).Contains(UniqueBallAction))
                {
                    Stage.AddTriggerObject(UniqueBallAction, Block.HTriggerElement);
                }
            }
            else
            {
                // Same add-or-remove pattern as the B box, applied to the H trigger element.
                Stage.RemoveTriggerObject(UniqueBallAction, Block.HTriggerElement);
            }

            ReviseData();
        }

        private void NCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (NCheckBox.Checked)
            {
                if (!Stage.SearchTriggerObject(Block.NTriggerElement).Contains(UniqueBallAction))
                {
                    Stage.AddTriggerObject(UniqueBallAction, Block.NTriggerElement);
                }
            }
            else
            {
                // Same pattern for the N trigger element.
                Stage.RemoveTriggerObject(UniqueBallAction, Block.NTriggerElement);
            }

            ReviseData();
        }
    }
}
