/*
 * An action with no effect of its own that also acts as a trigger (it implements TriggerElement),
 * so the stage can link it to the actions it starts. Its list text is built from those links, and
 * its XML form and copy constructor carry its Type and delay alongside the base fields.
 */
using System;
using System.Linq;
using System.Text;
using Designer.Actions;
using XMLSystem;

namespace Designer.Actions
{
    /// <summary>
    /// 空のアクション
    /// </summary>
    public class BlankAction : ActionBase, TriggerElement
    {
        #region プロパティ
        /// <summary>
        /// Trigger kind read from and written to XML; new actions start as On.
        /// </summary>
        public ActionTriggerType Type;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 必要項目のみで初期化
        /// </summary>
        /// <param name="bUnique">ユニーク型ブロックならTrue</param>
        public BlankAction(Stage stage, bool bUnique)
            : base(stage, bUnique)
        {
            Type = ActionTriggerType.On;
            // A default delay of 30 matches the minimum that BlankActionForm accepts.
            this.nDelay = 30;
        }

        /// <summary>
        /// XMLデータから初期化
        /// </summary>
        /// <param name="XMLData"></param>
        public BlankAction(Stage stage, XMLBlankAction XMLData)
            : base(stage, XMLData)
        {
            Type = XMLData.Type;
        }

        public BlankAction(BlankAction Action)
            :base(Action)
        {
            Type = Action.Type;
        }
        #endregion

        #region フォーム
        public override void ShowDialog()
        {
            BlankActionForm f = new BlankActionForm(this.stage, this);
            f.ShowDialog();
            f.Dispose();
        }

        #endregion

        #region UI
        public override string ToString()
        {
            StringBuilder strbil = new StringBuilder();
            strbil.Append("[空]" + base.ToString());
            bool bIsThis = false;
            var list = stage.SearchTriggerObject(this as TriggerElement);

            if (list.Count() >= 1)
            {
                strbil.Append("　対象：");
                foreach (ActionBase ab in list)
                {
                    if (ab.Equals(this))
                        bIsThis = true;
                    else
                        strbil.Append("[" + ab.ToString() + "]");
                }
                if (bIsThis)
                    strbil.Append("[自分]");
            }
            return strbil.ToString();

        }
        #endregion

        public override XMLSystem.XMLActionBase GetXMLData(string sActionID)
        {
            var X = new XMLSystem.XMLBlankAction();

            X.IsDefault = this.IsDefault;
            X.IsNativeToTheBlock = this.IsNativeToTheBlock;
            X.sActionID = sActionID;
            X.nDelay = this.nDelay;
            X.Type = this.Type;
            // Side effect: the in-memory ID now matches the one written out.
            this.sActionID = sActionID;

            return X;
        }

        public override ActionBase Clone()
        {
            return new BlankAction(this);
        }
    }
}
