/*
 * Settings window for a block that spawns an item: it adds to the default block form a group
 * showing the block's own item-creation action and three check boxes that tie it to the block's B,
 * H and N triggers. ReviseData finds that action among TriggerActions and mirrors its trigger
 * membership into the boxes. Each box handler adds or removes the action on its trigger through
 * Stage, then calls ReviseData again. The setting button creates the action on first use and opens
 * its settings window.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Designer.Blocks {
	//アイテムとして利用するブロックの設定ウィンドウ
	public class ItemBlockForm : DefaultBlockForm
	{

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox NCheckBox;
		private System.Windows.Forms.Label ItemActionTextBox;
		private System.Windows.Forms.CheckBox HCheckBox;
		private System.Windows.Forms.Button CreateItemActionSettingButton;
		private System.Windows.Forms.CheckBox BCheckBox;

		/// <summary>
		/// Null until ReviseData finds a CreateItemAction marked native to this block; the button
		/// and the check-box handlers act on this field.
		/// </summary>
		private Designer.Actions.CreateItemAction UniqueItemAction = null;

		//コンストラクタ
		//引数：
		//　stage; このウィンドウが属するステージ
		//　Block; 設定を行うブロック
		public ItemBlockForm(Stage stage, DefaultBlock Block)
			: base(stage, Block)
		{
			InitializeComponent();
			// Must follow InitializeComponent, because ReviseData writes to the label and check
			// boxes created there.
			ReviseData();
		}

		//データの更新
		public override void ReviseData()
		{
			base.ReviseData();

			//BlockのBTriggerElement,HTriggerElement,NTriggerElementの少なくとも一つに含まれているアクションのうち
			//Block専用（IsNativeToTheBlockがTrue）のCreateItemActionをUniqueItemActionとする
			UniqueItemAction = null;
			// Cleared first and searched again on every call, so removing the action from the
			// stage drops it from this form on the next refresh.
			foreach (Actions.ActionBase act in this.TriggerActions)
			{
				// Exact type comparison, so subclasses of CreateItemAction are skipped; the first
				// native match wins.
				if (act.GetType() == typeof(Actions.CreateItemAction) && ((act as Actions.CreateItemAction).IsNativeToTheBlock))
				{
					UniqueItemAction = act as Actions.CreateItemAction;
					break;
				}
			}

			//UniqueItemActionがヌルの時
			//CheckBoxを無効化する
			if(UniqueItemAction == null){
				// With no native action the boxes are unchecked and disabled, so the user cannot
				// toggle triggers for an action that does not exist.
				ItemActionTextBox.Text = "未設定";
				BCheckBox.Checked = false;
				HCheckBox.Checked = false;
				NCheckBox.Checked = false;
				BCheckBox.Enabled = false;
				HCheckBox.Enabled = false;
				NCheckBox.Enabled = false;
				return;
			}else{
				// Re-enabled here because an earlier call may have disabled them.
				BCheckBox.Enabled = true;
				HCheckBox.Enabled = true;
				NCheckBox.Enabled = true;
			}

			//TextBoxの更新
			ItemActionTextBox.Text = UniqueItemAction.ToString();

			//CheckBoxの更新
			//BTriggerElementにUniqueItemActionが含まれているかどうかに応じて設定
			if (this.Stage.SearchTriggerObject(this.Block.BTriggerElement).Contains(UniqueItemAction))
				BCheckBox.Checked = true;
			else
				BCheckBox.Checked = false;
			//HTriggerElementにUniqueItemActionが含まれているかどうかに応じて設定
			if (this.Stage.SearchTriggerObject(this.Block.HTriggerElement).Contains(UniqueItemAction))
				HCheckBox.Checked = true;
			else
				HCheckBox.Checked = false;
			//NTriggerElementにUniqueItemActionが含まれているかどうかに応じて設定
			if (this.Stage.SearchTriggerObject(this.Block.NTriggerElement).Contains(UniqueItemAction))
				NCheckBox.Checked = true;
			else
				NCheckBox.Checked = false;
		}

		//OKボタンを押すと呼び出される関数
		//ブロック種別の違いはないので親クラスと同じ
		public override void OKButton_Click(object sender, EventArgs e)
		{
			// Only delegates; this block kind needs no extra saving.
			base.OKButton_Click(sender, e);
		}


		//アイテム生成アクションの設定
		//押せばItemActionの設定
		private void CreateItemActionSettingButton_Click(object sender, EventArgs e)
		{
			//生成アクションが含まれていれば
			//含まれているアクションの設定画面を開く
			if (UniqueItemAction != null)
			{
				// An existing action is only reopened; no second action is created.
				ShowWindow(UniqueItemAction);
				return;
			}

			//生成アクションが存在しなければ生成アクションを作成し、追加して設定画面を開く
			Actions.CreateItemAction NewAction = new Actions.CreateItemAction(this.Stage, true);
			// Targets this block, hooks the new action to B and N but not H, and registers it on
			// the stage before its window opens.
			this.Stage.AddActionTarget(NewAction, this.Block);
			this.Stage.AddTriggerObject(NewAction, this.Block.BTriggerElement);
			this.Stage.AddTriggerObject(NewAction, this.Block.NTriggerElement);
			this.Stage.AddAction(NewAction);
			ShowWindow(NewAction);
		}


		//各種トリガーのチェックボックスの更新を反映させる関数
		//ブロック破壊時
		private void BCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			//選択されていれば
			if (BCheckBox.Checked)
			{
				//まだBTriggerElementに存在しなければ追加する
				if (!this.Stage.SearchTriggerObject(this.Block.BTriggerElement).Contains(UniqueItemAction))
					this.Stage.AddTriggerObject(UniqueItemAction, this.Block.BTriggerElement);
			}
			else
			{
				//BTriggerElementに存在すれば削除する
				this.Stage.RemoveTriggerObject(UniqueItemAction, this.Block.BTriggerElement);
			}
			// Reloads the boxes from the stage; re-setting a box to the value it already has
			// raises no further CheckedChanged, so this does not loop.
			ReviseData();
		}

		//ブロックヒット時
		private void HCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			//選択されていれば
			if (HCheckBox.Checked)
			{
				//まだHTriggerElementに存在しなければ追加する
				if (!this.Stage.SearchTriggerObject(this.Block.HTriggerElement).Contains(UniqueItemAction))
					this.Stage.AddTriggerObject(UniqueItemAction, this.Block.HTriggerElement);
			}
			else
			{
				//HTriggerElementに存在すれば削除する
				this.Stage.RemoveTriggerObject(UniqueItemAction, this.Block.HTriggerElement);
			}
			// Same refresh as the B box, for the H trigger.
			ReviseData();
		}

		//不破壊時
		private void NCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			//選択されていれば
			if (NCheckBox.Checked)
			{
				//まだNTriggerElementに存在しなければ追加する
				if (!this.Stage.SearchTriggerObject(this.Block.NTriggerElement).Contains(UniqueItemAction))
					this.Stage.AddTriggerObject(UniqueItemAction, this.Block.NTriggerElement);
			}
			else
			{
				//NTriggerElementに存在すれば削除する
				this.Stage.RemoveTriggerObject(UniqueItemAction, this.Block.NTriggerElement);
			}
			// Same refresh as the B box, for the N trigger.
			ReviseData();
		}


		//フォーム部品の初期変
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.NCheckBox = new System.Windows.Forms.CheckBox();
			this.ItemActionTextBox = new System.Windows.Forms.Label();
			this.HCheckBox = new System.Windows.Forms.CheckBox();
			this.CreateItemActionSettingButton = new System.Windows.Forms.Button();
			this.BCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.NCheckBox);
			this.groupBox1.Controls.Add(this.ItemActionTextBox);
			this.groupBox1.Controls.Add(this.HCheckBox);
			this.groupBox1.Controls.Add(this.CreateItemActionSettingButton);
			this.groupBox1.Controls.Add(this.BCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(14, 115);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(311, 149);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "アイテム生成に関するアクション";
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
			// ItemActionTextBox
			// 
			this.ItemActionTextBox.AutoSize = true;
			this.ItemActionTextBox.Location = new System.Drawing.Point(17, 30);
			this.ItemActionTextBox.Name = "ItemActionTextBox";
			this.ItemActionTextBox.Size = new System.Drawing.Size(41, 12);
			this.ItemActionTextBox.TabIndex = 17;
			this.ItemActionTextBox.Text = "未設定";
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
			// CreateItemActionSettingButton
			// 
			this.CreateItemActionSettingButton.Location = new System.Drawing.Point(19, 45);
			this.CreateItemActionSettingButton.Name = "CreateItemActionSettingButton";
			this.CreateItemActionSettingButton.Size = new System.Drawing.Size(75, 23);
			this.CreateItemActionSettingButton.TabIndex = 7;
			this.CreateItemActionSettingButton.Text = "設定";
			this.CreateItemActionSettingButton.UseVisualStyleBackColor = true;
			this.CreateItemActionSettingButton.Click += new System.EventHandler(this.CreateItemActionSettingButton_Click);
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
			// ItemBlockForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(698, 451);
			this.Controls.Add(this.groupBox1);
			this.Name = "ItemBlockForm";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


	}
}
