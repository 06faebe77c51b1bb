/*
 * Lets blocks and actions reach the stage that owns them: reading its active block list, queuing
 * actions to enable or disable, registering actions, and marking or checking broken blocks.
 */
using System.Collections.Generic;
using DxLibDLL;
using BlockShooterDX;
using BlockShooterDX.Stage.Action;
using BlockShooterDX.Stage.GameObject;

namespace BlockShooterDX.Stage
{
    /// <summary>
    /// ブロック、アクションの所属先となるインターフェースです。
    /// </summary>
    public interface IStageElement
    {
        List<BlockBase> GetActiveBlockList();
        void EnableAction(ActionBase Action);
        void UnableAction(ActionBase Action);
        void AddToAllActions(ActionBase Action);
        bool IsInTheBrokenBlockList(BlockBase b);
        void AddBrokenBlock(BlockBase b);
    }
}
