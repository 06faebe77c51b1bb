/*
 * Draws a menu entry as a 320-by-40 tile cut from the shared choice image with its text on top, at
 * the sliding position MenuObjectBase sets. The selected look, the lower tile with yellow text, is
 * used only while waiting, so during slide-in and slide-out the entry always shows its plain look.
 * Its text doubles as its identity through ToString.
 */
using DxLibDLL;

namespace BlockShooterDX.Menu.MenuObject
{
    /// <summary>
    /// メニューなどによく使われる文字付き四角を表示します。
    /// </summary>
    public class DefaultChoice : MenuObjectBase
    {
        /// <summary>
        /// 何行も表示したくないので、文字が一行で書ききれる長さのものを表示するのを推奨します
        /// </summary>
        protected string sContent;
        /// <summary>
        /// 背景画像のハンドル
        /// </summary>
        protected int BackgroundGraphHandle;

        public DefaultChoice(ContentLoader CL, string sContent, Point vOutputPosition, int nDelayFrames)
            : base(CL, vOutputPosition, nDelayFrames)
        {
            this.sContent = sContent;
            // All choices share the loader's one choice image; subclasses draw other parts of it.
            this.BackgroundGraphHandle = CL.ChoiceImageHandle;
        }

        public override void DrawNext()
        {
            base.DrawNext();
            // The tile is blended at 128, and blending is reset to 0 before the text, so only the
            // tile is drawn blended.
            DX.SetDrawBlendMode(1, 128);
            if (this.CurrentState == MenuState.Waiting &&
                this.bSelected == true)
            {
                DX.DrawRectGraph(CurrentPosition.X, CurrentPosition.Y, this.SelectedRectangle.X, this.SelectedRectangle.Y, this.SelectedRectangle.Width, this.SelectedRectangle.Height, BackgroundGraphHandle, 0, 0);
                DX.SetDrawBlendMode(0, 0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent,
                    DX.GetColor(255, 255, 0), nFontHandle);
            }
            else
            {
                DX.DrawRectGraph(CurrentPosition.X, CurrentPosition.Y, this.NotSelectedRectangle.X, this.NotSelectedRectangle.Y, this.NotSelectedRectangle.Width, this.NotSelectedRectangle.Height, BackgroundGraphHandle, 0, 0);
                DX.SetDrawBlendMode(0, 0);
                DX.DrawStringToHandle(CurrentPosition.X + 5, CurrentPosition.Y + 3, sContent, DX.GetColor(255, 255, 255), nFontHandle);
            }
        }

        public override string ToString()
        {
            // Stage menus use this text as the stage file name.
            return sContent;
        }

    }
}
