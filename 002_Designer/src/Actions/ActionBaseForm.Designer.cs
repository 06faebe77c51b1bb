using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Designer;
using Designer.Blocks;

namespace Designer.Actions
{
  public partial class ActionBaseForm : DesignerWindowBase
  {
    protected ActionBase Action;
    protected Stage Stage;

    public ActionBaseForm(Stage Stage, ActionBase Action)
    {
      InitializeComponent();

      this.Action = Action;
      this.Stage = Stage;

      //デフォルトアクションの場合
      if (this.Action.IsNativeToTheBlock)
      {
        groupBox1.Enabled = false;
      }
      else
        groupBox1.Enabled = true;

      listBox1.DoubleClick += (object sender, EventArgs e) => { Tool.ShowDialog(this, sender as ListBox); };
      listBox2.DoubleClick += (object sender, EventArgs e) => { Tool.ShowDialog(this, sender as ListBox); };
    }
    public ActionBaseForm()
    {
      InitializeComponent();
    }

    public virtual void OKButton_Click(object sender, EventArgs e)
    {
      if (IsValid())
      {
        UpDate();
        Close();
      }
    }

    //データの更新(計算用)
    public override void UpDate()
    {
      Action.nDelay = int.Parse(textBox1.Text);
      Action.IsDefault = ExecuteDefaultCheckBox.Checked;//既定で実行するかどうか
    }

    //入力チェック
    public override bool IsValid()
    {
      if (!Tool.IsIntValid(textBox1.Text))
      {
        MessageBox.Show("遅延実行には半角数字を入力してください。", "エラー");
        return false;
      }
      return true;
    }

    //データの更新(描画用)
    public override void ReviseData()
    {
      if (!Stage.SearchAction(Action))
      {
        this.Close();
        return;
      }

      listBox1.Items.Clear();
      listBox2.Items.Clear();

      foreach (DefaultBlock block in Stage.SearchActionTarget(Action))
        listBox1.Items.Add(block);

      IEnumerable<TriggerElement> Elements = Stage.SearchTriggerObject(Action);

      foreach (TriggerElement Element in Elements)
        listBox2.Items.Add(Element);

      if(Action.IsDefault)
        this.ExecuteDefaultCheckBox.Checked = true;
      else
        this.ExecuteDefaultCheckBox.Checked = false;

      textBox1.Text = Action.nDelay.ToString();
      this.Text = Action.ToString();
    }

    private void DeleteActionButton_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("本当にこのアクションを削除しますか？", "確認", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        return;

      Close();
      Stage.RemoveAction(Action);
    }

    private void button1_Click(object sender, EventArgs e)
    {
      if (!IsValid())
        return;

      UpDate();
      using (SelectObjectBlockForm Form = new SelectObjectBlockForm(Stage, Action))
        Form.ShowDialog();

      ReviseData();
    }

    private void button2_Click(object sender, EventArgs e)
    {
      if (!IsValid())
        return;

      UpDate();
      using (SelecteTriggerBlockForm Form = new SelecteTriggerBlockForm(Stage, Action))
        Form.ShowDialog();

      ReviseData();
    }

    private void DeleteTargetBlockButton_Click(object sender, EventArgs e)
    {
      if (!IsValid())
        return;

      UpDate();

      if (listBox1.SelectedItems.Count == 0)
        return;

      foreach (object item in listBox1.SelectedItems)
        Stage.RemoveActionTarget(Action, item as DefaultBlock);

      ReviseData();
    }

    private void DeleteTriggerBlockButton_Click(object sender, EventArgs e)
    {
      if (!IsValid())
        return;

      UpDate();

      if (listBox2.SelectedItems.Count == 0)
        return;

      foreach (object item in listBox2.SelectedItems)
        Stage.RemoveTriggerObject(Action, item as TriggerElement);

      ReviseData();
    }
  }
}
namespace Designer.Actions
{
  partial class ActionBaseForm
  {
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.ActionFunctionLabel = new System.Windows.Forms.Label();
      this.TargetBlockListLabel = new System.Windows.Forms.Label();
      this.listBox1 = new System.Windows.Forms.ListBox();
      this.OKButton = new System.Windows.Forms.Button();
      this.ExecuteDefaultCheckBox = new System.Windows.Forms.CheckBox();
      this.TriggerBlockListLabel = new System.Windows.Forms.Label();
      this.listBox2 = new System.Windows.Forms.ListBox();
      this.label4 = new System.Windows.Forms.Label();
      this.DefaultActionButton = new System.Windows.Forms.Button();
      this.AddTargetBlockButton = new System.Windows.Forms.Button();
      this.AddTriggerBlockButton = new System.Windows.Forms.Button();
      this.DeleteTargetBlockButton = new System.Windows.Forms.Button();
      this.DeleteTriggerBlockButton = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label5 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.ActionPropertiesGroupBox = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ActionFunctionLabel
      // 
      this.ActionFunctionLabel.AutoSize = true;
      this.ActionFunctionLabel.Location = new System.Drawing.Point(12, 9);
      this.ActionFunctionLabel.Name = "ActionFunctionLabel";
      this.ActionFunctionLabel.Size = new System.Drawing.Size(29, 12);
      this.ActionFunctionLabel.TabIndex = 0;
      this.ActionFunctionLabel.Text = "効果\r\n";
      // 
      // TargetBlockListLabel
      // 
      this.TargetBlockListLabel.AutoSize = true;
      this.TargetBlockListLabel.Location = new System.Drawing.Point(6, 15);
      this.TargetBlockListLabel.Name = "TargetBlockListLabel";
      this.TargetBlockListLabel.Size = new System.Drawing.Size(140, 12);
      this.TargetBlockListLabel.TabIndex = 12;
      this.TargetBlockListLabel.Text = "対象となっているブロック一覧";
      // 
      // listBox1
      // 
      this.listBox1.FormattingEnabled = true;
      this.listBox1.ItemHeight = 12;
      this.listBox1.Location = new System.Drawing.Point(8, 30);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(275, 88);
      this.listBox1.TabIndex = 11;
      // 
      // OKButton
      // 
      this.OKButton.Location = new System.Drawing.Point(16, 325);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(75, 23);
      this.OKButton.TabIndex = 13;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new EventHandler(this.OKButton_Click);
      // 
      // ExecuteDefaultCheckBox
      // 
      this.ExecuteDefaultCheckBox.AutoSize = true;
      this.ExecuteDefaultCheckBox.Location = new System.Drawing.Point(14, 303);
      this.ExecuteDefaultCheckBox.Name = "ExecuteDefaultCheckBox";
      this.ExecuteDefaultCheckBox.Size = new System.Drawing.Size(121, 16);
      this.ExecuteDefaultCheckBox.TabIndex = 15;
      this.ExecuteDefaultCheckBox.Text = "デフォルトで実行する";
      this.ExecuteDefaultCheckBox.UseVisualStyleBackColor = true;
      // 
      // TriggerBlockListLabel
      // 
      this.TriggerBlockListLabel.AutoSize = true;
      this.TriggerBlockListLabel.Location = new System.Drawing.Point(6, 121);
      this.TriggerBlockListLabel.Name = "TriggerBlockListLabel";
      this.TriggerBlockListLabel.Size = new System.Drawing.Size(220, 12);
      this.TriggerBlockListLabel.TabIndex = 17;
      this.TriggerBlockListLabel.Text = "このアクションを実行するブロック/空のアクション";
      // 
      // listBox2
      // 
      this.listBox2.FormattingEnabled = true;
      this.listBox2.ItemHeight = 12;
      this.listBox2.Location = new System.Drawing.Point(8, 136);
      this.listBox2.Name = "listBox2";
      this.listBox2.Size = new System.Drawing.Size(275, 88);
      this.listBox2.TabIndex = 16;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 227);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(255, 48);
      this.label4.TabIndex = 18;
      this.label4.Text = "凡例\r\n(B)ブロックにボールが当たり破壊されたとき\r\n(H)ブロックにボールが当たったが破壊されなかったとき\r\n(N)ブロックが、ボール以外の理由により破" +
          "壊されたとき";
      // 
      // DefaultActionButton
      // 
      this.DefaultActionButton.Location = new System.Drawing.Point(16, 354);
      this.DefaultActionButton.Name = "DefaultActionButton";
      this.DefaultActionButton.Size = new System.Drawing.Size(156, 23);
      this.DefaultActionButton.TabIndex = 19;
      this.DefaultActionButton.Text = "このアクションを削除する";
      this.DefaultActionButton.UseVisualStyleBackColor = true;
      this.DefaultActionButton.Click += new EventHandler(this.DeleteActionButton_Click);
      // 
      // AddTargetBlockButton
      // 
      this.AddTargetBlockButton.Location = new System.Drawing.Point(289, 30);
      this.AddTargetBlockButton.Name = "AddTargetBlockButton";
      this.AddTargetBlockButton.Size = new System.Drawing.Size(75, 23);
      this.AddTargetBlockButton.TabIndex = 20;
      this.AddTargetBlockButton.Text = "追加";
      this.AddTargetBlockButton.UseVisualStyleBackColor = true;
      this.AddTargetBlockButton.Click += new EventHandler(this.button1_Click);
      // 
      // AddTriggerBlockButton
      // 
      this.AddTriggerBlockButton.Location = new System.Drawing.Point(289, 136);
      this.AddTriggerBlockButton.Name = "AddTriggerBlockButton";
      this.AddTriggerBlockButton.Size = new System.Drawing.Size(75, 23);
      this.AddTriggerBlockButton.TabIndex = 21;
      this.AddTriggerBlockButton.Text = "追加";
      this.AddTriggerBlockButton.UseVisualStyleBackColor = true;
      this.AddTriggerBlockButton.Click += new EventHandler(this.button2_Click);
      // 
      // DeleteTargetBlockButton
      // 
      this.DeleteTargetBlockButton.Location = new System.Drawing.Point(289, 59);
      this.DeleteTargetBlockButton.Name = "DeleteTargetBlockButton";
      this.DeleteTargetBlockButton.Size = new System.Drawing.Size(75, 23);
      this.DeleteTargetBlockButton.TabIndex = 23;
      this.DeleteTargetBlockButton.Text = "削除";
      this.DeleteTargetBlockButton.UseVisualStyleBackColor = true;
      this.DeleteTargetBlockButton.Click += new EventHandler(this.DeleteTargetBlockButton_Click);
      // 
      // DeleteTriggerBlockButton
      // 
      this.DeleteTriggerBlockButton.Location = new System.Drawing.Point(289, 165);
      this.DeleteTriggerBlockButton.Name = "DeleteTriggerBlockButton";
      this.DeleteTriggerBlockButton.Size = new System.Drawing.Size(75, 23);
      this.DeleteTriggerBlockButton.TabIndex = 25;
      this.DeleteTriggerBlockButton.Text = "削除";
      this.DeleteTriggerBlockButton.UseVisualStyleBackColor = true;
      this.DeleteTriggerBlockButton.Click += new EventHandler(this.DeleteTriggerBlockButton_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.DeleteTriggerBlockButton);
      this.groupBox1.Controls.Add(this.DeleteTargetBlockButton);
      this.groupBox1.Controls.Add(this.AddTriggerBlockButton);
      this.groupBox1.Controls.Add(this.AddTargetBlockButton);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.TriggerBlockListLabel);
      this.groupBox1.Controls.Add(this.listBox2);
      this.groupBox1.Controls.Add(this.TargetBlockListLabel);
      this.groupBox1.Controls.Add(this.listBox1);
      this.groupBox1.Location = new System.Drawing.Point(461, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(372, 283);
      this.groupBox1.TabIndex = 26;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "効果対象ブロック、起動条件の設定";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(12, 275);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(53, 12);
      this.label5.TabIndex = 27;
      this.label5.Text = "遅延実行";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(70, 272);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(45, 19);
      this.textBox1.TabIndex = 28;
      this.textBox1.Text = "0";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(121, 275);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(42, 12);
      this.label6.TabIndex = 29;
      this.label6.Text = "フレーム";
      // 
      // ActionPropertiesGroupBox
      // 
      this.ActionPropertiesGroupBox.Location = new System.Drawing.Point(12, 54);
      this.ActionPropertiesGroupBox.Name = "ActionPropertiesGroupBox";
      this.ActionPropertiesGroupBox.Size = new System.Drawing.Size(421, 212);
      this.ActionPropertiesGroupBox.TabIndex = 30;
      this.ActionPropertiesGroupBox.TabStop = false;
      this.ActionPropertiesGroupBox.Text = "詳細";
      // 
      // ActionBaseForm
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(845, 391);
      this.ControlBox = false;
      this.Controls.Add(this.ActionPropertiesGroupBox);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.DefaultActionButton);
      this.Controls.Add(this.ExecuteDefaultCheckBox);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.ActionFunctionLabel);
      this.Name = "ActionBaseForm";
      this.Text = "アクションの詳細";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    public System.Windows.Forms.Label ActionFunctionLabel;
    protected GroupBox ActionPropertiesGroupBox;
    protected Label TargetBlockListLabel;
    protected ListBox listBox1;
    private Button OKButton;
    protected GroupBox groupBox1;
    protected CheckBox ExecuteDefaultCheckBox;
    protected Label TriggerBlockListLabel;
    protected ListBox listBox2;
    private Label label4;
    private Button DefaultActionButton;
    protected Button AddTargetBlockButton;
    protected Button AddTriggerBlockButton;
    protected Button DeleteTargetBlockButton;
    protected Button DeleteTriggerBlockButton;
    private Label label5;
    protected TextBox textBox1;
    private Label label6;
  }
}
