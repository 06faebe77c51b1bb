/*
 * Holds a volume value and draws it as a row of 24 marks with the number beside it. Up and Down
 * move the value by 5 and clamp it to 0–120. The constructor stores the default as given. DrawNext
 * lets the base draw first and then paints the marks to its right.
 */
using DxLibDLL;

namespace BlockShooterDX.Menu.MenuObject
{
    public class VolumeSelector:MenuObjectBase
    {
        public int nCurrentValue
        {
            get;
            private set;
        }

        public VolumeSelector(ContentLoader CL, int nDefaultValue, Point vOutputPosition, int nDelayFrames)
            :base(CL,vOutputPosition,nDelayFrames)
        {
            nCurrentValue = nDefaultValue;
        }

        public override void DrawNext()
        {
            base.DrawNext();

            // Each mark stands for 5 units: mark a is filled once the value reaches a*5, so a
            // value of 60 fills marks 1–12 and shows dashes for 13–24. Marks are 20 pixels apart,
            // starting 100 pixels right of the position.
            for (var a = 1; a <= 24; a++)
            {
                if (nCurrentValue >= a * 5)
                {
                    DX.DrawStringToHandle(
                    (CurrentPosition.X + 100 + 20 * (a - 1)),
                    CurrentPosition.Y + 3,
                    "O",
                    DX.GetColor(255, 255, 0),
                    nFontHandle);
                }
                else
                {
                    DX.DrawStringToHandle(
                    (CurrentPosition.X + 100 + 20 * (a - 1)),
                    CurrentPosition.Y + 3,
                    "-",
                    DX.GetColor(255, 255, 0),
                    nFontHandle);
                }
            }
            // The number itself sits 30 pixels right of the position, to the left of the mark row.
            DX.DrawStringToHandle(
            (CurrentPosition.X + 30),
            CurrentPosition.Y + 3,
            nCurrentValue.ToString(),
            DX.GetColor(255, 255, 0),
            nFontHandle);
        }

        public void Up()
        {
            nCurrentValue += 5;

            // 120 fills all 24 marks. A default above it, such as 123, becomes 128 and is then
            // clamped to 120 on the first Up.
            if (nCurrentValue > 120)
            {
                nCurrentValue = 120;
            }
        }

        public void Down()
        {
            nCurrentValue -= 5;
            if (nCurrentValue < 0)
            {
                nCurrentValue = 0;
            }
        }
    }
}
