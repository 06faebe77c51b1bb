/*
 * A dialog for editing a block's strength and the stage actions tied to it. The constructor keeps
 * the stage and block, loads the block's HP into the strength list and wires the list and copy
 * handlers. ReviseData rebuilds four list boxes by querying the stage: actions that target the
 * block, and actions hung on its B, H and N trigger elements. Each add, delete and copy handler
 * changes the stage first and then calls ReviseData, so the lists show stage state and hold none
 * of their own. The HP is written back only in OKButton_Click, while action edits reach the stage
 * as soon as they are made.
 */
namespace Designer.Blocks
{
    using Designer.Actions;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using XMLSystem;

    public class DefaultBlockForm : DesignerWindowBase
    {
        private Button AddBtoHButton;
        private Button AddBtoNButton;
        private Button AddHtoBButton;
        private Button AddHtoNButton;
        private Button AddNtoBButton;
        private Button AddNtoHButton;
        protected DefaultBlock Block;
        private IContainer components;
        /// <summary>
        /// listBox2, listBox3 and listBox4 show the non-native actions of the B, H and N trigger
        /// elements; listBox1, declared below, shows the non-native actions that target the block.
        /// </summary>
        private ListBox listBox2;
        private ListBox listBox3;
        private ListBox listBox4;
        private Button MovementSettingButton;
        protected Designer.Stage Stage;
        /// <summary>
        /// Rebuilt by ReviseData to hold every action that targets the block, native ones included,
        /// even though listBox1 leaves those out; it is only scanned to find UniqueLineAction.
        /// </summary>
        protected HashSet<ActionBase> TriggerActions;
        /// <summary>
        /// The native LinearMovementAction that ReviseData found among the targeting actions; null
        /// means none was found, and the movement button then creates one.
        /// </summary>
        private LinearMovementAction UniqueLineAction;

        /// <summary>
        /// Builds only the controls; Stage, Block and TriggerActions stay null, so ReviseData and
        /// the action handlers need the other constructor.
        /// </summary>
        public DefaultBlockForm()
        {
            this.InitializeComponent();
        }

        public DefaultBlockForm(Designer.Stage stage, DefaultBlock Block)
        {
            this.InitializeComponent();
            this.Stage = stage;
            this.Block = Block;
            // The strength list has nine entries, so nBlockHP must be 0 to 8 or WinForms throws
            // ArgumentOutOfRangeException; index 0 is the "unbreakable" entry and indexes 1 to 8
            // equal the HP.
            this.StrengthDropDownList.SelectedIndex = this.Block.nBlockHP;
            base.Text = Block.ToString();
            // All four lists share one handler shape that passes the clicked ListBox through
            // sender.
            this.listBox1.DoubleClick += delegate (object sender, EventArgs e) {
                Tool.ShowDialog(this, sender as ListBox);
            };
            this.listBox2.DoubleClick += delegate (object sender, EventArgs e) {
                Tool.ShowDialog(this, sender as ListBox);
            };
            this.listBox3.DoubleClick += delegate (object sender, EventArgs e) {
                Tool.ShowDialog(this, sender as ListBox);
            };
            this.listBox4.DoubleClick += delegate (object sender, EventArgs e) {
                Tool.ShowDialog(this, sender as ListBox);
            };
            // These buttons get their handlers here rather than in InitializeComponent; AddXtoY
            // copies what list X shows into trigger element Y.
            this.AddBtoHButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.B, TriggerBlockState.H);
            };
            this.AddBtoNButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.B, TriggerBlockState.N);
            };
            this.AddHtoBButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.H, TriggerBlockState.B);
            };
            this.AddHtoNButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.H, TriggerBlockState.N);
            };
            this.AddNtoBButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.N, TriggerBlockState.B);
            };
            this.AddNtoHButton.Click += delegate (object sender, EventArgs e) {
                this.CopyActionList(TriggerBlockState.N, TriggerBlockState.H);
            };
            // Must exist before ReviseData runs, since ReviseData clears it first.
            this.TriggerActions = new HashSet<ActionBase>();
            // Depends on the declared order of BlockType: the plain blocks SolidBlock to
            // DefaultBlock8. Item, bomb and ball forms call ReviseData once their own controls
            // exist. Other blocks get empty lists and the "not set" movement label.
            if ((Block.Type >= BlockType.SolidBlock) && (Block.Type <= BlockType.DefaultBlock8))
            {
                this.ReviseData();
            }
        }

        private void AddActionButtonB_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so ReviseData runs only after it closes and the refreshed B
            // list shows whatever it added to the stage.
            Form form = new SelectActionForm(this.Stage, this.Block.BTriggerElement);
            form.ShowDialog();
            form.Dispose();
            this.ReviseData();
        }

        private void AddActionButtonH_Click(object sender, EventArgs e)
        {
            Form form = new SelectActionForm(this.Stage, this.Block.HTriggerElement);
            form.ShowDialog();
            form.Dispose();
            this.ReviseData();
        }

        private void AddActionButtonN_Click(object sender, EventArgs e)
        {
            Form form = new SelectActionForm(this.Stage, this.Block.NTriggerElement);
            form.ShowDialog();
            form.Dispose();
            this.ReviseData();
        }

        private void AddObjectActionButton_Click(object sender, EventArgs e)
        {
            // Passes OTriggerElement, but listBox1 is refilled from SearchActionTarget, so what
            // shows there after the refresh depends on the stage.
            Form form = new SelectActionForm(this.Stage, this.Block.OTriggerElement);
            form.ShowDialog();
            form.Dispose();
            this.ReviseData();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The stage is changed inside the loop and the list only afterwards; clearing Items
            // during the loop would break the SelectedItems enumeration.
            foreach (object obj2 in this.listBox2.SelectedItems)
            {
                this.Stage.RemoveTriggerObject(obj2 as ActionBase, this.Block.BTriggerElement);
            }
            this.ReviseData();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            foreach (object obj2 in this.listBox3.SelectedItems)
            {
                this.Stage.RemoveTriggerObject(obj2 as ActionBase, this.Block.HTriggerElement);
            }
            this.ReviseData();
        }

        private void button9_Click(object sender, EventArgs e)
        {
            foreach (object obj2 in this.listBox4.SelectedItems)
            {
                this.Stage.RemoveTriggerObject(obj2 as ActionBase, this.Block.NTriggerElement);
            }
            this.ReviseData();
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            // Only closes: a changed strength is dropped, but action edits already made on the
            // stage stay.
            base.Close();
        }

        /// <summary>
        /// Copies from the list box contents, meaning the non-native actions shown, not a fresh
        /// stage query. With To == O each action becomes a target of the block; otherwise it is
        /// hung on the chosen trigger element. Example: AddHtoBButton passes H and B, so
        /// triggeredBlock is BTriggerElement, each listBox3 item goes to AddTriggerObject with it,
        /// and ReviseData then shows them in listBox2.
        /// </summary>
        private void CopyActionList(TriggerBlockState From, TriggerBlockState To)
        {
            if (To == TriggerBlockState.O)
            {
                switch (From)
                {
                    case TriggerBlockState.B:
                        foreach (object obj2 in this.listBox2.Items)
                        {
                            this.Stage.AddActionTarget(obj2 as ActionBase, this.Block);
                        }
                        break;

                    case TriggerBlockState.H:
                        foreach (object obj2 in this.listBox3.Items)
                        {
                            this.Stage.AddActionTarget(obj2 as ActionBase, this.Block);
                        }
                        break;

                    case TriggerBlockState.N:
                        foreach (object obj2 in this.listBox4.Items)
                        {
                            this.Stage.AddActionTarget(obj2 as ActionBase, this.Block);
                        }
                        break;

                    case TriggerBlockState.O:
                        foreach (object obj2 in this.listBox1.Items)
                        {
                            this.Stage.AddActionTarget(obj2 as ActionBase, this.Block);
                        }
                        break;
                }
                this.ReviseData();
            }
            else
            {
                TriggerElement triggeredBlock = null;
                // The constructor's buttons only pass B, H or N as To here.
                switch (To)
                {
                    case TriggerBlockState.B:
                        triggeredBlock = this.Block.BTriggerElement;
                        break;

                    case TriggerBlockState.H:
                        triggeredBlock = this.Block.HTriggerElement;
                        break;

                    case TriggerBlockState.N:
                        triggeredBlock = this.Block.NTriggerElement;
                        break;
                }
                switch (From)
                {
                    case TriggerBlockState.B:
                        foreach (object obj2 in this.listBox2.Items)
                        {
                            this.Stage.AddTriggerObject(obj2 as ActionBase, triggeredBlock);
                        }
                        break;

                    case TriggerBlockState.H:
                        foreach (object obj2 in this.listBox3.Items)
                        {
                            this.Stage.AddTriggerObject(obj2 as ActionBase, triggeredBlock);
                        }
                        break;

                    case TriggerBlockState.N:
                        foreach (object obj2 in this.listBox4.Items)
                        {
                            this.Stage.AddTriggerObject(obj2 as ActionBase, triggeredBlock);
                        }
                        break;

                    case TriggerBlockState.O:
                        foreach (object obj2 in this.listBox1.Items)
                        {
                            this.Stage.AddTriggerObject(obj2 as ActionBase, triggeredBlock);
                        }
                        break;
                }
                this.ReviseData();
            }
        }

        private void DeleteObjectActionButton_Click(object sender, EventArgs e)
        {
            // Removes each selected action from the block's targets; the lists are rebuilt only
            // after the loop, for the same reason as in button1_Click.
            foreach (object obj2 in this.listBox1.SelectedItems)
            {
                this.Stage.RemoveActionTarget(obj2 as ActionBase, this.Block);
            }
            this.ReviseData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list boxes use MultiExtended so the delete handlers can remove several selected
        /// actions at once.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.StrengthDropDownList = new ComboBox();
            this.OKButton = new Button();
            this.MovementSettingButton = new Button();
            this.CancelButton1 = new Button();
            this.listBox1 = new ListBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.listBox2 = new ListBox();
            this.label5 = new Label();
            this.listBox3 = new ListBox();
            this.listBox4 = new ListBox();
            this.label6 = new Label();
            this.MovementSettingGroupBox = new GroupBox();
            this.MovementSettingLabel = new Label();
            this.AddObjectActionButton = new Button();
            this.DeleteObjectActionButton = new Button();
            this.button1 = new Button();
            this.AddActionButtonB = new Button();
            this.AddActionButtonH = new Button();
            this.button6 = new Button();
            this.AddActionButtonN = new Button();
            this.button9 = new Button();
            this.AddHtoBButton = new Button();
            this.AddNtoBButton = new Button();
            this.AddBtoHButton = new Button();
            this.AddNtoHButton = new Button();
            this.AddBtoNButton = new Button();
            this.AddHtoNButton = new Button();
            this.MovementSettingGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x48, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ブロックの強度";
            this.StrengthDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StrengthDropDownList.FormattingEnabled = true;
            this.StrengthDropDownList.Items.AddRange(new object[] { "破壊不能", "1", "2", "3", "4", "5", "6", "7", "8" });
            this.StrengthDropDownList.Location = new Point(90, 6);
            this.StrengthDropDownList.Name = "StrengthDropDownList";
            this.StrengthDropDownList.Size = new Size(0x79, 20);
            this.StrengthDropDownList.TabIndex = 1;
            this.OKButton.Location = new Point(0x44, 0x189);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(0x4b, 0x17);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.MovementSettingButton.Location = new Point(0x13, 0x2d);
            this.MovementSettingButton.Name = "MovementSettingButton";
            this.MovementSettingButton.Size = new Size(0x4b, 0x17);
            this.MovementSettingButton.TabIndex = 7;
            this.MovementSettingButton.Text = "設定";
            this.MovementSettingButton.UseVisualStyleBackColor = true;
            this.MovementSettingButton.Click += new EventHandler(this.MovementSettingButton_Click);
            this.CancelButton1.Location = new Point(0x95, 0x189);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(0x4b, 0x17);
            this.CancelButton1.TabIndex = 8;
            this.CancelButton1.Text = "キャンセル";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new EventHandler(this.CancelButton1_Click);
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(0x14d, 0x15);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = SelectionMode.MultiExtended;
            this.listBox1.Size = new Size(0x113, 0x58);
            this.listBox1.TabIndex = 9;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x14b, 6);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0xd5, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "このブロックに対して効果を発揮するアクション";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x14b, 0x70);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x145, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "(B)このブロックにボールが当たり、破壊された時に実行されるアクション";
            this.listBox2.FormattingEnabled = true;
            this.listBox2.ItemHeight = 12;
            this.listBox2.Location = new Point(0x14d, 0x7f);
            this.listBox2.Name = "listBox2";
            this.listBox2.SelectionMode = SelectionMode.MultiExtended;
            this.listBox2.Size = new Size(0x113, 0x34);
            this.listBox2.TabIndex = 11;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x14b, 0xda);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x16c, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "(H)このブロックにボールが当たったが破壊されなかった時に実行されるアクション";
            this.listBox3.FormattingEnabled = true;
            this.listBox3.ItemHeight = 12;
            this.listBox3.Location = new Point(0x14d, 0xe9);
            this.listBox3.Name = "listBox3";
            this.listBox3.SelectionMode = SelectionMode.MultiExtended;
            this.listBox3.Size = new Size(0x113, 0x34);
            this.listBox3.TabIndex = 13;
            this.listBox4.FormattingEnabled = true;
            this.listBox4.ItemHeight = 12;
            this.listBox4.Location = new Point(0x14d, 0x153);
            this.listBox4.Name = "listBox4";
            this.listBox4.SelectionMode = SelectionMode.MultiExtended;
            this.listBox4.Size = new Size(0x113, 0x34);
            this.listBox4.TabIndex = 13;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x14b, 0x144);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x169, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "(N)このブロックが、それ以外の理由により破壊された時に実行されるアクション";
            this.MovementSettingGroupBox.Controls.Add(this.MovementSettingLabel);
            this.MovementSettingGroupBox.Controls.Add(this.MovementSettingButton);
            this.MovementSettingGroupBox.Location = new Point(14, 0x20);
            this.MovementSettingGroupBox.Name = "MovementSettingGroupBox";
            this.MovementSettingGroupBox.Size = new Size(0x137, 0x4d);
            this.MovementSettingGroupBox.TabIndex = 0x10;
            this.MovementSettingGroupBox.TabStop = false;
            this.MovementSettingGroupBox.Text = "動きに関するアクション";
            this.MovementSettingLabel.AutoSize = true;
            this.MovementSettingLabel.Location = new Point(0x11, 30);
            this.MovementSettingLabel.Name = "MovementSettingLabel";
            this.MovementSettingLabel.Size = new Size(0x29, 12);
            this.MovementSettingLabel.TabIndex = 0x11;
            this.MovementSettingLabel.Text = "未設定";
            this.AddObjectActionButton.Location = new Point(0x266, 0x15);
            this.AddObjectActionButton.Name = "AddObjectActionButton";
            this.AddObjectActionButton.Size = new Size(0x4b, 0x17);
            this.AddObjectActionButton.TabIndex = 0x11;
            this.AddObjectActionButton.Text = "追加";
            this.AddObjectActionButton.UseVisualStyleBackColor = true;
            this.AddObjectActionButton.Click += new EventHandler(this.AddObjectActionButton_Click);
            this.DeleteObjectActionButton.Location = new Point(0x266, 50);
            this.DeleteObjectActionButton.Name = "DeleteObjectActionButton";
            this.DeleteObjectActionButton.Size = new Size(0x4b, 0x17);
            this.DeleteObjectActionButton.TabIndex = 0x11;
            this.DeleteObjectActionButton.Text = "削除";
            this.DeleteObjectActionButton.UseVisualStyleBackColor = true;
            this.DeleteObjectActionButton.Click += new EventHandler(this.DeleteObjectActionButton_Click);
            this.button1.Location = new Point(0x266, 0x9c);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 20;
            this.button1.Text = "削除";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AddActionButtonB.Location = new Point(0x266, 0x7f);
            this.AddActionButtonB.Name = "AddActionButtonB";
            this.AddActionButtonB.Size = new Size(0x4b, 0x17);
            this.AddActionButtonB.TabIndex = 0x12;
            this.AddActionButtonB.Text = "追加";
            this.AddActionButtonB.UseVisualStyleBackColor = true;
            this.AddActionButtonB.Click += new EventHandler(this.AddActionButtonB_Click);
            this.AddActionButtonH.Location = new Point(0x266, 0xe9);
            this.AddActionButtonH.Name = "AddActionButtonH";
            this.AddActionButtonH.Size = new Size(0x4b, 0x17);
            this.AddActionButtonH.TabIndex = 0x12;
            this.AddActionButtonH.Text = "追加";
            this.AddActionButtonH.UseVisualStyleBackColor = true;
            this.AddActionButtonH.Click += new EventHandler(this.AddActionButtonH_Click);
            this.button6.Location = new Point(0x266, 0x106);
            this.button6.Name = "button6";
            this.button6.Size = new Size(0x4b, 0x17);
            this.button6.TabIndex = 20;
            this.button6.Text = "削除";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            this.AddActionButtonN.Location = new Point(0x266, 0x153);
            this.AddActionButtonN.Name = "AddActionButtonN";
            this.AddActionButtonN.Size = new Size(0x4b, 0x17);
            this.AddActionButtonN.TabIndex = 0x12;
            this.AddActionButtonN.Text = "追加";
            this.AddActionButtonN.UseVisualStyleBackColor = true;
            this.AddActionButtonN.Click += new EventHandler(this.AddActionButtonN_Click);
            this.button9.Location = new Point(0x266, 0x170);
            this.button9.Name = "button9";
            this.button9.Size = new Size(0x4b, 0x17);
            this.button9.TabIndex = 20;
            this.button9.Text = "削除";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler(this.button9_Click);
            this.AddHtoBButton.Location = new Point(0x14d, 0xb9);
            this.AddHtoBButton.Name = "AddHtoBButton";
            this.AddHtoBButton.Size = new Size(0x4b, 0x17);
            this.AddHtoBButton.TabIndex = 0x15;
            this.AddHtoBButton.Text = "(H)を追加";
            this.AddHtoBButton.UseVisualStyleBackColor = true;
            this.AddNtoBButton.Location = new Point(0x19e, 0xb9);
            this.AddNtoBButton.Name = "AddNtoBButton";
            this.AddNtoBButton.Size = new Size(0x4b, 0x17);
            this.AddNtoBButton.TabIndex = 0x15;
            this.AddNtoBButton.Text = "(N)を追加";
            this.AddNtoBButton.UseVisualStyleBackColor = true;
            this.AddBtoHButton.Location = new Point(0x14d, 0x123);
            this.AddBtoHButton.Name = "AddBtoHButton";
            this.AddBtoHButton.Size = new Size(0x4b, 0x17);
            this.AddBtoHButton.TabIndex = 0x15;
            this.AddBtoHButton.Text = "(B)を追加";
            this.AddBtoHButton.UseVisualStyleBackColor = true;
            this.AddNtoHButton.Location = new Point(0x19e, 0x123);
            this.AddNtoHButton.Name = "AddNtoHButton";
            this.AddNtoHButton.Size = new Size(0x4b, 0x17);
            this.AddNtoHButton.TabIndex = 0x15;
            this.AddNtoHButton.Text = "(N)を追加";
            this.AddNtoHButton.UseVisualStyleBackColor = true;
            this.AddBtoNButton.Location = new Point(0x14d, 0x18d);
            this.AddBtoNButton.Name = "AddBtoNButton";
            this.AddBtoNButton.Size = new Size(0x4b, 0x17);
            this.AddBtoNButton.TabIndex = 0x15;
            this.AddBtoNButton.Text = "(B)を追加";
            this.AddBtoNButton.UseVisualStyleBackColor = true;
            this.AddHtoNButton.Location = new Point(0x19e, 0x18d);
            this.AddHtoNButton.Name = "AddHtoNButton";
            this.AddHtoNButton.Size = new Size(0x4b, 0x17);
            this.AddHtoNButton.TabIndex = 0x15;
            this.AddHtoNButton.Text = "(H)を追加";
            this.AddHtoNButton.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2ba, 0x1c3);
            base.ControlBox = false;
            base.Controls.Add(this.AddHtoNButton);
            base.Controls.Add(this.AddNtoHButton);
            base.Controls.Add(this.AddNtoBButton);
            base.Controls.Add(this.AddBtoNButton);
            base.Controls.Add(this.AddBtoHButton);
            base.Controls.Add(this.AddHtoBButton);
            base.Controls.Add(this.button9);
            base.Controls.Add(this.button6);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.AddActionButtonN);
            base.Controls.Add(this.AddActionButtonH);
            base.Controls.Add(this.AddActionButtonB);
            base.Controls.Add(this.DeleteObjectActionButton);
            base.Controls.Add(this.AddObjectActionButton);
            base.Controls.Add(this.MovementSettingGroupBox);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.listBox4);
            base.Controls.Add(this.listBox3);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.listBox2);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.listBox1);
            base.Controls.Add(this.CancelButton1);
            base.Controls.Add(this.StrengthDropDownList);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.OKButton);
            base.Name = "DefaultBlockForm";
            this.Text = "DefaultBlockForm";
            this.MovementSettingGroupBox.ResumeLayout(false);
            this.MovementSettingGroupBox.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void MovementSettingButton_Click(object sender, EventArgs e)
        {
            // Set only by ReviseData; if it is null, a new action is made, registered as a target
            // of this block, added to the stage and opened.
            if (this.UniqueLineAction != null)
            {
                base.ShowWindow(this.UniqueLineAction);
            }
            else
            {
                LinearMovementAction action = new LinearMovementAction(this.Stage, true);
                this.Stage.AddActionTarget(action, this.Block);
                this.Stage.AddAction(action);
                base.ShowWindow(action);
            }
        }

        /// <summary>
        /// Virtual so derived block forms can extend OK; the strength index is stored as the HP
        /// unchanged, for example index 3 gives nBlockHP 3.
        /// </summary>
        public virtual void OKButton_Click(object sender, EventArgs e)
        {
            this.Block.nBlockHP = this.StrengthDropDownList.SelectedIndex;
            base.Close();
        }

        public override void ReviseData()
        {
            // If the block has left the stage, the form closes through the cancel path and the
            // lists are not rebuilt.
            if (!this.Stage.Blocks.Contains(this.Block))
            {
                this.CancelButton1_Click(null, null);
            }
            else
            {
                this.listBox1.Items.Clear();
                this.listBox2.Items.Clear();
                this.listBox3.Items.Clear();
                this.listBox4.Items.Clear();
                // Every derived view is reset before the stage is queried again, so no stale entry
                // survives a refresh.
                this.UniqueLineAction = null;
                this.TriggerActions.Clear();
                IEnumerable<ActionBase> list = this.Stage.SearchActionTarget(this.Block);
                IEnumerable<ActionBase> list2 = this.Stage.SearchTriggerObject(this.Block.BTriggerElement);
                IEnumerable<ActionBase> list3 = this.Stage.SearchTriggerObject(this.Block.HTriggerElement);
                IEnumerable<ActionBase> list4 = this.Stage.SearchTriggerObject(this.Block.NTriggerElement);
                // Native actions are recorded in TriggerActions but kept out of the list boxes, so
                // users cannot delete or copy them from here.
                foreach (ActionBase action in list)
                {
                    this.TriggerActions.Add(action);
                    if (!action.IsNativeToTheBlock)
                    {
                        this.listBox1.Items.Add(action);
                    }
                }
                foreach (ActionBase action in list2)
                {
                    if (!action.IsNativeToTheBlock)
                    {
                        this.listBox2.Items.Add(action);
                    }
                }
                foreach (ActionBase action in list3)
                {
                    if (!action.IsNativeToTheBlock)
                    {
                        this.listBox3.Items.Add(action);
                    }
                }
                foreach (ActionBase action in list4)
                {
                    if (!action.IsNativeToTheBlock)
                    {
                        this.listBox4.Items.Add(action);
                    }
                }
                foreach (ActionBase action in this.TriggerActions)
                {
                    // The exact type check means subclasses of LinearMovementAction are not
                    // picked, and the loop stops at the first match in the set's enumeration
                    // order.
                    if ((action.GetType() == typeof(LinearMovementAction)) && (action as LinearMovementAction).IsNativeToTheBlock)
                    {
                        this.UniqueLineAction = action as LinearMovementAction;
                        break;
                    }
                }
                // The label shows the "not set" text when no native movement action exists;
                // otherwise it shows the action's ToString.
                if (this.UniqueLineAction == null)
                {
                    this.MovementSettingLabel.Text = "未設定";
                }
                else
                {
                    this.MovementSettingLabel.Text = this.UniqueLineAction.ToString();
                }
            }
        }

        public void ShowBlockProperties()
        {
            // Opens the form modally, so the caller waits until OK or Cancel closes it.
            base.ShowDialog();
        }

        private Button AddActionButtonB;
        private Button AddActionButtonH;
        private Button AddActionButtonN;
        private Button button1;
        private Button button6;
        private Button button9;
        private ComboBox StrengthDropDownList;
        private Label label1;
        private Button OKButton;
        private Button CancelButton1;
        private ListBox listBox1;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label MovementSettingLabel;
        private GroupBox MovementSettingGroupBox;
        private Button AddObjectActionButton;
        private Button DeleteObjectActionButton;
    }
}
