/*
 * Two credit screens list music sources and their tracks; while the cursor rests on a track entry,
 * that track is requested as the BGM, and any other entry falls back to the staff BGM. Each
 * constructor fills Choices, highlights entry 0, copies the list into ActiveChoices and preloads
 * the tracks its switch can pick. MenuBase.CalculateNext handles input and animation. Because
 * NextDispCreator returns false, confirming or cancelling closes the screen once the choices
 * finish their ending animation.
 */
using System.Collections.Generic;
using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;


namespace BlockShooterDX.Menu
{
    public class BGMStaff1 : MenuBase
    {

        public BGMStaff1(ContentLoader CL)
            : base(CL)
        {

            // Replaces the empty list made by the base constructor. Headers sit at x 50 and track
            // entries are indented to x 80, so list positions 1-4 and 6 are the tracks that
            // CalculateNext's switch maps.
            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(this.CL, "Music Circle A(http://music-a.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(this.CL, "「霞んだ記憶」-メニュー BGM", new Point(80, 200), 5));
            Choices.Add(new MiniChoice(this.CL, "「廃棄物処理場」-Stage2 Stage7 BGM", new Point(80, 230), 10));
            Choices.Add(new MiniChoice(this.CL, "「旧世代の遺跡」-ユーザモード（通常デザイン）BGM", new Point(80, 260), 15));
            Choices.Add(new MiniChoice(this.CL, "「落葉の村」-ユーザモード（アンティークデザイン）BGM", new Point(80, 290), 20));
            Choices.Add(new LongChoice(this.CL, "Music Circle B(http://music-b.example/)", new Point(50, 340), 25));
            Choices.Add(new MiniChoice(this.CL, "「恋獄の彩」-Stage1 Stage4 Stage9 BGM", new Point(80, 400), 30));
            Choices.Add(new DefaultChoice(this.CL, "Back", new Point(50, 450), 35));


            // The base's nSelectedChoiceNumber starts at 0, so entry 0 must hold the highlight,
            // because PushUpFunc and PushDownFunc clear the flag at the current index before
            // moving.
            Choices[0].bSelected = true;


            ActiveChoices.AddRange(Choices);


            // DefaultBGM is what NextDispDisposed restores when a child screen ends; SetBGM starts
            // the staff music as soon as the screen opens.
            DefaultBGM = BGMNames.Staff;
            this.CL.SetBGM(BGMNames.Staff);

            // Preloads the tracks that CalculateNext's switch chooses for entries 1-4 and 6.
            this.CL.LoadBGMFile(BGMNames.Opening);
            this.CL.LoadBGMFile(BGMNames.PlayBGM2);
            this.CL.LoadBGMFile(BGMNames.UserBGM1);
            this.CL.LoadBGMFile(BGMNames.UserBGM2);
            this.CL.LoadBGMFile(BGMNames.PlayBGM1);



        }

        public override void DrawNext()
        {
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }
            base.DrawNext();
            DX.DrawStringToHandle(30, 30, "BGM", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
        }

        public override bool CalculateNext()
        {
            // When the base reports that the menu is over, the switch is skipped and this method
            // returns false.
            if (!base.CalculateNext())
                return false;

            // This runs on every frame the menu continues, so the BGM follows the cursor. For
            // example, pressing down from entry 4 lands on entry 5, a header, and the default case
            // asks for the staff BGM again.
            switch (nSelectedChoiceNumber)
            {
                case 1:
                    CL.SetBGM(BGMNames.Opening);
                    break;
                case 2:
                    CL.SetBGM(BGMNames.PlayBGM2);
                    break;
                case 3:
                    CL.SetBGM(BGMNames.UserBGM1);
                    break;
                case 4:
                    CL.SetBGM(BGMNames.UserBGM2);
                    break;
                case 6:
                    CL.SetBGM(BGMNames.PlayBGM1);
                    break;
                default:
                    CL.SetBGM(BGMNames.Staff);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Returning false makes MenuBase.CalculateNext return false from its Ending state, which
        /// ends this screen instead of opening a child.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {//スタッフ欄終了
                return false;
        }

    }

    public class BGMStaff2 : MenuBase
    {

        // コンストラクタ。
        public BGMStaff2( ContentLoader CL)
            :base(CL)
        {
            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(this.CL, "Sound Site C(http://sound-c.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(this.CL, "「時を司る塔」-Stage3 Stage6 Stage10 BGM", new Point(80, 200), 5));
            Choices.Add(new MiniChoice(this.CL, "「Tears of doll」-Stage5 Stage8 BGM", new Point(80, 230), 10));
            Choices.Add(new LongChoice(this.CL, "Composer D(http://composer-d.example/)", new Point(50, 280), 15));
            Choices.Add(new MiniChoice(this.CL, "「ホシノキセキ」-スタッフ一覧 BGM", new Point(80, 340), 20));
            Choices.Add(new DefaultChoice(this.CL, "Back", new Point(50, 390), 25));


            Choices[0].bSelected = true;


            ActiveChoices.AddRange(Choices);


            DefaultBGM = BGMNames.Staff;
            this.CL.SetBGM(BGMNames.Staff);

            // Entries 1 and 2 ask for these two tracks, and entry 4 asks for the staff BGM.
            this.CL.LoadBGMFile(BGMNames.PlayBGM3);
            this.CL.LoadBGMFile(BGMNames.PlayBGM4);
            this.CL.LoadBGMFile(BGMNames.Staff);



        }

        public override void DrawNext()
        {
            if (Disp != null)
            {
                Disp.DrawNext();
                return;
            }
            base.DrawNext();
            DX.DrawStringToHandle(30, 30, "BGM", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
        }

        public override bool CalculateNext()
        {
            if (!base.CalculateNext())
                return false;

            // Headers (0, 3) and Back (5) fall to the default. Case 4 and the default both select
            // the staff BGM, so every entry other than 1 and 2 keeps the staff music.
            switch (nSelectedChoiceNumber)
            {
                case 1:
                    CL.SetBGM(BGMNames.PlayBGM3);
                    break;
                case 2:
                    CL.SetBGM(BGMNames.PlayBGM4);
                    break;
                case 4:
                    CL.SetBGM(BGMNames.Staff);
                    break;
                default:
                    CL.SetBGM(BGMNames.Staff);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Returning false ends this screen when MenuBase's Ending state completes.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {//スタッフ欄終了
            return false;
        }

    }
    

}
