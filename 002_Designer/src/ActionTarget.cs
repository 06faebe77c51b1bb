/*
 * Pairs an action with the block it applies to, and turns that pair into an XML record that holds
 * only the two IDs.
 */
using System;
using Designer.Actions;
using Designer.Blocks;

namespace Designer
{
    public class ActionTarget
    {
        public ActionBase Action { get; private set; }
        public DefaultBlock Block { get; private set; }

        public ActionTarget(ActionBase Action, DefaultBlock Block)
        {
            this.Action = Action;
            this.Block = Block;
        }

        /// <summary>
        /// This reads whatever sActionID the action currently holds, which each action's GetXMLData
        /// overwrites with the ID it is saved under.
        /// </summary>
        public XMLSystem.XMLActionTarget GetXMLData()
        {
            XMLSystem.XMLActionTarget Data = new XMLSystem.XMLActionTarget();
            Data.sActionID = Action.sActionID;
            Data.sBlockID = Block.sBlockID;
            return Data;
        }
    }
}
