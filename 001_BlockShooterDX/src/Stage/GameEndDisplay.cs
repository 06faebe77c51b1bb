/*
 * Shows the end of a game. It fades from the game image to a full-screen Game Over or Game Clear
 * card, then runs a square transition to the score image, which stays until Z or Escape is
 * pressed. CalculateNext advances nCurrentDisplayStep each time a transition finishes. DrawNext
 * shows the running transition or, once none is left, the score image.
 */
using DxLibDLL;
using BlockShooterDX.DisplayChangeEffect;

namespace BlockShooterDX.Stage
{
    public class GameEndDisplay : DisplayBase
    {
        private int nCurrentDisplayStep;

        private int BaseImage;
        private int DrawImage;
        private int ScoreImage;

        public GameEndDisplay(ContentLoader CL, int GameImage, int ScoreImage, bool bCleared)
        {
            BaseImage = GameImage;
            DrawImage = DX.MakeScreen(800, 600);
            this.ScoreImage = ScoreImage;

            CL.bFadeOut = true;

            //背景を描写しておく。
            DX.SetDrawScreen(this.BaseImage);
            DX.DrawGraph(0, 0, -4, 0);

            //ボーダーを描く。
            DX.SetDrawScreen(this.DrawImage);

            if (!bCleared)
            {
                DX.DrawBox(0, 0, 800, 600, DX.GetColor(0, 0, 0), 1);
                DX.DrawStringFToHandle(150f, 200f, "Game Over", DX.GetColor(255, 255, 255), CL.MenuTitleFontHandle);
            }
            else
            {
                DX.DrawBox(0, 0, 800, 600, DX.GetColor(255, 255, 255), 1);
                DX.DrawStringFToHandle(150f, 200f, "Game Clear", DX.GetColor(0, 0, 0), CL.MenuTitleFontHandle);
            }

            // Drawing goes back to the back buffer so later drawing does not land on the card.
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);

            //フェードインを開始する。
            this.Disp = new FadeDisplayChangeEffect(this.BaseImage, this.DrawImage, 200);

        }

        public override bool CalculateNext()
        {
            if(this.Disp != null)
            {
                //フェードインが完了するまで待つ。
                if (this.Disp.CalculateNext())
                {
                    return true;
                }
                //フェードインが出来たら、演出用のディスプレイを消す。
                this.Disp.Dispose();
                this.nCurrentDisplayStep++;
                this.Disp = null;

                // Only the first finished transition starts another one. After the second, Disp
                // stays null.
                if(this.nCurrentDisplayStep == 1)
                {
                    this.Disp = new SquareDisplayChangeEffect(this.DrawImage, this.ScoreImage, 60);
                }
            }

            
            if (DX.CheckHitKey(DX.KEY_INPUT_Z) == 1 || DX.CheckHitKey(DX.KEY_INPUT_ESCAPE) == 1)
            {
                //ゲーム終わり。
                return false;
            }

            return true;
            
        }

        public override void DrawNext()
        {
            if(this.Disp != null)
            {
                this.Disp.DrawNext();
            }
            else
            {
                DX.DrawGraph(0, 0, this.ScoreImage, 0);
            }
        }

        public override void Dispose()
        {
            if (this.Disp != null)
            {
                this.Disp.Dispose();
            }
            // Besides its own card, the display deletes the game and score images passed in, so
            // callers must not use those handles afterwards.
            DX.DeleteGraph(this.BaseImage);
            DX.DeleteGraph(this.DrawImage);
            DX.DeleteGraph(this.ScoreImage);
        }

    }
}
