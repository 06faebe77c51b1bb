/*
 * Background that draws one fixed image at the screen origin each frame; it keeps no per-frame
 * state and uses the handle it is given without loading or freeing it.
 */
using DxLibDLL;

namespace BlockShooterDX.Design.Background
{
    class BGSimplePicture : BackgroundBase
    {
        public BGSimplePicture(ContentLoader CL, int BackgroundImageHandle)
            : base(CL)
        {
            this.BGImage = BackgroundImageHandle;
        }

        public override bool CalculateNext(float fCurrentSpeed)
        {
            return true;
        }

        public override void DrawNext()
        {
            // DX.FALSE draws the image opaque, with no transparent colour.
            DX.DrawGraph(0, 0, this.BGImage, DX.FALSE);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
