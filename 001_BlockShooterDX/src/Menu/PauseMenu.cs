/*
 * Pause menu drawn over a darkened copy of the game screen. The constructor overlays the given
 * image with half-transparent black once, and DrawNext draws that image as the background every
 * frame. Dispose deletes the image, so the handle belongs to this menu after construction.
 * Confirming Quit Game sets the loader's fade-out flag. NextDispCreator records in bGameEnd
 * whether quit was the chosen entry.
 */
using System;
using System.Collections.Generic;

using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    /// <summary>
    /// ポーズメニュー
    /// </summary>
    class PauseMenu : MenuBase , IDisposable
    {
        /// <summary>
        /// Set by NextDispCreator: true when the second entry (Quit Game) was chosen, false
        /// otherwise.
        /// </summary>
        public bool bGameEnd { get; private set; }

        private int BGImage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="CL">コンテンツローダー</param>
        public PauseMenu(ContentLoader CL , int CurrentBGImageHandle)
            : base(CL)
        {
            Choices = new List<DefaultChoice>();

            Choices.Add(new DefaultChoice(CL, "Continue" , new Point(50, 140),0));
            Choices.Add(new DefaultChoice(CL, "Quit Game" , new Point(50, 200),5));

            Choices[0].bSelected = true;
            ActiveChoices.AddRange(Choices);

            BGImage = CurrentBGImageHandle;

            // The overlay is drawn into the image itself, so darkening happens once rather than
            // every frame. Alpha 128 gives about half opacity. The draw target is reset to the
            // back buffer so later drawing is not redirected into the image.
            DX.SetDrawScreen(BGImage);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, 128);
            DX.DrawBox(0, 0, 800, 600, DX.GetColor(0, 0, 0), DX.TRUE);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
        }

        public override void DrawNext()
        {
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }
            DX.DrawGraph(0, 0, BGImage, DX.FALSE);


            // Outside Ending all choices are drawn; while ending, only choices that have reached
            // Ending are drawn.
            if (CurrentState != MenuState.Ending)
            {
                foreach (var item in ActiveChoices)
                {
                    item.DrawNext();
                }
            }
            else
            {
                foreach (var item in ActiveChoices)
                {
                    if (item.CurrentState == MenuState.Ending)
                    {
                        item.DrawNext();
                    }
                    else
                    {
                        continue;
                    }
                }
            }



            DX.DrawStringToHandle(30, 30,
                "Pause",
                DX.GetColor(255, 255, 128),
                nMenuTitleFontHandle);

            // The help line appears only while the menu waits for input.
            if (CurrentState == MenuState.Waiting)
            {
                switch (nSelectedChoiceNumber)
                {
                    case 0:
                        DX.DrawStringToHandle(400, 50,
                            "ゲームを再開します。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;
                    case 1:
                        DX.DrawStringToHandle(400, 50,
                            "ゲームを中止します。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;
                }
            }
        }

        /// <summary>
        /// 決定ボタンを押されたとき
        /// </summary>
        protected override void PushDecisionFunc()
        {
            base.PushDecisionFunc();

            if (nSelectedChoiceNumber == 1)
            {
                CL.bFadeOut = true;
            }
        }

        /// <summary>
        /// Always returns false, because neither entry opens a sub-screen; only the quit flag is
        /// recorded.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {

            if (nSelectedChoiceNumber == 1)
            {
                bGameEnd = true;
            }
            else
            {
                bGameEnd = false;
            }

            return false;
        }

        public override void Dispose()
        {
            if (Disp != null)
            {
                Disp.Dispose();
            }
            DX.DeleteGraph(BGImage);
        }
    }
}
