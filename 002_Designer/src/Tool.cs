/*
 * Small helpers shared by the Designer forms: building a set, opening the edit dialog for a list
 * box's selection, and checking text for an unsigned whole number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Designer
{
    /// <summary>
    /// フォーム間で共通に使う処理
    /// </summary>
    public static class Tool
    {
        public static HashSet<T> ToHashSet<T>(IEnumerable<T> Source)
        {
            return new HashSet<T>(Source);
        }

        /// <summary>
        /// リストボックスで選ばれている要素のダイアログを開く。ブロックの端子ならそのブロックのもの。
        /// </summary>
        public static void ShowDialog(DesignerWindowBase Form, ListBox ListBox)
        {
            object Item = ListBox.SelectedItem;
            // A block's state row opens its block's dialog, and no selection or an item that
            // cannot be edited does nothing.
            if (Item is BlockTriggerElement)
            {
                Item = (Item as BlockTriggerElement).Block;
            }
            if (Item is IDesignerElement)
            {
                Form.ShowWindow(Item as IDesignerElement);
            }
        }

        /// <summary>
        /// 半角数字だけでint型に収まる(0以上の)整数ならtrue
        /// </summary>
        public static bool IsIntValid(string S)
        {
            int n;
            // Digits only, so "-1", " 5" and "" fail; TryParse then also refuses values beyond
            // int.MaxValue such as "3000000000".
            return S.Length > 0 && S.All(c => c >= '0' && c <= '9') && int.TryParse(S, out n);
        }
    }
}
