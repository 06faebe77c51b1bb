/*
 * Base Form for the designer's windows, adding a public isClose flag.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Designer
{
    /// <summary>
    /// 全ウィンドウのベースクラス
    /// </summary>
    public partial class DesignerWindowBase : Form
    {
        public bool isClose = false;
    }
}
