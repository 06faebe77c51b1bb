namespace BlockShooterDX.Menu
{
    /// <summary>
    /// BlockShooterDXError を表示する際に使用するエラーの種類を表す列挙です。
    /// </summary>
    public enum ErrorEnum
    {
        /// <summary>
        /// エラーではなく、ただのメッセージとして表示します。
        /// </summary>
        NoMessage,
        /// <summary>
        /// XMLの読み込み時のエラーが発生したことを表します。
        /// </summary>
        XMLError,
        /// <summary>
        /// ステージの作成中にエラーが発生したことを表します。
        /// </summary>
        StageError,
    }

    /// <summary>
    /// メニュー画面の状態を表す列挙です。
    /// </summary>
    public enum MenuState
    {
        /// <summary>
        /// メニュー画面に入った状態を表します。
        /// </summary>
        Starting,
        /// <summary>
        /// メニュー画面を維持している状態を表します。
        /// </summary>
        Waiting,
        /// <summary>
        /// メニュー画面から出る際の状態を表します。
        /// </summary>
        Ending,
        /// <summary>
        /// ステージの作成中の状態を表します。
        /// </summary>
        Creating
    }
}
