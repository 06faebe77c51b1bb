/*
 * Moves all target blocks by a fixed step on each Execute call for nDuration calls. It then either
 * stops or, in zigzag mode, reverses and moves back, repeating until turned off. It does not turn
 * itself off before moving, so it stays registered with BAStage while it runs.
 */
using BlockShooterDX.Stage.GameObject;
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class LinearMovementAction : ActionBase
    {
        public int nDuration { get; set; }
        public float fDirectionX { get; set; }
        public float fDirectionY { get; set; }
        public bool bZigzag { get; set; }
        private int nCurrent;

        public LinearMovementAction(StageBase stage, IStageElement BAStage, XMLLinearMovementAction XLMA) : base(stage, BAStage, XLMA)
        {
            this.fDirectionX = XLMA.nDirectionX;
            this.fDirectionY = XLMA.nDirectionY;
            this.nDuration = XLMA.nDuration;
            this.nCurrent = XLMA.nDuration;
            this.bZigzag = XLMA.bZigzag;
        }

        public override void FormatAction()
        {
            this.nCurrent = this.nDuration;
            base.FormatAction();
        }

        public override void Execute()
        {
            // The delay counts down only while at least one target block is active. If none is
            // active, the check falls through and the blocks move on this call.
            if (this.nCurrentDelay != 0)
            {
                foreach (var item in this.TargetBlocks)
                {
                    if (item.IsActive)
                    {
                        this.nCurrentDelay--;
                        return;
                    }
                }
            }

            bool bFlag = false;
            //アクティブなブロックを動かす。
            foreach (var item in this.TargetBlocks)
            {
                item.EditLocation(this.fDirectionX, this.fDirectionY);
                bFlag = true;
            }

            if (!bFlag)
            {
                return;
            }

            // Example: nDuration 30 with direction (2, 0) moves each block 60 to the right over 30
            // calls, and zigzag then sends it 60 back. Without zigzag, TurnOff resets both
            // nCurrent and the delay through FormatAction.
            this.nCurrent--;
            if (this.nCurrent == 0)
            {
                if (this.bZigzag)
                {
                    this.fDirectionX *= -1;
                    this.fDirectionY *= -1;
                    this.nCurrent = this.nDuration;
                }
                else
                {
                    this.TurnOff();
                }
            }
        }
    }
}
