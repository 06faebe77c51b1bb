/*
 * Three editor action kinds build on ActionBase in the same way. Each can be created new for a
 * stage, rebuilt from its XML record, or copied, and Clone goes through the copy constructor.
 * ShowDialog opens the matching modal form for editing. ToString builds a list label with a kind
 * tag, and GetXMLData turns the action back into its XML record. CreateBallAction adds a ball
 * count that is carried through every one of these paths.
 */
using System;
using System.Windows.Forms;
using XMLSystem;

namespace Designer.Actions
{
    /// <summary>
    /// 消去
    /// </summary>
    public class DeleteBlockAction : ActionBase
    {
        /// <summary>
        /// There are three ways in: a new action for the stage, one loaded from its XML record, and
        /// a copy of another action of the same kind.
        /// </summary>
        public DeleteBlockAction(Stage stage, bool bUnique) : base(stage, bUnique) { }
        public DeleteBlockAction(Stage stage, XMLDeleteBlockAction XMLData) : base(stage, XMLData) { }
        public DeleteBlockAction(DeleteBlockAction Action) : base(Action) { }

        public override void ShowDialog()
        {
            // The form gets both the stage and this action. Dispose runs only after the modal
            // ShowDialog returns.
            DeleteBlockActionForm dlg = new DeleteBlockActionForm(stage, this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        public override string ToString()
        {
            return "[消]" + base.ToString() + GetTargetString();
        }

        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLDeleteBlockAction XMLData = new XMLDeleteBlockAction();
            XMLData.IsDefault = IsDefault;
            XMLData.IsNativeToTheBlock = IsNativeToTheBlock;
            XMLData.sActionID = sActionID;
            XMLData.nDelay = nDelay;
            // Besides filling the record, this overwrites the action's own sActionID with the
            // given ID.
            this.sActionID = sActionID;
            return XMLData;
        }

        public override ActionBase Clone()
        {
            // The copy goes through the copy constructor, so it carries whatever state ActionBase
            // copies.
            return new DeleteBlockAction(this);
        }
    }

    /// <summary>
    /// 再生成
    /// </summary>
    public class RegenerateBlockAction : ActionBase
    {
        /// <summary>
        /// These are the same three constructors as the delete action: new, loaded from XML, or
        /// copied.
        /// </summary>
        public RegenerateBlockAction(Stage stage, bool bUnique) : base(stage, bUnique) { }
        public RegenerateBlockAction(Stage stage, XMLRegenerateBlockAction XMLData) : base(stage, XMLData) { }
        public RegenerateBlockAction(RegenerateBlockAction Action) : base(Action) { }

        public override void ShowDialog()
        {
            RegenerateBlockActionForm dlg = new RegenerateBlockActionForm(stage, this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        public override string ToString()
        {
            return "[再]" + base.ToString() + GetTargetString();
        }

        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLRegenerateBlockAction XMLData = new XMLRegenerateBlockAction();
            XMLData.IsDefault = IsDefault;
            XMLData.IsNativeToTheBlock = IsNativeToTheBlock;
            XMLData.sActionID = sActionID;
            XMLData.nDelay = nDelay;
            // As with the delete action, saving also records the given ID on this instance.
            this.sActionID = sActionID;
            return XMLData;
        }

        public override ActionBase Clone()
        {
            return new RegenerateBlockAction(this);
        }
    }

    /// <summary>
    /// ボール生成
    /// </summary>
    public class CreateBallAction : ActionBase
    {
        public int nNumberOfBalls { get; set; }

        public CreateBallAction(Stage stage, bool bUnique) : base(stage, bUnique) { }
        /// <summary>
        /// Among these constructors, only the XML and copy constructors set the ball count.
        /// </summary>
        public CreateBallAction(Stage stage, XMLCreateBallAction XMLData) : base(stage, XMLData) { nNumberOfBalls = XMLData.nNumberOfBalls; }
        public CreateBallAction(CreateBallAction Action) : base(Action) { nNumberOfBalls = Action.nNumberOfBalls; }

        public override void ShowDialog()
        {
            CreateBallActionForm dlg = new CreateBallActionForm(stage, this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        public override string ToString()
        {
            // The label is the tag, then the base label, then the ball count, then the target
            // text, in that order.
            return "[ボ]" + base.ToString() + "ボール個数=" + nNumberOfBalls.ToString() + GetTargetString();
        }

        public override XMLActionBase GetXMLData(string sActionID)
        {
            XMLCreateBallAction XMLData = new XMLCreateBallAction();

            XMLData.IsDefault = IsDefault;
            XMLData.IsNativeToTheBlock = IsNativeToTheBlock;
            XMLData.sActionID = sActionID;
            XMLData.nDelay = nDelay;
            this.sActionID = sActionID;
            // The ball count is the one field this record has beyond the fields shared by all
            // three kinds.
            XMLData.nNumberOfBalls = nNumberOfBalls;
            return XMLData;
        }

        public override ActionBase Clone()
        {
            return new CreateBallAction(this);
        }
    }
}
