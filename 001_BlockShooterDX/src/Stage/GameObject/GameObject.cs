/*
 * Shared base for stage objects such as the ball and the bar. It keeps a centre position, a size,
 * the rectangle on a design sprite sheet to draw from, and existence and drawing flags that both
 * start true. Subclasses supply CalculateNext. DrawNext draws the sprite rectangle centred on the
 * position while bNeedDraw is set.
 */
using System;
using BlockShooterDX.Design.SideBar;
using DxLibDLL;

namespace BlockShooterDX.Stage.GameObject
{
    public abstract class GameObject : IDisposable
    {
        public float fLocationX { get; protected set; }
        public float fLocationY { get; protected set; }
        public int nSizeX { get; private set; }
        public int nSizeY { get; private set; }
        protected Rectangle DesignLocation { get; set; }
        public bool bExist { get; protected set; }
        public bool bNeedDraw { get; protected set; }
        protected ContentLoader CL { get; private set; }
        protected StageBase Stage { get; private set; }
        protected int DesignHandle { get; set; }
        public GameObject(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY, int nSizeX, int nSizeY, int nDesignLocationX, int nDesignLocationY)
        {
            this.Stage = Stage;
            this.CL = CL;
            this.DesignHandle = DesignHandle;
            this.fLocationX = nLocationX;
            this.fLocationY = nLocationY;
            this.nSizeX = nSizeX;
            this.nSizeY = nSizeY;
            // The sprite rectangle has the object's own size: Ball uses the 20 by 20 cell at (220,
            // 0) and Bar the 100 by 20 cell at (200, 20).
            this.DesignLocation = new Rectangle(nDesignLocationX, nDesignLocationY, nSizeX, nSizeY);
            this.bExist = true;
            this.bNeedDraw = true;
            this.Stage = Stage;
        }
        public abstract bool CalculateNext(EffectiveItemData ItemData, float fCurrentSpeed);
        public virtual void DrawNext(EffectiveItemData ItemData)
        {
            if(this.bNeedDraw)
            {
                // nSizeX / 2 is integer division, so an odd size would draw the image half a pixel
                // off the centre.
                DX.DrawRectGraphF(this.fLocationX - this.nSizeX / 2, this.fLocationY - this.nSizeY / 2, this.DesignLocation.X, this.DesignLocation.Y, this.DesignLocation.Width, this.DesignLocation.Height, this.DesignHandle, 1, 0);
            }
        }

        /// <summary>
        /// The offset is added without clamping or bouncing. Bar.Judge relies on this to push a
        /// ball out of the bar.
        /// </summary>
        public void EditLocation(float fDirectionX, float fDirectionY)
        {
            this.fLocationX = this.fLocationX + fDirectionX;
            this.fLocationY = this.fLocationY + fDirectionY;
        }

        public void Dispose()
        {
        }
    }
}
