/*
 * After the delay, drops an item of itemType at the centre of each target block that still exists,
 * with one sound per item. The blocks themselves are left in place.
 */
using XMLSystem;
using BlockShooterDX.Stage.GameObject;

namespace BlockShooterDX.Stage.Action
{
    public class CreateItemAction :ActionBase
    {
        public ItemType itemType { get; set; }
        public int nDuration { get; set; }

        public CreateItemAction(StageBase stage, IStageElement BAStage, XMLCreateItemAction XMLData) : base(stage, BAStage, XMLData)
        {
            this.itemType = XMLData.Type;
            // The XML's nParameter becomes the item's duration.
            this.nDuration = XMLData.nParameter;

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
            foreach (var item in this.TargetBlocks)
            {
                if(item.bExist)
                {
                    this.stage.CL.PlayEffectSound(EffectSoundNames.ItemCreated);
                    // Block coordinates are truncated to int for the Item constructor.
                    this.stage.CreateItem(new Item(this.stage, this.stage.CL, this.stage.DesignSet.GameDesignHandle, (int)item.fLocationX, (int)item.fLocationY, this.itemType, this.nDuration));
                }
            }
        }
    }
}
