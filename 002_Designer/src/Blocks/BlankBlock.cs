/*
 * A movable stage cell that records the location it had before the most recent ChangeLocation
 * call.
 */
using System.Drawing;

namespace Designer.Blocks
{
    /// <summary>
    /// ゲーム上の１マスを表すクラスです。
    /// </summary>
    class BlankBlock : BlockBase
    {
        public int nPrevLocationX
        {
            get;
            private set;
        }

        public int nPrevLocationY
        {
            get;
            private set;
        }

        public BlankBlock(Stage Stage, int nLocationX, int nLocationY, Bitmap BlockImages, int nBlockImageLocation)
            : base( Stage, nLocationX, nLocationY, BlockImages, nBlockImageLocation)
        {
            
        }

        /// <summary>
        /// The current location is saved into the previous-location pair before it is overwritten;
        /// until the first call, both previous values stay 0.
        /// </summary>
        public void ChangeLocation(int X, int Y)
        {
            nPrevLocationX = nLocationX;
            nPrevLocationY = nLocationY;
            this.nLocationX = X;
            this.nLocationY = Y;
        }



    }

}
