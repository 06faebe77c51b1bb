/*
 * Relays a trigger. After its delay it turns itself off, then turns every registered target action
 * on, or off when Type is not ActionTriggerType.On.
 */
using System.Collections.Generic;
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class BlankAction : ActionBase
    {
        private List<ActionBase> TargetActions;
        private ActionTriggerType Type;
       
        public BlankAction(StageBase stage, IStageElement BAStage, XMLBlankAction XMLData) : base(stage, BAStage, XMLData)
        {
            this.TargetActions = new List<ActionBase>();
            this.Type = XMLData.Type;
        }

        public void AddTargetAction(ActionBase Action)
        {
            this.TargetActions.Add(Action);
        }

        public override void Execute()
        {
            //遅延分だけスキップする。
            if (this.nCurrentDelay != 0)
            {
                this.nCurrentDelay--;
                return;
            }

            this.TurnOff();
            if (this.Type == ActionTriggerType.On)
            {
                foreach (var item in this.TargetActions)
                {
                    // Targets get no block and no ball, with this action as the trigger. A
                    // BallWarpAction target therefore does nothing, and a CreateBallAction target
                    // uses its evenly spaced pattern.
                    item.TurnOn(null, null, this);
                }
            }
            else
            {
                foreach (var item in this.TargetActions)
                {
                    item.TurnOff();
                }
            }
        }
    }
}
