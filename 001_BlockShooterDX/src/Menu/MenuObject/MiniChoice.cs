/*
 * Draws a compact 320-by-25 entry as a filled box in the smaller menu font, orange with yellow
 * text when selected and waiting, brown with white text otherwise. Like LongChoice it computes the
 * slide position itself rather than calling MenuObjectBase, so changes to the slide must be made
 * in both.
 */
using DxLibDLL;

namespace BlockShooterDX.Menu.MenuObject
{
    class MiniChoice : DefaultChoice
    {
        public MiniChoice(ContentLoader CL, string sContent, Point vOutputPosition, int nDelayFrames)
            : base(CL, sContent, vOutputPosition, nDelayFrames)
        {
            // Replaces the font the base constructor took from the loader.
            this.nFontHandle = CL.MenuSmallChoiceFontHandle;
        }
        public override void DrawNext()
        {
            switch (CurrentState)
            {
                case MenuState.Starting:
                    // Same slide as MenuObjectBase: 800 pixels right at the start, moving 20
                    // pixels per elapsed frame.
                    CurrentPosition.X = vOutputPosition.X + (40 - nTimeElapsed) * 20;
                    break;
                case MenuState.Waiting:
                    CurrentPosition.X = vOutputPosition.X;
                    break;
                case MenuState.Ending:
                    CurrentPosition.X = vOutputPosition.X + nTimeElapsed * 20;
                    break;
            }
            // Blending covers only the box; it is reset before the text.
            DX.SetDrawBlendMode(1, 128);
            if (this.CurrentState == MenuState.Waiting &&
                this.bSelected == true)
            {
                DX.DrawBox(CurrentPosition.X, CurrentPosition.Y,
                    CurrentPosition.X + 320, CurrentPosition.Y + 25, DX.GetColor(220, 92, 61), 1);
                DX.SetDrawBlendMode(0, 0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent,
                    DX.GetColor(255, 255, 0), nFontHandle);
            }
            else
            {
                DX.DrawBox(CurrentPosition.X, CurrentPosition.Y,
                    CurrentPosition.X + 320, CurrentPosition.Y + 25, DX.GetColor(73, 49, 22), 1);
                DX.SetDrawBlendMode(0, 0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent, DX.GetColor(255, 255, 255), nFontHandle);
            }
        }
    }
}
