/*
 * Draws a wide 700-by-40 entry as a filled box instead of an image tile, orange with yellow text
 * when selected and waiting, brown with white text otherwise. It repeats the slide position logic
 * of MenuObjectBase instead of calling it, so the two must be changed together to keep entries
 * sliding alike.
 */
using DxLibDLL;

namespace BlockShooterDX.Menu.MenuObject
{
    /// <summary>
    /// UserModeで使われる文字付き四角
    /// </summary>
    class LongChoice : DefaultChoice
    {
        public LongChoice(ContentLoader CL, string sContent, Point vOutputPosition, int nDelayFrames)
            : base(CL, sContent, vOutputPosition, nDelayFrames)
        {

        }
        public override void DrawNext()
        {
            switch (CurrentState)
            {
                case MenuState.Starting:
                    // Starting slides in from 800 pixels right: e.g. at 30 elapsed frames the
                    // entry is (40 - 30) * 20 = 200 pixels right of its place.
                    CurrentPosition.X = vOutputPosition.X + (40 - nTimeElapsed) * 20;
                    break;
                case MenuState.Waiting:
                    CurrentPosition.X = vOutputPosition.X;
                    break;
                case MenuState.Ending:
                    // Ending slides out to the right at 20 pixels per elapsed frame.
                    CurrentPosition.X = vOutputPosition.X + nTimeElapsed * 20;
                    break;
            }
            // Only the box is blended; the text is drawn after blending is reset.
            DX.SetDrawBlendMode(1, 128);
            if (this.CurrentState == MenuState.Waiting &&
                this.bSelected == true)
            {
                DX.DrawBox(CurrentPosition.X, CurrentPosition.Y,
                    CurrentPosition.X + 700, CurrentPosition.Y + 40, DX.GetColor(220, 92, 61), 1);
                DX.SetDrawBlendMode(0,0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent,
                    DX.GetColor(255, 255, 0), nFontHandle);
            }
            else
            {
                DX.DrawBox(CurrentPosition.X, CurrentPosition.Y,
                    CurrentPosition.X + 700, CurrentPosition.Y + 40, DX.GetColor(73, 49, 22), 1);
                DX.SetDrawBlendMode(0, 0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent, DX.GetColor(255, 255, 255), nFontHandle);
            }
        }
    }
}
