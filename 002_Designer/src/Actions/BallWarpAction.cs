/*
 * Defines a ball-warp action that opens its own dialog, lists itself with a "[移]" prefix plus the
 * base and target text, exports its shared settings to an XMLBallWarpAction, and clones through
 * its copy constructor.
 */
using System;
using XMLSystem;
namespace Designer.Actions
{
  public class BallWarpAction : ActionBase
  {
    public BallWarpAction(Stage stage, bool bUnique)
      : base(stage, bUnique)
    {
    }
    public BallWarpAction(Stage stage, XMLBallWarpAction XMLData)
      : base(stage, XMLData)
    {
    }

    //コピー
    public BallWarpAction(BallWarpAction Action)
      : base(Action)
    {
    }

    public override void ShowDialog()
    {
      using (BallWarpActionForm Form = new BallWarpActionForm(stage, this))
        Form.ShowDialog();
    }

    public override string ToString()
    {
      return "[移]"+base.ToString() + base.GetTargetString();
    }

    public override XMLActionBase GetXMLData(string sActionID)
    {
      XMLBallWarpAction action = new XMLBallWarpAction();
      action.IsDefault = IsDefault;
      action.IsNativeToTheBlock = IsNativeToTheBlock;
      action.sActionID = sActionID;
      action.nDelay = nDelay;

      // Besides filling the XML record, the passed ID is also stored on this action, so every
      // export overwrites its sActionID.
      this.sActionID = sActionID;

      return action;
    }

    //コピー用クローン
    public override ActionBase Clone()
    {
      return new BallWarpAction(this);
    }
  }
}
