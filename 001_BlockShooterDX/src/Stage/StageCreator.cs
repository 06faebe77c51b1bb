/*
 * Builds a stage's runtime objects from parsed XML data in a fixed order. Blocks are created and
 * given Left/Right and Top/Down links, actions are created by exact XML type, and every action is
 * formatted. Only then are action targets and triggers wired through ID lookups. The lists passed
 * in are filled in place, and the result is true only if every step ran without an exception; on
 * failure the lists keep whatever was added before it.
 */
using System;
using System.Collections.Generic;
using DxLibDLL;
using BlockShooterDX.Stage.GameObject;
using BlockShooterDX.Stage.Action;

namespace BlockShooterDX.Stage
{
    public static class StageCreator
    {
        /// <summary>
        /// ステージを作成します。すべてのブロックとアクションを作成し、リストに入れた後、参照を行います。
        /// </summary>
        /// <param name="Stage">ステージクラスを継承した基底クラスのインスタンス</param>
        /// <param name="BAStage">ブロック、アクションの所属先</param>
        /// <param name="CL">ContentLoaderのインスタンス</param>
        /// <param name="DesignHandle">デザインのハンドル</param>
        /// <param name="XMLData">ステージのXMLデータ</param>
        /// <param name="AllBlocks">すべてのブロックのリスト</param>
        /// <param name="AllActions">すべてのアクションのリスト</param>
        /// <returns>処理が成功した場合、true</returns>
        public static bool CreateStage(StageBase Stage, IStageElement BAStage, ContentLoader CL, int DesignHandle, XMLSystem.XMLStage XMLData, List<BlockBase> AllBlocks, List<ActionBase> AllActions)
        {
            bool bResult;
            try
            {
                foreach (XMLSystem.XMLBlock xBlock in XMLData.Blocks)
                {
                    // Blocks are linked as they are appended, so neighbour checks only look
                    // backwards at blocks earlier in XML order.
                    BlockBase Block = new BlockBase(Stage, CL, DesignHandle, BAStage, xBlock);
                    AllBlocks.Add(Block);

                    // Left/Right links join a block only to the entry just before it, when both
                    // share Y and the new one is exactly 60 further right. For example, (120, 0)
                    // then (180, 0) link, but the same pair separated by another block in the XML
                    // does not.
                    if (AllBlocks.Count > 1)
                    {
                        if ((Block.fLocationY == AllBlocks[AllBlocks.Count - 2].fLocationY) && (Block.fLocationX - 60 == AllBlocks[AllBlocks.Count - 2].fLocationX))
                        {
                            Block.LeftBlock = AllBlocks[AllBlocks.Count - 2];
                            AllBlocks[AllBlocks.Count - 2].RightBlock = Block;
                        }
                    }

                    // Scans earlier blocks from newest back, testing each candidate's Y gap before
                    // its X. The scan stops at the list start or at the first block whose Y
                    // exceeds the new block's by more than 20. Each earlier block in that run with
                    // the same X gets the new block as TopBlock, and DownBlock is overwritten per
                    // match, ending at the oldest match. Example: new (60, -40) after (120, -40),
                    // (60, -20), (0, 0): (60, -20) links, then 0 - (-40) = 40 > 20 stops the scan.
                    int i = 1;
                    while (true)
                    {
                        // The first step (i = 1) is the new block itself, which is no neighbour.
                        if (i > 1 && AllBlocks[AllBlocks.Count - i].fLocationX == Block.fLocationX)
                        {
                            AllBlocks[AllBlocks.Count - i].TopBlock = Block;
                            Block.DownBlock = AllBlocks[AllBlocks.Count - i];
                        }

                        // i++ moves to the next older candidate. The Count < i test comes first in
                        // the following ||, so no index before the list start is read, and for the
                        // very first block the loop ends at once with i at 2.
                        i++;

                        // The scan ends after the first block in the list.
                        if (AllBlocks.Count < i || AllBlocks[AllBlocks.Count - i].fLocationY - Block.fLocationY > 20)
                        {
                            break;
                        }
                    }
                }

                foreach (XMLSystem.XMLActionBase xAction in XMLData.Actions)
                {
                    // Types are compared exactly with GetType, so a subclass of these XML types,
                    // or any type not listed, is skipped without error and produces no action.
                    if (xAction.GetType() == typeof(XMLSystem.XMLCreateBallAction))
                    {
                        AllActions.Add(new CreateBallAction(Stage, BAStage, xAction as XMLSystem.XMLCreateBallAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLLinearMovementAction))
                    {
                        AllActions.Add(new LinearMovementAction(Stage, BAStage, xAction as XMLSystem.XMLLinearMovementAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLCreateItemAction))
                    {
                        AllActions.Add(new CreateItemAction(Stage, BAStage, xAction as XMLSystem.XMLCreateItemAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLBombAction))
                    {
                        AllActions.Add(new BombAction(Stage, BAStage, xAction as XMLSystem.XMLBombAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLBallWarpAction))
                    {
                        AllActions.Add(new BallWarpAction(Stage, BAStage, xAction as XMLSystem.XMLBallWarpAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLDeleteBlockAction))
                    {
                        AllActions.Add(new DeleteBlockAction(Stage, BAStage, xAction as XMLSystem.XMLDeleteBlockAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLRegenerateBlockAction))
                    {
                        AllActions.Add(new RegenerateBlockAction(Stage, BAStage, xAction as XMLSystem.XMLRegenerateBlockAction));
                    }
                    else if (xAction.GetType() == typeof(XMLSystem.XMLBlankAction))
                    {
                        AllActions.Add(new BlankAction(Stage, BAStage, xAction as XMLSystem.XMLBlankAction));
                    }
                }

                // FormatAction runs on every entry in AllActions once all XML actions are created,
                // before any target block or trigger is attached.
                foreach (ActionBase Action in AllActions)
                {
                    Action.FormatAction();
                }

                BlockBase targetBlock = null;
                ActionBase targetAction = null;

                // Each pair is wired only when both IDs resolve; an unknown ID drops the pair
                // silently. Lookups are linear and take the first match, so when IDs are
                // duplicated, later blocks or actions with the same ID are never targeted.
                foreach (XMLSystem.XMLActionTarget at in XMLData.ActionTargets)
                {
                    targetBlock = null;
                    targetAction = null;

                    targetBlock = SearchBlockByID(at.sBlockID, AllBlocks);
                    targetAction = SearchActionByID(at.sActionID, AllActions);
                    if ((targetBlock != null) && (targetAction != null))
                    {
                        targetAction.AddTargetBlock(targetBlock);
                    }
                }

                // A trigger is skipped entirely when its target action ID does not resolve.
                foreach (XMLSystem.XMLTrigger t in XMLData.Triggers)
                {
                    targetBlock = null;
                    targetAction = null;

                    targetAction = SearchActionByID(t.sTargetActionID, AllActions);
                    if (targetAction != null)
                    {
                        if (t.GetType() == typeof(XMLSystem.XMLBlockTrigger))
                        {
                            targetBlock = SearchBlockByID((t as XMLSystem.XMLBlockTrigger).sTriggerBlockID, AllBlocks);
                            if(targetBlock == null)
                            {
                                continue;
                            }

                            // A TriggerType other than B, H or N attaches nothing.
                            switch ((t as XMLSystem.XMLBlockTrigger).TriggerType)
                            {
                                case XMLSystem.TriggerBlockState.B:
                                    targetBlock.AddBreakByBallAction(targetAction);
                                    break;
                                case XMLSystem.TriggerBlockState.H:
                                    targetBlock.AddBallHitAction(targetAction);
                                    break;
                                case XMLSystem.TriggerBlockState.N:
                                    targetBlock.AddBreakNotByBallHitAction(targetAction);
                                    break;
                            }
                        }
                        else if (t.GetType() == typeof(XMLSystem.XMLActionTrigger))
                        {
                            ActionBase triggerAction = null;

                            triggerAction = SearchActionByID((t as XMLSystem.XMLActionTrigger).sTriggerActionID, AllActions);
                            // Only a trigger action that is exactly a BlankAction can forward to
                            // other actions; with any other type, the trigger is ignored.
                            if ((triggerAction != null) && (triggerAction.GetType() == typeof(BlockShooterDX.Stage.Action.BlankAction)))
                            {
                                (triggerAction as BlockShooterDX.Stage.Action.BlankAction).AddTargetAction(targetAction);
                            }
                        }
                    }
                }

                bResult = true;
            }
            catch
            {
                // Any exception while building makes the result false; objects added before it
                // stay in AllBlocks and AllActions.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// 参照設定のために、IDでブロックを検索する処理です。
        /// </summary>
        /// <param name="sID">検索するID</param>
        /// <param name="AllBlocks">検索対象のブロックのリスト</param>
        /// <returns>発見された場合、対象とするブロック。それ以外の場合、null</returns>
        private static BlockBase SearchBlockByID(string sID, List<BlockBase> AllBlocks)
        {
            // Walks the list in order and returns the first block whose sID equals sID by string
            // value, or null when none matches or the list is empty.
            BlockBase targetBlock = null;
            foreach (BlockBase Block in AllBlocks)
            {
                if (Block.sID == sID)
                {
                    targetBlock = Block;
                    break;
                }
            }

            return targetBlock;
        }

        /// <summary>
        /// 参照設定のために、IDでアクションを検索する処理です。
        /// </summary>
        /// <param name="sID">検索するID</param>
        /// <param name="AllActions">検索対象のアクションのリスト</param>
        /// <returns>発見された場合、対象とするアクション。それ以外の場合、null</returns>
        private static ActionBase SearchActionByID(string sID, List<ActionBase> AllActions)
        {
            // Same first-match linear search as SearchBlockByID, over action IDs.
            ActionBase targetAction = null;
            foreach (ActionBase Action in AllActions)
            {
                if (Action.sActionID == sID)
                {
                    targetAction = Action;
                    break;
                }
            }

            return targetAction;
        }
    }
}
