namespace Designer
{
    /// <summary>
    /// Stage上のマウス操作の状態
    /// </summary>
    public enum MouseState
    {
        /// <summary>
        /// Creating is the state in which a TemplateBlockSet follows the cursor.
        /// </summary>
        Default,    //通常
        Creating,   //複写・移動・テンプレートのブロックがカーソルについている
        DragMove,   //選択ブロックを押している
        DragSelect  //範囲選択中
    }
}
