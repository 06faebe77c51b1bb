/*
 * Top page of the credits with seven entries: six open a detail page and the last returns to the
 * menu. Confirming a detail entry puts the menu into the Creating state and builds the page in a
 * thread-pool task, which assigns it to Disp when its constructor finishes. Once Disp is set,
 * DrawNext hands all drawing over to it. Cancel, or confirming the last entry, sets the loader's
 * fade-out flag. While waiting for input, a help line for the highlighted entry is shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    class StaffTop : MenuBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="CL">コンテンツローダー</param>
        public StaffTop(ContentLoader CL)
            : base(CL)
        {
            // The indices here match the cases in DrawNext and NextDispCreator: 0 programming, 1–2
            // backgrounds, 3–4 music, 5 sound effects, 6 back.
            Choices = new List<DefaultChoice>();

            Choices.Add(new DefaultChoice(CL, "Programming", new Point(50, 140),0));
            Choices.Add(new DefaultChoice(CL, "Background-1" , new Point(50, 200),5));
            Choices.Add(new DefaultChoice(CL, "Background-2" , new Point(50, 260),10));
            Choices.Add(new DefaultChoice(CL, "BGM-1" , new Point(50, 320),15));
            Choices.Add(new DefaultChoice(CL, "BGM-2" , new Point(50, 380),20));
            Choices.Add(new DefaultChoice(CL, "Effect Sounds" , new Point(50, 440),25));
            Choices.Add(new DefaultChoice(CL, "Back To The Menu", new Point(50, 500),30));


            Choices[0].bSelected = true;
            ActiveChoices.AddRange(Choices);

            // The staff track is both recorded as DefaultBGM and started.
            DefaultBGM = BGMNames.Staff;
            CL.SetBGM(BGMNames.Staff);
        }

        public override void DrawNext()
        {
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }

            base.DrawNext();

            DX.DrawStringToHandle(30, 30,
                "Staffs",
                DX.GetColor(255, 255, 128),
                nMenuTitleFontHandle);

            // Help text is shown only in the Waiting state, one line per entry index.
            if (CurrentState == MenuState.Waiting)
            {
                switch (nSelectedChoiceNumber)
                {
                    case 0:
                        DX.DrawStringToHandle(400, 50,
                            "プログラマーです。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;
                    case 1:
                        DX.DrawStringToHandle(400, 50,
                            "ゲームモードの背景の作者です。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);

                        break;
                    case 2:
                        DX.DrawStringToHandle(400, 50,
                            "ゲームモード以外の背景の作者です。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;

                    case 3:
                        DX.DrawStringToHandle(400, 50,
                            "BGMの作者です。1ページ目です。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;

                    case 4:
                        DX.DrawStringToHandle(400, 50,
                            "BGMの作者です。2ページ目です。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;

                    case 5:
                        DX.DrawStringToHandle(400, 50,
                            "効果音の作者です。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;
                    case 6:
                        DX.DrawStringToHandle(400, 50,
                            "メニューに戻ります。",
                            DX.GetColor(255, 255, 0),
                            nMenuExplanationFontHandle);
                        break;
                }
            }
        }

        /// <summary>
        /// Switches on nSelectedChoiceNumber, not on the nSelectedIndex argument. Each detail case
        /// returns true at once while its task may still be running, so Disp can stay null for a
        /// few frames until the page's constructor completes. Index 6 and any other value return
        /// false.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {
            switch (nSelectedChoiceNumber)
            {
                case 0:
                    CurrentState = MenuState.Creating;
                    // The detail page is built off the calling thread. The ProgrammingStaff
                    // constructor, for one, also sets the loader's music from inside that task.
                    Task.Factory.StartNew(() =>
                        {
                            Disp = new ProgrammingStaff(CL);
                        });
                        return true;
                    case 1:
                            CurrentState = MenuState.Creating;
                            Task.Factory.StartNew(()=>
                            {
                                Disp = new BackgroundStaff1(CL);
                            }
                            );
                            return true;
                    case 2:
                            CurrentState = MenuState.Creating;
                            Task.Factory.StartNew(()=>
                            {
                                Disp =  new BackgroundStaff2(CL);
                            }
                            );
                            return true;
                    case 3:
                            CurrentState = MenuState.Creating;
                            Task.Factory.StartNew(() =>
                            {
                                Disp = new BGMStaff1(CL);
                            });
                            return true;
                    case 4:
                            CurrentState = MenuState.Creating;
                            Task.Factory.StartNew(() =>
                            {
                                Disp = new BGMStaff2(CL);
                            });
                            return true;
                    case 5:
                            CurrentState = MenuState.Creating;
                            Task.Factory.StartNew(() =>
                            {
                                Disp = new EffectSoundStaff(CL);
                            });
                            return true;
                    default:
                        return false;
            }
        }
        /// <summary>
        /// Cancel leads to the same fade-out as confirming the last entry.
        /// </summary>
        protected override void PushCancelFunc()
        {
            base.PushCancelFunc();
            CL.bFadeOut = true;
        }

        /// <summary>
        /// 決定ボタンを押されたとき
        /// </summary>
        protected override void PushDecisionFunc()
        {
            base.PushDecisionFunc();

            // The back entry is the last active one. Comparing against Count - 1 keeps this check
            // pointing at it if more entries are added before it.
            if (nSelectedChoiceNumber == ActiveChoices.Count - 1)
            {
                CL.bFadeOut = true;
            }
        }
    }
}
