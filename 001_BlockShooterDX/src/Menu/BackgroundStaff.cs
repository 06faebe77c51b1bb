/*
 * Two credit screens list background artwork and preview it behind the menu, choosing the picture
 * from the entry under the cursor. Both override DrawNext to draw their own background first and
 * then repeat the base's choice-drawing loop, since base.DrawNext would paint the title background
 * over the preview. The second screen also scrolls a tiled preview downward a little each frame.
 * Input and ending come from MenuBase, and NextDispCreator returns false, so confirming or
 * cancelling closes the screen after the ending animation.
 */
using System.Collections.Generic;
using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    class BackgroundStaff1:MenuBase
    {
        public BackgroundStaff1( ContentLoader CL)
            :base(CL)
        {

            // Entries 1-10 are the stage backgrounds and entry 11 is Back, the last index, which
            // is the one PushCancelFunc selects.
            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(this.CL, "Background Artist A(http://artist-a.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(this.CL, "「最果ての碧」-Stage1", new Point(80, 200), 5));
            Choices.Add(new MiniChoice(this.CL, "「真紅」-Stage2", new Point(80, 230), 10));
            Choices.Add(new MiniChoice(this.CL, "「希望の暁光」-Stage3", new Point(80, 260), 15));
            Choices.Add(new MiniChoice(this.CL, "「Rise to gleam」-Stage4", new Point(80, 290), 20));
            Choices.Add(new MiniChoice(this.CL, "「楓と青空」-Stage5", new Point(80, 320), 25));
            Choices.Add(new MiniChoice(this.CL, "「白光の山々」-Stage6", new Point(80, 350), 30));
            Choices.Add(new MiniChoice(this.CL, "「山嶺の黄昏」（※左右反転）-Stage7", new Point(80, 380), 35));
            Choices.Add(new MiniChoice(this.CL, "「Live and Die」-Stage8", new Point(80, 410), 40));
            Choices.Add(new MiniChoice(this.CL, "「蒼空の翼」-Stage9", new Point(80, 440), 45));
            Choices.Add(new MiniChoice(this.CL, "「Anniversary」-Stage10", new Point(80, 470), 50));
            Choices.Add(new DefaultChoice(this.CL, "Back", new Point(50, 500), 55));
            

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

            // Entry N shows game background N-1; for example, entry 1 uses handle index 0. The
            // header (0) and Back (11) fall back to the title background.
            if (nSelectedChoiceNumber >= 1 && nSelectedChoiceNumber <= 10)
            {
                DX.DrawGraph(0, 0, CL.GetGameBackgroundImageHandle(nSelectedChoiceNumber - 1), DX.FALSE);
            }
            else
            {
                DX.DrawGraph(0, 0, nBGGraphHandle, DX.FALSE);
            }
            // While ending, only choices still in their Ending animation are drawn, matching
            // MenuBase.DrawNext.
            if (CurrentState != MenuState.Ending)
            {
                foreach (var C in ActiveChoices)
                {
                    C.DrawNext();
                }
            }
            else
            {
                foreach (var C in ActiveChoices)
                {
                    if (C.CurrentState == MenuState.Ending)
                    {
                        C.DrawNext();
                    }
                }
            }

            DX.DrawStringToHandle(30, 30, "Background-1", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
        }

        /// <summary>
        /// Returning false ends this screen when MenuBase's Ending state completes.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {//スタッフ欄終了
                return false;
        }

    }

    class BackgroundStaff2 : MenuBase
    {

        /// <summary>
        /// Vertical scroll offset for the tiled previews. It starts at 0, and CalculateNext keeps
        /// it within [0, 200).
        /// </summary>
        private float         fCurrentPosition;

        public BackgroundStaff2( ContentLoader CL)
            :base(CL)
        {

            Choices = new List<DefaultChoice>();

            Choices.Add(new LongChoice(this.CL, "Background Artist B(http://artist-b.example/)", new Point(50, 140), 0));
            Choices.Add(new MiniChoice(this.CL, "「メニュー」背景", new Point(80, 200), 5));
            Choices.Add(new MiniChoice(this.CL, "「ユーザーモード」背景1", new Point(80, 230), 10));
            Choices.Add(new MiniChoice(this.CL, "「ユーザーモード」背景2", new Point(80, 260), 15));
            Choices.Add(new DefaultChoice(this.CL, "Back", new Point(50, 290), 20));     
            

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

            // Entries 2 and 3 preview a tiled background that moves; every other entry shows the
            // title background.
            if (nSelectedChoiceNumber == 2)
            {
                // Four columns at x 0-600 and rows i = -1..3 put tile origins from offset-200 to
                // offset+600 in steps of 200. The row at -1 fills the band uncovered at the top as
                // the grid moves down.
                for (int i = -1; i <= 3; i++) 
                {
                    for (int j = 0; j < 4; j++)
                    {
                        DX.DrawGraph(200 * j, (int)(fCurrentPosition + 200 * i), CL.DefaultFlowBackgroundImageHandle, DX.FALSE);
                    }
                }

            }
            else if (nSelectedChoiceNumber == 3)
            {
                for (int i = -1; i <= 3; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        DX.DrawGraph(200 * j, (int)(fCurrentPosition + 200 * i), CL.AntiqueFlowBackgroundImageHandle, DX.FALSE);
                    }
                }
            }

            else
            {
                DX.DrawGraph(0, 0, nBGGraphHandle, DX.FALSE);
            }
            if (CurrentState != MenuState.Ending)
            {
                foreach (var C in ActiveChoices)
                {
                    C.DrawNext();
                }
            }
            else
            {
                foreach (var C in ActiveChoices)
                {
                    if (C.CurrentState == MenuState.Ending)
                    {
                        C.DrawNext();
                    }
                }
            }

            DX.DrawStringToHandle(30, 30, "Background-2", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
        }

        public override bool CalculateNext()
        {
            if (!base.CalculateNext())
                return false;
            // At 0.2 per frame the offset reaches 200 after about 1000 frames. It advances
            // whichever entry is selected, so the scroll phase carries over when moving between
            // entries 2 and 3.
            fCurrentPosition += 0.2f;//背景を下方向に移動
            // The wrap distance equals the 200-pixel row step, so after the reset every row origin
            // sits where a neighbouring row's origin sat just before, and the tiling lines up
            // across the wrap.
            if (fCurrentPosition >= 200.0f)
            {
                fCurrentPosition = 0.0f;
            }
             
            return true;
        }

        protected override bool NextDispCreator(int nSelectedIndex)
        {//スタッフ欄終了
                return false;
        }

    }
    

}
