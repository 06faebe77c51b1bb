/*
 * Scrolls a 200-pixel tile image downward: CalculateNext advances an offset by the game speed and
 * wraps it back to 0 at 200, and DrawNext tiles the image in a grid four columns wide and five
 * rows tall, starting one row above the screen so no gap shows while scrolling.
 */
using DxLibDLL;

namespace BlockShooterDX.Design.Background
{
    public class FlowBackground : BackgroundBase
    {        
        float fCurrentPosition;
        public FlowBackground(ContentLoader CL, int BackgroundImageHandle)
            : base(CL)
        {
            this.BGImage = BackgroundImageHandle;      
        }

        public override bool CalculateNext(float fCurrentSpeed)
        {
            this.fCurrentPosition += fCurrentSpeed;

            //画像が一個下に行って、一番上になったら、位置をまた0に戻す。
            if (this.fCurrentPosition >= 200)
            {
                this.fCurrentPosition = 0;
            }
            return true;
        }

        public override void DrawNext()
        {
            for (int j = -1; j <= 3; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    DX.DrawGraph(200 * i, (int)(this.fCurrentPosition + (200 * j)), this.BGImage, DX.FALSE);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
