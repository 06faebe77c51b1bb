namespace BlockShooterDX.Stage
{
    /// <summary>
    /// ゲーム画面の状態を表す列挙です。
    /// </summary>
    public enum StageState
    {
        /// <summary>
        /// ゲーム開始直前を意味します。
        /// </summary>
        ShowReady,
        /// <summary>
        /// プレイ中を意味します。
        /// </summary>
        Playing,
        /// <summary>
        /// ゲームクリアを意味します。
        /// </summary>
        GameClear,
        /// <summary>
        /// ミスを意味します。
        /// </summary>
        Miss,
        /// <summary>
        /// ゲームオーバーを意味します。
        /// </summary>
        GameOver
    }
}
