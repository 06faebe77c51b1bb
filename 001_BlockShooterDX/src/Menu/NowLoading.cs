/*
 * Shows a loading screen. Each CalculateNext advances an angle by one degree, wrapping to 0 at
 * 360. DrawNext paints the title background, the caption and six sprites orbiting a fixed centre
 * at that angle. CalculateNext always returns true, so the screen stays until its owner replaces
 * it.
 */
using System;

using DxLibDLL;

namespace BlockShooterDX.Menu
{
    public class NowLoading : DisplayBase
    {
        private double nCurrentTime;
        private int nBGGraphHandle;
        private int nLoadingObjectHandle;

        private int nMenuTitleFontHandle;

        private ContentLoader CL;

        public NowLoading(ContentLoader CL)
        {
            nBGGraphHandle = CL.TitleBackgroudImageHandle;
            nLoadingObjectHandle = CL.LoadingImageHandle;
            nMenuTitleFontHandle = CL.MenuTitleFontHandle;

            this.CL = CL;
        }

        public override bool CalculateNext()
        {
            nCurrentTime++;
            if (nCurrentTime >= 360)
            {
                nCurrentTime = 0;
            }
            return true;
        }

        public override void DrawNext()
        {
            DX.DrawGraph(0, 0, nBGGraphHandle, DX.FALSE);
            DX.DrawStringToHandle(200, 250,
                "Now Loading...",
                DX.GetColor(255, 255, 128),
                nMenuTitleFontHandle);

            // The six sprites are 60 degrees apart on a circle of radius 250 around (385, 285).
            // Sprite a takes the a-th 30-pixel-wide cell of the loading image.
            for (var a = 0; a < 6; a++)
            {
                DX.DrawRectGraph(
                    (int)(250 * Math.Cos((nCurrentTime + 60 * a) * Math.PI / 180) + 385),
                    (int)(250 * Math.Sin((nCurrentTime + 60 * a) * Math.PI / 180) + 285),
                    30 * a, 0, 30, 30,
                    nLoadingObjectHandle, DX.TRUE, DX.FALSE);
            }
        }

        public override void Dispose()
        {
        }
    }
}
