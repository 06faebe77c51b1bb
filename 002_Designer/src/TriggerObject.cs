using System;
using Designer.Actions;
using Designer.Blocks;

namespace Designer
{
    /// <summary>
    /// Pairs a trigger element with the action it starts. Its XML holds only IDs, so the block or
    /// action on both sides must have been given IDs (by SaveXML) before this is written.
    /// </summary>
    public class TriggerObject
    {
        public TriggerElement Trigger { get; private set; }
        public ActionBase Action { get; private set; }

        public TriggerObject(TriggerElement Trigger, ActionBase Action)
        {
            this.Trigger = Trigger;
            this.Action = Action;
        }

        public XMLSystem.XMLTrigger GetXMLData()
        {
            BlockTriggerElement BTE = Trigger as BlockTriggerElement;
            if (BTE != null)
            {
                XMLSystem.XMLBlockTrigger Data = new XMLSystem.XMLBlockTrigger();
                Data.sTargetActionID = Action.sActionID;
                Data.sTriggerBlockID = BTE.Block.sBlockID;
                Data.TriggerType = BTE.State;
                return Data;
            }
            //空のアクションからの起動
            XMLSystem.XMLActionTrigger AData = new XMLSystem.XMLActionTrigger();
            AData.sTargetActionID = Action.sActionID;
            AData.sTriggerActionID = (Trigger as ActionBase).sActionID;
            return AData;
        }
    }
}
