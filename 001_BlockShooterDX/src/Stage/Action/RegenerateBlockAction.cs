/*
 * After the delay, calls Regenerate on each target block with the stage's current balls and bar.
 * Only after that does it turn itself off, so FormatAction runs once the blocks are restored.
 */
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class RegenerateBlockAction : ActionBase
    {
        public RegenerateBlockAction(StageBase stage, IStageElement BAStage, XMLRegenerateBlockAction XMLData) : base(stage, BAStage, XMLData)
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

            var Balls = this.stage.GetBallList();
            var Bar = this.stage.GetBar();
            foreach (var item in this.TargetBlocks)
            {
                item.Regenerate(Balls, Bar);
            }

            this.TurnOff();
        }
    }
}
