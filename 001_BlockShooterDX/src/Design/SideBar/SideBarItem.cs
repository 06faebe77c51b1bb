using System;

using BlockShooterDX.Stage.GameObject;
using DxLibDLL;

using XMLSystem;

namespace BlockShooterDX.Design.SideBar
{
    /// <summary>
    /// One timed power-up icon in the side bar grid. It eases between slots and counts its
    /// remaining frames down. Its states go Waiting, then Showing, then Falling.
    /// </summary>
    public class SideBarItem
    {
        int nTimeElapased;
        public FloatPoint CurrentPosition;
        FloatPoint IdealPosition;
        int nMoveTimeLeft;
        int nCurrentPositionNumber;
        int DesignTextureHandle;
        Rectangle DesignLocation;
        public ItemType Type { get; private set; }
        public SideBarItemState State { get; private set; }
        /// <summary>
        /// Remaining effect time in frames. It keeps counting down during the Waiting phase as
        /// well.
        /// </summary>
        int nEffectiveTimeLeft { get; set; }
        public SideBarItem(Item item, int nPositionNumber, int DesignTextureHandle)
        {
            State = SideBarItemState.Waiting;
            nEffectiveTimeLeft = item.nDuration;
            Type = item.Type;
            this.DesignTextureHandle = DesignTextureHandle;
            // The icon atlas holds five 40x40 icons per row. For example, type 7 is cut from (80,
            // 40).
            this.DesignLocation = new Rectangle(40 * ((int)Type % 5), 40 * ((int)Type / 5), 40, 40);
            // Slots fill a four-row grid column by column, with the point stored as the icon's
            // centre. For example, slot 5 is column 1, row 1, which gives (680, 300).
            this.CurrentPosition = new FloatPoint(620 + 40 * (nPositionNumber / 4) + 20, 240 + 40 * (nPositionNumber % 4) + 20);
            this.IdealPosition = new FloatPoint(this.CurrentPosition.X, this.CurrentPosition.Y);
            nCurrentPositionNumber = nPositionNumber;
        }
        /// <summary>
        /// A matching pickup extends this icon's time instead of creating a new one. A Falling icon
        /// never absorbs a pickup.
        /// </summary>
        public bool IsExist(Item item)
        {
            if (State == SideBarItemState.Falling)
                return false;
            if (this.Type == item.Type)
            {
                nEffectiveTimeLeft += item.nDuration;
                return true;
            }
            else
                return false;
        }
        public void ChangeIdealLocation(int nPositionNumber)
        {
            // Returns early for the same slot or for -1. Otherwise it restarts a 15-frame glide
            // toward the new slot.
            if (nCurrentPositionNumber == nPositionNumber || nPositionNumber == -1)
                return;
            IdealPosition = new FloatPoint(620 + 40 * (nPositionNumber / 4) + 20, 240 + 40 * (nPositionNumber % 4) + 20);
            nCurrentPositionNumber = nPositionNumber;
            nMoveTimeLeft = 15;
        }
        public bool CalculateNext(int nPositionNumber)
        {
            /*位置を変える*/
            ChangeIdealLocation(nPositionNumber);
            if (State != SideBarItemState.Falling)
            {

                if (nMoveTimeLeft > 0)
                {
                    // Each frame covers 1/nMoveTimeLeft of the remaining distance, so the icon
                    // lands exactly on the final frame. A 40-pixel move begins with a step of
                    // about 2.67.
                    CurrentPosition.X += (IdealPosition.X - CurrentPosition.X) / nMoveTimeLeft;
                    CurrentPosition.Y += (IdealPosition.Y - CurrentPosition.Y) / nMoveTimeLeft;
                    nMoveTimeLeft--;
                }
            }
            switch (State)
            {
                // The icon stays hidden for 30 frames before it appears, while its timer still
                // runs.
                case SideBarItemState.Waiting:
                    nTimeElapased++;
                    nEffectiveTimeLeft -= 1;
                    if (nTimeElapased == 30)
                        State = SideBarItemState.Showing;
                    return true;
                case SideBarItemState.Showing:
                    nEffectiveTimeLeft -= 1;
                    // Only an exact zero starts the fall.
                    if (nEffectiveTimeLeft == 0)
                    {
                        State = SideBarItemState.Falling;
                    }
                    return true;
                case SideBarItemState.Falling:
                    CurrentPosition.Y += 3.0f;
                    // Drops 3 pixels per frame. The false return tells the owner to remove the
                    // icon once it is below y 620.
                    if (CurrentPosition.Y > 620)
                        return false;
                    return true;
            }
            return false;
        }
        public void DrawNext()
        {
            if (State != SideBarItemState.Waiting) 
                DX.DrawRectGraph((int)CurrentPosition.X - 20, (int)CurrentPosition.Y - 20, DesignLocation.X, DesignLocation.Y, DesignLocation.Width, DesignLocation.Height, DesignTextureHandle, DX.TRUE, DX.FALSE);
            if (State != SideBarItemState.Falling)
            {
                // The timer is shown as frames divided by 60. For example, 750 frames gives 12:
                // the "1" is drawn at X-20 and the "2" at X. Values above 99 are shown as 99.
                int nNumber = nEffectiveTimeLeft / 60;
                if (nNumber <= 9)
                {
                    DX.DrawRectGraph((int)CurrentPosition.X, (int)CurrentPosition.Y - 20, nNumber * 20, 440, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);
                }
                else if (nNumber <= 99)
                {
                    DX.DrawRectGraph((int)CurrentPosition.X - 20, (int)CurrentPosition.Y - 20, (nNumber / 10) * 20, 440, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraph((int)CurrentPosition.X, (int)CurrentPosition.Y - 20, (nNumber % 10) * 20, 440, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);
                }
                else
                {
                    DX.DrawRectGraph((int)CurrentPosition.X - 20, (int)CurrentPosition.Y - 20, 9 *20, 440, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraph((int)CurrentPosition.X, (int)CurrentPosition.Y - 20, 9 * 20, 440, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);

                }
            }
            





        }
    }
}
