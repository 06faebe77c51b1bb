/*
 * Builds a readable sentence describing which block event triggers an action, and also defines the
 * ball-creation dialog and a straight-line movement action. TriggerSearchClassForExplanation takes
 * elements out of a list passed to AddTriggerList and records flags for one block, and ToString
 * then turns those flags into text. The movement action follows the same pattern as the other
 * actions: default, XML and copy constructors, a modal dialog, and an XML record.
 */
using System;
using System.Collections.Generic;
using XMLSystem;
using Designer.Blocks;
using System.Windows.Forms;
using System.Drawing;

namespace Designer.Actions
{
    /// <summary>
    /// State persists across calls, so several lists can be fed to one instance and their flags
    /// accumulate.
    /// </summary>
    public class TriggerSearchClassForExplanation
    {
        /// <summary>
        /// Flags for the three TriggerBlockState cases seen on TriggerBlock; each set flag becomes
        /// one line of ToString output.
        /// </summary>
        private bool B, H, N;
        private DefaultBlock DB;
        /// <summary>
        /// Latched to the block of the first block element taken; later elements for other blocks
        /// are left in the list.
        /// </summary>
        private DefaultBlock TriggerBlock;
        private TriggerExplanationType Type;

        public TriggerSearchClassForExplanation(DefaultBlock DB)
        {
            this.DB = DB;
        }

        /// <summary>
        /// Removes from the caller's list each element it takes, and i-- after RemoveAt keeps the
        /// loop from skipping the element that shifts into slot i. Types are compared exactly, so
        /// subclasses of BlockTriggerElement or BlankAction never match and stay in the list.
        /// </summary>
        public void AddTriggerList(List<TriggerElement> TriggerList)
        {
            for (int i = 0; i < TriggerList.Count; i++)
            {
                if (TriggerList[i].GetType() == typeof(BlockTriggerElement))
                {
                    if (BlockTriggerElementProcessor(TriggerList[i] as BlockTriggerElement))
                    {
                        TriggerList.RemoveAt(i);
                        i--;
                    }
                }
                else if(TriggerList[i].GetType() == typeof(BlankAction))
                {
                    if (ActionTriggerElementProcessor(TriggerList[i] as BlankAction))
                    {
                        TriggerList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the element is taken. Once action mode is set nothing is taken;
        /// otherwise the mode becomes Block, the first block is latched, and only elements for that
        /// block with state B, H or N are taken. Example: elements for block X (B) then block Y (H)
        /// set only B and leave Y's element in the list.
        /// </summary>
        private bool BlockTriggerElementProcessor(BlockTriggerElement Element)
        {
            if (Type != TriggerExplanationType.Action)
            {
                Type = TriggerExplanationType.Block;
                if (TriggerBlock == null)
                {
                    TriggerBlock = Element.Block;
                }
                if (Element.Block == TriggerBlock)
                {
                    switch (Element.State)
                    {
                        case TriggerBlockState.B:
                            B = true;
                            return true;
                        case TriggerBlockState.H:
                            H = true;
                            return true;
                        case TriggerBlockState.N:
                            N = true;
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A BlankAction element is always absorbed. It switches the explanation to action mode,
        /// where ToString returns an empty string, only while no block's wording has been taken.
        /// </summary>
        private bool ActionTriggerElementProcessor(BlankAction Element)
        {
            if (TriggerBlock == null) Type = TriggerExplanationType.Action;
            return true;
        }

        /// <summary>
        /// Output is a header naming the block, using "this block" wording when it is the DB given
        /// to the constructor, then one line per set flag in B, H, N order, then a closing line.
        /// Any mode other than Block yields an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Type == TriggerExplanationType.Block)
            {
                string S = "";

                if (DB == TriggerBlock)
                {
                    S += "このブロックについて\n";
                }
                else
                {
                    S += TriggerBlock.ToString() + "について\n";
                }
                if (B)
                {
                    S += "、ボールが当たり破壊された時\n";
                }
                if (H)
                {
                    S += "、ボールが当たったが破壊されなかった時\n";
                }
                if (N)
                {
                    S += "、ボール以外の理由により破壊された時\n";
                }
                S += "に、\n";//最後の改行はあるかないか分からないので、出力する側が取るかもしれない。
                return S;
            }
            else
            {
                return "";
            }
        }
    }

    public class CreateBallActionForm : ActionBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox NumberOfBallsComboBox;
        private ComboBox comboBox1;
        private Label label7;

        /// <summary>
        /// ReviseData runs after InitializeComponent for the same reason as in the other dialogs.
        /// </summary>
        public CreateBallActionForm(Stage Stage, CreateBallAction Action)
            : base(Stage, Action)
        {
            this.InitializeComponent();
            ExecuteDefaultCheckBox.Checked = false;
            ExecuteDefaultCheckBox.Enabled = false;
            this.textBox1.Text = "0";
            this.textBox1.Enabled = false;
            ReviseData();
        }

        public override void ReviseData()
        {
            base.ReviseData();
            // The ball count is the index itself: item 0 is the zero-ball dummy entry, so 2 balls
            // selects index 2, and a count above 3 makes setting SelectedIndex throw.
            comboBox1.SelectedIndex = (Action as CreateBallAction).nNumberOfBalls;
        }

        /// <summary>
        /// Writes the selected index straight back as the ball count, the inverse of ReviseData.
        /// </summary>
        public override void UpDate()
        {
            (Action as CreateBallAction).nNumberOfBalls = comboBox1.SelectedIndex;
            base.UpDate();
        }

        public override bool IsValid()
        {
            return base.IsValid();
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
            this.NumberOfBallsComboBox = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ActionFunctionLabel
            // 
            this.ActionFunctionLabel.Size = new System.Drawing.Size(421, 36);
            this.ActionFunctionLabel.Text = "効果\r\n「対象」となっているブロックが破壊されていない場合に、その場所からボールを生成します。\r\nまた、「対象」" +
    "のブロックを破壊します。";
            // 
            // ActionPropertiesGroupBox
            // 
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            this.ActionPropertiesGroupBox.Controls.Add(this.comboBox1);
            // 
            // NumberOfBallsComboBox
            // 
            this.NumberOfBallsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NumberOfBallsComboBox.FormattingEnabled = true;
            this.NumberOfBallsComboBox.Items.AddRange(new object[] {
            "0個(ダミー)",
            "1個",
            "2個",
            "3個"});
            this.NumberOfBallsComboBox.Location = new System.Drawing.Point(68, 18);
            this.NumberOfBallsComboBox.Name = "NumberOfBallsComboBox";
            this.NumberOfBallsComboBox.Size = new System.Drawing.Size(121, 20);
            this.NumberOfBallsComboBox.TabIndex = 3;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "0個(ダミー)",
            "1個",
            "2個",
            "3個"});
            this.comboBox1.Location = new System.Drawing.Point(47, 37);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 20);
            this.comboBox1.TabIndex = 31;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 12);
            this.label7.TabIndex = 32;
            this.label7.Text = "生成するボールの数";
            // 
            // CreateBallActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 391);
            this.Name = "CreateBallActionForm";
            this.Text = "CreateBallActionForm";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class LinearMovementAction : ActionBase
    {
        public int nDuration { get; set; }
        public int nDirectionX { get; set; }
        public int nDirectionY { get; set; }
        public bool bZigzag { get; set; }

        /// <summary>
        /// Native actions start as zigzag and run by default; every new one starts with a duration
        /// of 200 and direction (2, 0).
        /// </summary>
        public LinearMovementAction(Stage stage,bool IsNative) : base(stage,IsNative)
        {
            nDuration = 200;
            nDirectionX = 2;
            nDirectionY = 0;
            bZigzag = IsNative;
            IsDefault = IsNative;
        }

        public LinearMovementAction(Stage stage, XMLLinearMovementAction XMLData)
            : base(stage, XMLData)
        {
            nDuration = XMLData.nDuration;
            nDirectionX = XMLData.nDirectionX;
            nDirectionY = XMLData.nDirectionY;
            bZigzag = XMLData.bZigzag;
        }

        public LinearMovementAction(LinearMovementAction Action)
            : base(Action)
        {
            nDuration = Action.nDuration;
            nDirectionX = Action.nDirectionX;
            nDirectionY = Action.nDirectionY;
            bZigzag = Action.bZigzag;
        }

        public override void ShowDialog()
        {
            LinearMovementActionForm form = new LinearMovementActionForm(stage, this);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// With the defaults the middle reads "(X=2Y=0)*200f": the direction components, then the
        /// duration with an f suffix.
        /// </summary>
        public override string ToString()
        {
            return "[直]"+base.ToString()+ "(X=" + nDirectionX.ToString() + "Y=" + nDirectionY.ToString() + ")*" + nDuration.ToString() + "f" + base.GetTargetString();
        }

        /// <summary>
        /// Also stores the ID on this instance, as the other actions do.
        /// </summary>
        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLLinearMovementAction Data = new XMLLinearMovementAction();
            Data.IsDefault = IsDefault;
            Data.IsNativeToTheBlock = IsNativeToTheBlock;
            Data.sActionID = sActionID;
            Data.nDelay = nDelay;
            this.sActionID = sActionID;
            Data.nDuration = nDuration;
            Data.nDirectionX = nDirectionX;
            Data.nDirectionY = nDirectionY;
            Data.bZigzag = bZigzag;
            return Data;
        }

        /// <summary>
        /// Returns a separate copy built by the copy constructor.
        /// </summary>
        public override ActionBase Clone()
        {
            return new LinearMovementAction(this);
        }
    }
}
