/*
 * Title screen with Start Game and End Game. The constructor starts the opening music. DrawNext
 * draws the game title and, while waiting, a help line for the highlighted choice. Confirming
 * Start Game builds the main menu synchronously as Disp; End Game makes NextDispCreator return
 * false, opening nothing.
 */
using System.Collections.Generic;

using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    class TitleMenu : MenuBase
    {
        private Point TitlePosition;

        public TitleMenu(ContentLoader CL)
            : base(CL)
        {
            TitlePosition = new Point(100, 200);
            Choices.Add(new DefaultChoice(CL, "Start Game", new Point(240,400),0));
            Choices.Add(new DefaultChoice(CL, "End Game" , new Point(240, 460),5));
            // The first entry, Start Game, starts out highlighted.
            Choices[0].bSelected = true;
            ActiveChoices.AddRange(Choices);
            CL.SetBGM(BGMNames.Opening);
        }

        /// <summary>
        /// Returns true only for the first entry, after Disp already holds the new main menu.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {

            if (nSelectedChoiceNumber == 0)
            {
                Disp = new MainMenu(CL);
                return true;
            }
            return false;
        }

        public override void DrawNext()
        {
            // Once the main menu exists, it draws instead of the title screen.
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }

            base.DrawNext();

            DX.DrawStringToHandle(TitlePosition.X, TitlePosition.Y,
                "Block Shooter",
                DX.GetColor(255, 255, 255),
                nTitleFontHandle);

            // The help line depends only on whether index 0 is highlighted; any other index shows
            // the End Game text.
            if (CurrentState == MenuState.Waiting)
            {
                if (nSelectedChoiceNumber == 0)
                {
                    DX.DrawStringToHandle(200, 520,
                        "ゲームを開始します。\n十字キーで選択、Zボタンで確定します。",
                        DX.GetColor(255, 255, 0),
                        nMenuExplanationFontHandle);
                }
                else
                {
                    DX.DrawStringToHandle(200, 520, 
                        "ゲームを終了します。\n十字キーで選択、Zボタンで確定します。", 
                        DX.GetColor(255, 255, 0), 
                        nMenuExplanationFontHandle);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
