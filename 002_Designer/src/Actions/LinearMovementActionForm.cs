/*
 * Edits a LinearMovementAction's per-frame X and Y step, its frame count and its zigzag flag
 * inside the property group of the shared action dialog. ReviseData copies the action into the
 * boxes, IsValid checks the text, and UpDate parses the text back with int.Parse. int.Parse throws
 * on text that IsValid would refuse, so UpDate must only run after IsValid has returned true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Designer.Actions
{
    /// <summary>
    /// 直線移動アクションの設定：1フレームごとの移動量(X,Y)、フレーム数、ジグザグ
    /// </summary>
    public class LinearMovementActionForm : ActionBaseForm
    {
        private Label label7;
        private Label label8;
        private Label label9;
        private TextBox DirectionXTextBox;
        private TextBox DirectionYTextBox;
        private TextBox DurationTextBox;
        private CheckBox ZigzagCheckBox;

        public LinearMovementActionForm(Stage Stage, LinearMovementAction Action)
            : base(Stage, Action)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because it writes into the boxes that method creates.
            ReviseData();
        }

        public override void ReviseData()
        {
            base.ReviseData();
            DirectionXTextBox.Text = (Action as LinearMovementAction).nDirectionX.ToString();
            DirectionYTextBox.Text = (Action as LinearMovementAction).nDirectionY.ToString();
            DurationTextBox.Text = (Action as LinearMovementAction).nDuration.ToString();
            ZigzagCheckBox.Checked = (Action as LinearMovementAction).bZigzag;
        }

        public override void UpDate()
        {
            (Action as LinearMovementAction).nDirectionX = int.Parse(DirectionXTextBox.Text);
            (Action as LinearMovementAction).nDirectionY = int.Parse(DirectionYTextBox.Text);
            (Action as LinearMovementAction).nDuration = int.Parse(DurationTextBox.Text);
            (Action as LinearMovementAction).bZigzag = ZigzagCheckBox.Checked;
            base.UpDate();
        }

        /// <summary>
        /// 移動量は負もとれる整数、フレーム数は半角自然数
        /// </summary>
        public override bool IsValid()
        {
            int n;
            // The same n serves both checks because only success matters, so "-5" passes for X and
            // Y while "1.5" or "" fails.
            if (!int.TryParse(DirectionXTextBox.Text, out n) || !int.TryParse(DirectionYTextBox.Text, out n))
            {
                MessageBox.Show("移動量には半角の整数を入力してください。", "エラー");
                return false;
            }
            // Duration uses Tool.IsIntValid instead, which accepts digits only, so "-3" is refused
            // here although it would pass as a step.
            if (!Tool.IsIntValid(DurationTextBox.Text))
            {
                MessageBox.Show("移動フレーム数には半角自然数を入力してください。", "エラー");
                return false;
            }
            // The base check runs only after both checks here pass, so at most one of these two
            // boxes is shown per call.
            return base.IsValid();
        }

        private void InitializeComponent()
        {
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.DirectionXTextBox = new TextBox();
            this.DirectionYTextBox = new TextBox();
            this.DurationTextBox = new TextBox();
            this.ZigzagCheckBox = new CheckBox();
            this.ActionPropertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.ActionFunctionLabel.Text = "効果\r\n「対象」のブロックを、1フレームごとに指定した量だけ直線移動させます。";
            this.ActionPropertiesGroupBox.Controls.Add(this.label7);
            this.ActionPropertiesGroupBox.Controls.Add(this.DirectionXTextBox);
            this.ActionPropertiesGroupBox.Controls.Add(this.label8);
            this.ActionPropertiesGroupBox.Controls.Add(this.DirectionYTextBox);
            this.ActionPropertiesGroupBox.Controls.Add(this.label9);
            this.ActionPropertiesGroupBox.Controls.Add(this.DurationTextBox);
            this.ActionPropertiesGroupBox.Controls.Add(this.ZigzagCheckBox);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 22);
            this.label7.Text = "移動量X";
            this.DirectionXTextBox.Location = new Point(100, 19);
            this.DirectionXTextBox.Size = new Size(60, 19);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 47);
            this.label8.Text = "移動量Y";
            this.DirectionYTextBox.Location = new Point(100, 44);
            this.DirectionYTextBox.Size = new Size(60, 19);
            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 72);
            this.label9.Text = "移動フレーム数";
            this.DurationTextBox.Location = new Point(100, 69);
            this.DurationTextBox.Size = new Size(60, 19);
            this.ZigzagCheckBox.AutoSize = true;
            this.ZigzagCheckBox.Location = new Point(8, 96);
            this.ZigzagCheckBox.Text = "ジグザグ(往復)に動く";
            this.Name = "LinearMovementActionForm";
            this.ActionPropertiesGroupBox.ResumeLayout(false);
            this.ActionPropertiesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
