/*
 * Cross-fades two pre-rendered screens: each DrawNext call draws the before screen opaque, then
 * alpha-blends the after screen over it with a strength set by the base class's nCurrentTime
 * against nBaseTime.
 */
using DxLibDLL;

namespace BlockShooterDX.DisplayChangeEffect {

    /// <summary>
    /// フェード切り替えエフェクト
    /// </summary>
    public class FadeDisplayChangeEffect : DisplayChangeEffectBase {

        /// <summary>
        /// コンストラクタ。
        /// フェードで表示切り替え
        /// </summary>
        /// <param name="TexturePre">切り替え前の描画を行ったスクリーン</param>
        /// <param name="TexturePost">切り替え先の描画を行ったスクリーン</param>
        /// <param name="nTime">切り替えにかける時間</param>
        public FadeDisplayChangeEffect(int TexturePre, int TexturePost, int nTime)
            : base(TexturePre, TexturePost, nTime) {
        }

        /// <summary>
        /// 表示を一枚進める
        /// </summary>
        public override void DrawNext() {
            // 背面の描画
            DX.DrawGraph(0, 0, TexturePre, DX.FALSE);
            // アルファ値を変動させながらもう片方の描画
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, (int)(255f * (1f - (float)nCurrentTime / (float)nBaseTime)));
            // Alpha is 255 when nCurrentTime is 0 and 0 when it reaches nBaseTime, truncated to
            // int; e.g. nBaseTime 60, nCurrentTime 15 gives 191.
            DX.DrawGraph(0, 0, TexturePost, DX.FALSE);
            // ブレンド設定をもとに戻す
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        }
    }
}
