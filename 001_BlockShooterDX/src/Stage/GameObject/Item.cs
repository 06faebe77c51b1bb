/*
 * A dropped item with three movement modes chosen by the caller. The override only reports whether
 * the item exists, CalculateNext(Bar) lets it fall and checks pickup by the bar, and
 * CalculateNext(Point) glides it to a destination. The sprite comes from a grid of five 40-pixel
 * cells per row, indexed by the item type.
 */
using System;
using DxLibDLL;
using XMLSystem;

namespace BlockShooterDX.Stage.GameObject
{
    public class Item : GameObject
    {
        public ItemType Type { get; private set; }
        public int nDuration { get; private set; }

        /// <summary>
        /// Steps left in the glide to a destination.
        /// </summary>
        private int nMoveTimeLeft = 30;

        /// <summary>
        /// Cell position from the type: for example, type 7 uses (40 * 2, 40 * 1) = (80, 40).
        /// </summary>
        public Item(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY, 
            ItemType Type,int nDuration)
            : base(Stage, CL, DesignHandle, nLocationX, nLocationY, 40, 40, 40 * ((int)Type % 5), 40 * ((int)Type / 5))
        {
            this.Type = Type;
            this.nDuration = nDuration;
        }

        /// <summary>
        /// An item moves only through its two other CalculateNext overloads; this reports whether
        /// it still exists.
        /// </summary>
        public override bool CalculateNext(Design.SideBar.EffectiveItemData ItemData, float fCurrentSpeed)
        {
            return bExist;
        }

        /// <summary>
        /// Falls 1 pixel per call while the item exists. A pickup is tested against a 100 by 20 box
        /// around the bar centre; it plays the sound, scores 400 for ScoreUp or 100 otherwise, and
        /// returns false without clearing bExist. Falling past y 620 removes the item.
        /// </summary>
        public bool CalculateNext(Bar bar)
        {
            if (bExist)
            {
                fLocationY += 1;
            }

            if (fLocationX + 20 >= bar.fLocationX - 50
                && fLocationX - 20 <= bar.fLocationX + 50
                && fLocationY + 20 >= bar.fLocationY - 10
                && fLocationY - 20 <= bar.fLocationY + 10)
            {
                Stage.CL.PlayEffectSound(EffectSoundNames.ItemGet);
                if (Type != ItemType.ScoreUp)
                {
                    Stage.AddScore(100, new FloatPoint(fLocationX, fLocationY));
                }
                else
                {
                    Stage.AddScore(400, new FloatPoint(fLocationX, fLocationY));
                }
                return false;
            }
            else if (fLocationY > 620)
            {
                bExist = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Covers 1/nMoveTimeLeft of the remaining distance on each call, so the item lands on the
        /// destination exactly on the 30th call; from 60 pixels away it moves 2 per call. It then
        /// stops drawing and returns false.
        /// </summary>
        public bool CalculateNext(Point pDestination)
        {
            fLocationX += (pDestination.X - fLocationX) / nMoveTimeLeft;
            fLocationY += (pDestination.Y - fLocationY) / nMoveTimeLeft;
            nMoveTimeLeft--;
            if (nMoveTimeLeft == 0)
            {
                this.bNeedDraw = false;
                return false;
            }
            return true;
        }
    }
}
