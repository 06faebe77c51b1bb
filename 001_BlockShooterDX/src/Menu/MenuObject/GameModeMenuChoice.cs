/*
 * Draws a stage entry with its progress: a lock icon for a locked stage, or else the high score
 * and, once cleared, a ribbon. The save entry is the same object kept in the menu's save list, so
 * changes made through it are what gets saved.
 */
using DxLibDLL;

using BlockShooterDX.Menu;

namespace BlockShooterDX.Menu.MenuObject
{
    class GameModeMenuChoice : DefaultChoice
    {
        private int nMenuScoreFontHandle;
        /// <summary>
        /// このChoiceに対する保存データ
        /// </summary>
        public XMLSaveData savedata { get; private set; }
        public GameModeMenuChoice(ContentLoader CL, string sContent, Point vOutputPosition, int nDelayFrames,XMLSaveData savedata)
            : base(CL, sContent, vOutputPosition, nDelayFrames)
        {
            nMenuScoreFontHandle = CL.MenuScoreFontHandle;
            this.savedata = savedata;
        }


        public override void DrawNext()
        {
            base.DrawNext();
            // Icons are 40-by-40 cells from column 320 of the choice image, lock at row 0 and
            // ribbon at row 40, drawn at x + 280 with black as the transparent colour.
            if (savedata.bIsOpen == false)
            {
                DX.SetTransColor(0, 0, 0);
                DX.SetDrawBlendMode(1, 128);
                DX.DrawRectGraph(CurrentPosition.X + 280, CurrentPosition.Y, 320, 0, 40, 40,BackgroundGraphHandle,1,0);
                DX.SetDrawBlendMode(0,0);
            }
            else
            {
                // The score is drawn just below the tile's 40-pixel height.
                DX.DrawStringToHandle(CurrentPosition.X+200, CurrentPosition.Y+40, "High Score:" + savedata.nScore,
                    DX.GetColor(255, 255, 0), nMenuScoreFontHandle);

                //ステージクリアしているのでリボンを出す
                if (savedata.bIsCleared == true)
                {
                    DX.SetTransColor(0, 0, 0);
                    DX.SetDrawBlendMode(1, 128);
                    DX.DrawRectGraph(CurrentPosition.X + 280, CurrentPosition.Y, 320, 40, 40, 40, BackgroundGraphHandle, 1, 0);
                    DX.SetDrawBlendMode(0,0);
                }
            }


        }
    }
}
