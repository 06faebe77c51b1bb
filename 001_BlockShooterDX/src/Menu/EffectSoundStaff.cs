/*
 * A credit screen lists the sources of menu and game sound effects, built like the other staff
 * screens: a fixed list of header, item and Back entries, drawn by MenuBase.DrawNext with a title
 * on top. The staff BGM keeps playing, and NextDispCreator returns false, so confirming or
 * cancelling closes the screen.
 */
using System.Collections.Generic;
using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;



namespace BlockShooterDX.Menu
{
    class EffectSoundStaff:MenuBase
    {
        public EffectSoundStaff( ContentLoader CL)
            :base(CL)
        {

            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(this.CL, "Composer D(http://composer-d.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(this.CL, "メニュー効果音", new Point(80, 200), 5));
            Choices.Add(new LongChoice(this.CL, "Sound Site C(http://sound-c.example/)", new Point(50, 230), 10));
            Choices.Add(new MiniChoice(this.CL, "ゲーム効果音", new Point(80, 290), 15));
            Choices.Add(new DefaultChoice(this.CL, "Back", new Point(50, 320), 20));
            
            Choices[0].bSelected = true;


            ActiveChoices.AddRange(Choices);


            DefaultBGM = BGMNames.Staff;
            this.CL.SetBGM(BGMNames.Staff);


        }

        public override void DrawNext()
        {
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }

            base.DrawNext();

            DX.DrawStringToHandle(30, 30, "Effect Sound", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
        }

        /// <summary>
        /// There is no child screen; returning false ends this menu.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {//スタッフ欄終了

                return false;
        }

    }
}
