using System.ComponentModel;
using System.Windows.Forms;

namespace Designer
{
  public partial class DesignerWindowBase : Form
  {
    protected bool bForbitReviseData;    //データの更新を禁止するかどうか

    public DesignerWindowBase()
    {
      InitializeComponent();
    }

    //データの更新(描画用)
    public virtual void ReviseData() { }

    //入力チェック
    public virtual bool IsValid()
    {
      return true;
    }

    //データの更新(計算用)
    public virtual void UpDate()
    {
    }

    public void ShowWindow(IDesignerElement Element)
    {
      if (IsValid())
      {
        UpDate();//データの更新(計算用)
        Element.ShowDialog();  //入力ダイアログを表示
        ReviseData();//ダイアログが閉じたので、データの更新(描画用)
      }
    }

    /// <summary> 
    /// 必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DesignerWindowBase
      // 
      this.ClientSize = new System.Drawing.Size(284, 262);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "DesignerWindowBase";
      this.ShowInTaskbar = false;

      this.ResumeLayout(false);
    }
  }
}
