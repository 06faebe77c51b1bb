/*
 * Base for stage actions built from XML data. Each subclass implements Execute. TurnOn records the
 * triggering block, ball and action, registers the action with BAStage through EnableAction and
 * runs Execute straight away. TurnOff unregisters the action and calls FormatAction, which
 * restores the countdown delay so the action can be triggered again with its full delay. Most
 * subclasses only decrement nCurrentDelay on each Execute call until it reaches zero before they
 * act, and they stay registered while they wait.
 */
using System;
using System.Collections.Generic;
using BlockShooterDX.Stage.GameObject;
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public abstract class ActionBase : IDisposable
    {
        protected StageBase stage { get; private set; }
        protected IStageElement BAStage { get; private set; }
        protected BlockBase Block { get; set; }
        protected Ball ball { get; set; }
        protected ActionBase action { get; set; }
        protected List<BlockBase> TargetBlocks { get; private set; }
        public bool bIsDefault { get; set; }
        public string sActionID { get; set; }
        protected int nDefaultDelay;
        /// <summary>
        /// Counts down in subclass Execute calls; FormatAction puts it back to nDefaultDelay.
        /// </summary>
        protected int nCurrentDelay;

        protected bool bUnique { get; set; }

        public ActionBase(StageBase stage, IStageElement BAStage, XMLActionBase XMLData)
        {
            this.stage = stage;
            Block = null;
            ball = null;
            action = null;
            this.BAStage = BAStage;
            //XMLから各種データ設定
            this.bIsDefault = XMLData.IsDefault;
            this.nDefaultDelay = XMLData.nDelay;
            this.nCurrentDelay = XMLData.nDelay;
            this.sActionID = XMLData.sActionID;
            this.bUnique = XMLData.IsNativeToTheBlock;
            // A default action is enabled from construction on, without waiting for TurnOn.
            if (this.bIsDefault)
            {
                //初期使用かどうかの判定
                this.BAStage.EnableAction(this);
            }

            this.TargetBlocks = new List<BlockBase>();
        }

        //アクションが終わった後、次の演算の為に戻す
        public virtual void FormatAction()
        {
            this.nCurrentDelay = this.nDefaultDelay;
        }
        //ブロック、ステージの設定
        public void SetStage(NormalStage Stage)
        {
            this.stage = Stage;
        }
        public void AddTargetBlock(BlockBase Block)
        {
            this.TargetBlocks.Add(Block);

            // The type test is exact, so a subclass of CreateBallAction is not linked. Only a
            // unique ball action is stored on the block as its UniqueBallAction.
            if(this.GetType() == typeof(CreateBallAction) && this.bUnique)
            {
                Block.UniqueBallAction = (this as CreateBallAction);
            }
        }

        /// <summary>
        /// アクションを動かす。
        /// </summary>
        /// <param name="Block">アクションが発動したブロック。</param>
        /// <param name="ball">アクションが発動したボール。</param>
        public int TurnOn(BlockBase Block, Ball ball, ActionBase action)
        {
            // Execute reads these fields. BlankAction passes null for both the block and the ball.
            // The return value is always 0.
            this.Block = Block;
            this.ball = ball;
            this.action = action;

            this.BAStage.EnableAction(this);
            this.Execute();
            return 0;
        }

        /// <summary>
        /// アクションを止める。
        /// </summary>
        public int TurnOff()
        {
            this.BAStage.UnableAction(this);
            this.FormatAction();
            return 0;
        }
        //実行
        public abstract void Execute();

        public void Dispose()
        {
        }
    }
}
