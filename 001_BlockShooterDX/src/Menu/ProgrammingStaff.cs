/*
 * Credits page listing a programming credit and a library credit. Each credit is a long entry
 * followed by smaller entries naming the role, and a Back entry ends the list. The constructor
 * switches the music to the staff track. NextDispCreator returns false, so no entry opens a
 * further screen.
 */
using System.Collections.Generic;

using DxLibDLL;

using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    class ProgrammingStaff:MenuBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="CL">コンテンツローダー</param>
        public ProgrammingStaff(ContentLoader CL)
            : base(CL)
        {
            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(CL, "Pridalia(http://author.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(CL, "企画", new Point(80, 200), 5));
            Choices.Add(new MiniChoice(CL, "プログラミング", new Point(80, 230), 10));
            Choices.Add(new LongChoice(CL, "http://homepage2.nifty.com/natupaji/DxLib/", 
                                                            new Point(50, 280), 15));
            Choices.Add(new MiniChoice(CL, "ＤＸライブラリ", new Point(80, 340), 20));
            Choices.Add(new DefaultChoice(CL, "Back", new Point(50, 390), 25));

            Choices[0].bSelected = true;
            ActiveChoices.AddRange(Choices);

            // The staff track is both recorded as DefaultBGM and started right away.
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

            // Outside a child screen, the base draws the entries and the page title is drawn on
            // top.
            base.DrawNext();

            DX.DrawStringToHandle(30, 30,
                "Programming",
                DX.GetColor(255, 255, 128),
                nMenuTitleFontHandle);
        }

        protected override bool NextDispCreator(int nSelectedIndex)
        {
            return false;
        }
    }
}
