/*
 * Shows the top menu of five entries and opens the chosen screen into Disp. Game Mode, User Mode,
 * Option and Staffs are each built on a background task, while Back To The Title makes
 * NextDispCreator return false. Entries slide in with delays of 0 to 20 frames in steps of 5, the
 * first starts selected, and menu music begins at construction. While Disp is set, drawing goes to
 * it instead of the menu.
 */
using BlockShooterDX.Menu.MenuObject;
using System.Collections.Generic;
using System.Threading.Tasks;
using DxLibDLL;

namespace BlockShooterDX.Menu
{
    class MainMenu:MenuBase
    {
        public MainMenu(ContentLoader CL) : base(CL)
        {
            //選択作成
            Choices = new List<DefaultChoice>();
            Choices.Add(new DefaultChoice(this.CL, "Game Mode", new Point(50, 140), 0));
            Choices.Add(new DefaultChoice(this.CL, "User Mode", new Point(50, 200), 1 * 5));
            Choices.Add(new DefaultChoice(this.CL, "Option", new Point(50, 260), 2 * 5));
            Choices.Add(new DefaultChoice(this.CL, "Staffs", new Point(50, 320), 3 * 5));
            Choices.Add(new DefaultChoice(this.CL, "Back To The Title", new Point(50, 380), 4 * 5));
            Choices[0].bSelected = true;
            // The full list is active at once, since this menu has no pages.
            ActiveChoices.AddRange(Choices);

            //BGM再生
            this.CL.SetBGM(BGMNames.Opening);

        }
        public override void DrawNext()
        {
            //Disp.DrawNextを挟む
            if (Disp != null)
            {
                Disp.DrawNext();
            }
            else
            {
                base.DrawNext();
                //選択者
                DX.DrawStringToHandle(30, 30, "Main Menu", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);

                //選んでいる選択肢によって文章を表示
                if (CurrentState == MenuState.Waiting)
                {
                    // Each index matches the order of Choices in the constructor; any other index
                    // draws no text.
                    switch (nSelectedChoiceNumber)
                    {
                        case 0:
                            DX.DrawStringToHandle(400, 50, "公式のゲームです。",
                                DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                            break;
                        case 1:
                            DX.DrawStringToHandle(400, 50, "あなたの作ったゲームをプレイできます。",
                            DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                            break;
                        case 2:
                            DX.DrawStringToHandle(400, 50, "オプションです。",
                                DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                            break;
                        case 3:
                            DX.DrawStringToHandle(400, 50, "スタッフ一覧です。",
                                DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                            break;
                        case 4:
                            DX.DrawStringToHandle(400, 50, "タイトルに戻ります。",
                                DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                            break;
                    }
                }
            }
        }
        protected override void PushDecisionFunc()
        {
            base.PushDecisionFunc();
            // Staffs (index 3) also starts a fade-out, after the base decision has run.
            if(nSelectedChoiceNumber == 3)
            {
                CL.bFadeOut = true;
            }
        }

        protected override bool NextDispCreator(int nSelectedIndex)
        {
            // Back To The Title is the last entry, so false is returned for it before any screen
            // is built.
            if (nSelectedChoiceNumber == ActiveChoices.Count - 1)
            {
                return false;
            }
            if (nSelectedChoiceNumber == 0)
            {
                // Creating is set before the task starts, so the menu is already in that state
                // while the screen is built off the main thread.
                CurrentState = MenuState.Creating;
                Task.Factory.StartNew(() =>
                {
                    Disp = new GameModeMenu(this.CL);
                });
            }
            if (nSelectedChoiceNumber == 1)
            {
                CurrentState = MenuState.Creating;
                Task.Factory.StartNew(() =>
                {
                    Disp = new Menu.UserModeMenu(this.CL);
                });
            }
            if (nSelectedChoiceNumber == 2)
            {
                CurrentState = MenuState.Creating;
                Task.Factory.StartNew(() =>
                {
                    Disp = new OptionMenu(this.CL);
                });
            }
            if (nSelectedChoiceNumber == 3)
            {
                CurrentState = MenuState.Creating;
                // Staffs sets the fade-out here as well as in PushDecisionFunc.
                CL.bFadeOut = true;
                Task.Factory.StartNew(() =>
                {
                    Disp = new StaffTop(this.CL);
                });
            }

            // True for every entry but the last.
            return true;
        }
    }
}
