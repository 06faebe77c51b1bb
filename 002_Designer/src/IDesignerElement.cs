namespace Designer
{
    /// <summary>
    /// 編集ダイアログを持つ要素(ブロック・アクション)のインターフェース
    /// </summary>
    public interface IDesignerElement
    {
        /// <summary>
        /// 要素の編集ダイアログを表示する
        /// </summary>
        void ShowDialog();
    }
}
