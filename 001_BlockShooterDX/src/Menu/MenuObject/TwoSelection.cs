/*
 * Shows an option with two labelled values side by side, the current one in yellow and the other
 * in white, with no background tile. nCurrentSelection holds 0 for the left label and 1 for the
 * right, and Up and Down step it with wraparound. Position and slide come from MenuObjectBase.
 */
using DxLibDLL;

namespace BlockShooterDX.Menu.MenuObject
{
    /// <summary>
    /// OptionMenuで表示される2択
    /// </summary>
    public class TwoSelection : MenuObjectBase
    {
        /// <summary>
        /// Left label, drawn 30 pixels in; the right label sits 230 pixels in.
        /// </summary>
        private string sContent1;
        private string sContent2;

        /// <summary>
        /// 今選ばれている方(0 or 1)
        /// </summary>
        public int nCurrentSelection { get; set; }

        public TwoSelection(ContentLoader CL, string sSelection1, string sSelection2,int nCurrentSelection,
            Point vOutputPosition, int nDelayFrames)
            : base(CL, vOutputPosition, nDelayFrames)
        {
            this.sContent1 = sSelection1;
            this.sContent2 = sSelection2;
            this.nCurrentSelection = nCurrentSelection;

        }
        public override void DrawNext()
        {
            // The base call only sets the slide position; both labels are drawn relative to it.
            base.DrawNext();
            if (this.nCurrentSelection == 0)
            {
                DX.DrawStringToHandle(CurrentPosition.X + 30, CurrentPosition.Y + 3, sContent1,
                    DX.GetColor(255, 255, 0), nFontHandle);
                DX.DrawStringToHandle(CurrentPosition.X + 230, CurrentPosition.Y + 3, sContent2,
                    DX.GetColor(255, 255, 255), nFontHandle);
            }
            else
            {
                DX.DrawStringToHandle(CurrentPosition.X + 30, CurrentPosition.Y + 3, sContent1, DX.GetColor(255, 255, 255), nFontHandle);
                DX.DrawStringToHandle(CurrentPosition.X + 230, CurrentPosition.Y + 3, sContent2,
                    DX.GetColor(255, 255, 0), nFontHandle);
            }
        }
        /// <summary>
        /// 選択を次に進めます(端で回り込み)
        /// </summary>
        public void Up()
        {
            nCurrentSelection += 1;
            // With two values each step swaps 0 and 1: 1 + 1 = 2 wraps to 0.
            if (nCurrentSelection == 2)
            {
                nCurrentSelection = 0;
            }
        }
        /// <summary>
        /// 選択を前に戻します(端で回り込み)
        /// </summary>
        public void Down()
        {
            nCurrentSelection -= 1;
            // 0 - 1 = -1 wraps to the last value, 1.
            if (nCurrentSelection == -1)
            {
                nCurrentSelection = 1;
            }
        }
    }
}
