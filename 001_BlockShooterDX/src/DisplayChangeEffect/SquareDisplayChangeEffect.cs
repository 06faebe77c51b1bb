/*
 * Switches screens with a checkerboard wipe: the before screen is drawn whole, then each 40-pixel
 * cell shows a strip of the after screen sized by nCurrentTime against nBaseTime.
 */
using DxLibDLL;

namespace BlockShooterDX.DisplayChangeEffect {

    /// <summary>
    /// 市松模様切り替えエフェクト
    /// </summary>
    public class SquareDisplayChangeEffect : DisplayChangeEffectBase {

        /// <summary>
        /// コンストラクタ。
        /// 市松模様で表示切り替え
        /// </summary>
        /// <param name="TexturePre">切り替え前の描画を行ったスクリーン</param>
        /// <param name="TexturePost">切り替え先の描画を行ったスクリーン</param>
        /// <param name="nTime">切り替えにかける時間</param>
        public SquareDisplayChangeEffect(int TexturePre, int TexturePost, int nTime)
            : base(TexturePre, TexturePost, nTime) {
        }

        /// <summary>
        /// 表示を一枚進める
        /// </summary>
        public override void DrawNext() {
            // 背面の描画
            DX.DrawGraph(0, 0, TexturePre, DX.FALSE);
            // 市松模様で前面を描画
            for (int i = 0; i < (800 / 40); i++) {
                // 20 columns by 15 rows of 40-pixel cells cover 800x600 exactly.
                for (int j = 0; j < (600 / 40); j++) {
                    if ((i + j) % 2 == 0) {
                        // Strip height (nBaseTime - nCurrentTime) * 40 / nBaseTime uses integer
                        // math: 40 at time 0, 0 at nBaseTime; e.g. 60 and 15 give 30.
                        DX.DrawRectGraph(i * 40, j * 40, i * 40, j * 40, 40, (nBaseTime - nCurrentTime) * 40 / nBaseTime, TexturePost, DX.FALSE, DX.FALSE);
                    } else {
                        // Odd cells grow up from their bottom edge, with matching source
                        // coordinates so the strip lines up with the after screen.
                        DX.DrawRectGraph(i * 40, (j + 1) * 40 - (nBaseTime - nCurrentTime) * 40 / nBaseTime, i * 40, (j + 1) * 40 - (nBaseTime - nCurrentTime) * 40 / nBaseTime, 40, (nBaseTime - nCurrentTime) * 40 / nBaseTime, TexturePost, DX.FALSE, DX.FALSE);
                    }
                }
            }
        }
    }
}
