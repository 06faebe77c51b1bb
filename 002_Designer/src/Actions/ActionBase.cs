/*
 * Base for stage actions. It holds the shared default flag, native flag, delay and ID, and builds
 * list and explanation text from what the stage reports as this action's triggers and targets.
 * Cloning, dialog editing and XML conversion are left to each subclass. The stage given at
 * construction is queried on every display call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Designer.Blocks;
using XMLSystem;

namespace Designer.Actions
{
    /// <summary>
    /// アクションの基本クラス
    /// </summary>
    public abstract class ActionBase : IDesignerElement
    {
        #region プロパティ
        /// <summary>
        /// 初期状態から実行されるアクションならTrue
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// アクションがユニークで、ブロックに組み込まれている場合に
        /// Trueを返す。ブロックに組み込まれていなければ常にFalse
        /// </summary>
        public bool IsNativeToTheBlock { get; private set; }

        /// <summary>
        /// 遅延時間。常に0以上
        /// </summary>
        public int nDelay { get; set; }

        /// <summary>
        /// 関連付けられたステージ
        /// </summary>
        public Stage stage { get; private set; }

        /// <summary>
        /// アクションの識別文字列。ディサイド型で用いる。
        /// </summary>
        public string sActionID { get; protected set; }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 必要項目のみで初期化
        /// </summary>
        /// <param name="IsNative"></param>
        public ActionBase(Stage stage, bool IsNative)
        {
            this.stage = stage;
            this.IsDefault = false;
            this.IsNativeToTheBlock = IsNative;
            this.nDelay = 0;
            // Placeholder until a subclass's GetXMLData records the ID the action is saved under.
            this.sActionID = "No ID";
        }

        /// <summary>
        /// ディープコピー
        /// </summary>
        /// <param name="Action"></param>
        public ActionBase(ActionBase Action)
        {
            stage = Action.stage;
            this.IsDefault = Action.IsDefault;
            this.IsNativeToTheBlock = Action.IsNativeToTheBlock;
            this.nDelay = Action.nDelay;
            // The ID is not copied, so a clone shows "No ID" until it is serialized again, while
            // the stage reference is the same object as the source's.
            this.sActionID = "No ID";
        }

        /// <summary>
        /// XMLデータから初期化
        /// </summary>
        /// <param name="XMLData"></param>
        public ActionBase(Stage stage, XMLSystem.XMLActionBase XMLData)
        {
            this.stage = stage;
            this.IsDefault = XMLData.IsDefault;
            this.IsNativeToTheBlock = XMLData.IsNativeToTheBlock;
            this.sActionID = XMLData.sActionID;
            this.nDelay = XMLData.nDelay;
        }
        #endregion

        #region コントロールに表示される文字列
        /// <summary>
        /// Builds prefix tags only. [固有] marks a block-native action, then [通常] marks a default
        /// action, or [起動✕] is added when nothing in the stage triggers it. [対象✕] is added when
        /// there is no target block and the action is not a BlankAction, or, for a BlankAction,
        /// when it also triggers no action. For example, a BlankAction with no target blocks but
        /// one triggered action gets no [対象✕].
        /// </summary>
        public override string ToString()
        {
            String str = "";
            if (this.IsNativeToTheBlock)
                str += "[固有]";
            //Trigger:通常
            if (this.IsDefault)
                str += "[通常]";
            else if (stage.SearchTriggerObject(this).Count() == 0)
                str += "[起動✕]";

            //対象✕の表示
            if ((this.stage.SearchActionTarget(this).Count() == 0) && (this.GetType() != typeof(BlankAction)))
                str += "[対象✕]";
            else if ((this.stage.SearchActionTarget(this).Count() == 0) && (this.stage.SearchTriggerObject(this as TriggerElement).Count() == 0))
                str += "[対象✕]";
            return str;
        }

        /// <summary>
        /// 対象のブロックの切り替わりがある場合、対象を表示
        /// </summary>
        public virtual string GetTargetString()
        {
            var l = stage.SearchActionTarget(this);
            if (l.Count() == 0)
                return "";
            StringBuilder s = new StringBuilder();
            s.Append("　対象:");
            foreach (var bl in l)//外側のfor:ブロック列
                s.Append("[" + bl.ToString() + "]");
            return s.ToString();
        }

        /// <summary>
        /// 解説文字列を生成する。ブロックごとにオーバーライドする前提。共通の記述は、ここに書く
        /// </summary>
        /// <param name="DB"></param>
        /// <returns></returns>
        public virtual string ShowExplanation(DefaultBlock DB)
        {
            var sb = new StringBuilder("●");
            if (this.IsDefault)
            {
                sb.Append("初期状態より、");
            }
            // Triggers are gathered once. The loop repeats while this list has elements, and only
            // AddTriggerList is handed the list, so only it can shrink it.
            List<TriggerElement> l = stage.SearchTriggerObject(this).ToList();

            while (l.Count > 0)
            {
                TriggerSearchClassForExplanation ts = new TriggerSearchClassForExplanation(DB);
                ts.AddTriggerList(l);
                sb.Append(ts.ToString());

            }

            return sb.ToString();

        }
        #endregion

        #region アクションデータ
        /// <summary>
        /// BlankAction implements this through its copy constructor.
        /// </summary>
        public abstract ActionBase Clone();

        #endregion

        #region フォーム

        /// <summary>
        /// アクションに応じて、ダイアログを表示する
        /// </summary>
        public abstract void ShowDialog();
        #endregion

        #region XMLSerialize

        /// <summary>
        /// The argument is the ID written to the XML; BlankAction also stores it back into
        /// sActionID.
        /// </summary>
        public abstract XMLActionBase GetXMLData(string sActionID);
        #endregion
    }

}
