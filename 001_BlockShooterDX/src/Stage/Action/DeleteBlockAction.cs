/*
 * After the delay, turns itself off and removes every target block through DeleteBlockOutside.
 * Unlike the other actions, it does not check bExist first.
 */
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class DeleteBlockAction : ActionBase
    {
        public DeleteBlockAction(StageBase stage, IStageElement BAStage, XMLDeleteBlockAction XMLData) : base(stage, BAStage, XMLData)
        {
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
            var Blocks = this.BAStage.GetActiveBlockList();
            foreach (var item in this.TargetBlocks)
            {
                item.DeleteBlockOutside();
            }
        }
    }
}
