/*
 * After the delay, removes every block in BAStage's active list that lies near any target block.
 * It plays an explosion sound for each existing block in that list.
 */
using System;
using System.Collections.Generic;
using BlockShooterDX.Stage.GameObject;
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class BombAction : ActionBase
    {
        public int nRange;
        
        public BombAction(StageBase stage, IStageElement BAStage, XMLBombAction XMLData) : base(stage, BAStage, XMLData)
        {
            this.nRange = XMLData.nRange;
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
            List<BlockBase> Blocks = this.BAStage.GetActiveBlockList();
            foreach (BlockBase SelfItem in Blocks)
            {
                if(SelfItem.bExist)
                {
                    this.stage.CL.PlayEffectSound(EffectSoundNames.Explosion);
                }
                foreach(BlockBase item in this.TargetBlocks)
                { 
                    float x_distance = Math.Abs(SelfItem.fLocationX - item.fLocationX);
                    // Centres count as near within 60 + nRange across and 20 + nRange vertically.
                    // With nRange 10, a block 70 across and 30 down is caught, but one 71 across
                    // is not. A target that is also in the active list is at distance 0, so it is
                    // removed as well.
                    if (x_distance <= 60 + this.nRange)
                    {
                        float y_distance = Math.Abs(SelfItem.fLocationY - item.fLocationY);
                        if (y_distance <= 20 + this.nRange)
                        {
                            //爆発に巻き込む。
                            SelfItem.DeleteBlockOutside();
                        }
                    }
                }         
            }
        }
    }
}
