/*
 * Runs one stage of play. Blocks built from the stage data start in a pending list and move to an
 * active list when their own update says so, and only active blocks take part in bar, ball, razor
 * and bomb checks. Requests to switch actions on or off are queued and applied at the start of the
 * next action pass, so the running list never changes while it is being executed. Broken blocks
 * are gathered in a set and hidden together when BlockDeleteProcess runs. ShowScoreClass shows one
 * block score that rises as it counts down over 60 updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DxLibDLL;
using BlockShooterDX.Stage.Action;
using BlockShooterDX.Stage.GameObject;
using BlockShooterDX.Design;
using BlockShooterDX.Design.SideBar;

namespace BlockShooterDX.Stage
{
    /// <summary>
    /// 現在のステージ
    /// StageBaseを継承したNormalStageクラスです。
    /// 主な動作はこのクラスで実装されます。
    /// </summary>
    public class NormalStage : StageBase, IStageElement
    {
        /// <summary>
        /// 全てのブロックのリスト
        /// </summary>
        List<BlockBase> AllBlocks;
        /// <summary>
        /// 出現させてから判定を行う必要があるブロック
        /// </summary>
        List<BlockBase> ActiveBlocks;
        /// <summary>
        /// 現在破壊されているブロック
        /// </summary>
        HashSet<BlockBase> BrokenBlockList;


        /// <summary>
        /// 全てのアクションのリスト
        /// </summary>
        List<ActionBase> AllActions;
        /// <summary>
        /// 稼働中のアクションのリスト
        /// </summary>
        List<ActionBase> ActiveActions;
        /// <summary>
        /// 次に有効にするアクションのリスト
        /// </summary>
        List<ActionBase> EnabledActions;
        /// <summary>
        /// 次に無効にするアクションのリスト
        /// </summary>
        List<ActionBase> UnabledActions;


        /// <summary>
        /// NormalStageの新規インスタンスを生成し、初期化します。
        /// </summary>
        /// <param name="CL">ContentLoaderのインスタンス</param>
        /// <param name="XMLData">XMLから読み込み済みのステージデータ</param>
        /// <param name="DesignSet">デザインセットのインスタンス</param>
        public NormalStage(ContentLoader CL, XMLSystem.XMLStage XMLData, DesignBase DesignSet) : base(CL, DesignSet)
        {
            // AllBlocks and AllActions must exist before CreateStage fills them in place, with
            // this stage passed both as the StageBase and as the owner blocks and actions report
            // to; AllBlocks ends up holding only blocks not yet activated, since
            // BlockCalculateNextProcess moves each block out once it activates.
            AllBlocks = new List<BlockBase>();
            BrokenBlockList = new HashSet<BlockBase>();
            AllActions = new List<ActionBase>();
            ActiveActions = new List<ActionBase>();
            EnabledActions = new List<ActionBase>();
            UnabledActions = new List<ActionBase>();
            // The capacity of 100 only presizes the list; it grows past that as more blocks
            // activate.
            ActiveBlocks = new List<BlockBase>(100);
                

            //ステージの作成
            StageCreator.CreateStage(this, this, CL, DesignSet.GameDesignHandle, XMLData, AllBlocks, AllActions);

            //ゴールラインの作成
            Line = new GoalLine(this, CL, DesignSet.GameDesignHandle, -XMLData.Length);
        }

        /// <summary>
        /// ステージを制御するStageManager用の処理です。
        /// 指定されたアクションを次に有効にします。
        /// </summary>
        /// <param name="Action">有効にするアクション</param>
        public void EnableAction(ActionBase Action)
        {
            // Only queues the action; ActionManageProcess moves it into ActiveActions on its next
            // run. Nothing checks for duplicates, so enabling an action that is already active
            // makes it run twice per pass.
            EnabledActions.Add(Action);
        }

        /// <summary>
        /// ステージを制御するStageManager用の処理です。
        /// 指定されたアクションを次に無効にします。
        /// </summary>
        /// <param name="Action">無効にするアクション</param>
        public void UnableAction(ActionBase Action)
        {
            // Queued like EnableAction; the later List.Remove drops one occurrence, and removing
            // an action that is not active does nothing.
            UnabledActions.Add(Action);
        }

        /// <summary>
        /// Blockクラスのインスタンス用の処理です。新規アクションをすべてリストに保存します。
        /// </summary>
        /// <param name="Action">追加するアクション</param>
        public void AddToAllActions(ActionBase Action)
        {
            // Registers the action only; it never runs until EnableAction queues it, because
            // ActiveActions is filled only from that queue.
            AllActions.Add(Action);
        }

        /// <summary>
        /// Blockクラスのインスタンス用の処理です。破壊されたブロックをリストに追加します。
        /// </summary>
        /// <param name="b">破壊されたブロック</param>
        public void AddBrokenBlock(BlockBase b)
        {
            // The HashSet ignores a block reported twice before BlockDeleteProcess clears the set.
            BrokenBlockList.Add(b);
        }


        /// <summary>
        /// Blockクラスのインスタンス用の処理です。指定されたブロックが破壊されたブロックのリストに含まれている場合、真の値を返します。
        /// </summary>
        /// <param name="b">探されるブロック</param>
        /// <returns>発見された場合、真の値、それ以外、偽の値</returns>
        public bool IsInTheBrokenBlockList(BlockBase b)
        {
            // True only between AddBrokenBlock and the next BlockDeleteProcess, which empties the
            // set.
            return BrokenBlockList.Contains(b);
        }


        /// <summary>
        /// クラス内部で使用されているActiveBlockListをゲットします。
        /// </summary>
        /// <returns>ActiveBlockList</returns>
        public List<BlockBase> GetActiveBlockList()
        {
            // Returns the live list rather than a copy, so callers see later activations and
            // removals, and any change they make affects this stage.
            return ActiveBlocks;
        }



        /// <summary>
        /// UpdateStageから呼ばれます。すべてのブロックの座標や当たり判定等を計算します。
        /// </summary>
        /// <param name="ItemData">効果中のアイテムの情報</param>
        /// <param name="fCurrentSpeed">現在の速度</param>
        protected override void BlockCalculateNextProcess(EffectiveItemData ItemData, float fCurrentSpeed)
        {
            //ActiveBlockの座標計算
            for (int i = 0; i < ActiveBlocks.Count; i++)
            {
                // A block whose update returns false leaves ActiveBlocks and is not put back in
                // AllBlocks, so it is no longer updated, judged or drawn.
                BlockBase Block = ActiveBlocks[i];
                if (!Block.CalculateNext(ItemData, fCurrentSpeed))
                {
                    ActiveBlocks.Remove(Block);
                    // Decrementing keeps i on the block that slid into the freed slot.
                    i--;
                }
            }

            //AllBlocksの座標計算
            for (int i = 0; i < AllBlocks.Count; i++)
            {
                BlockBase Block = AllBlocks[i];
                // For a pending block a true result means it should activate; it moves to
                // ActiveBlocks and is next updated there on the following call, because the first
                // loop has already run.
                if (Block.CalculateNext(ItemData, fCurrentSpeed))
                {
                    ActiveBlocks.Add(Block);
                    AllBlocks.Remove(Block);
                    i--;
                }
            }
        }

        /// <summary>
        /// UpdateStageから呼ばれます。全てのアクションの管理を行います。
        /// </summary>
        protected override void ActionManageProcess()
        {
            //アクションの追加
            foreach (ActionBase Action in EnabledActions)
            {
                // Additions are applied before removals, so an action queued both ways in one
                // pass, and not already active, ends up inactive.
                ActiveActions.Add(Action);
            }
            // Clearing stops each queued request from being applied again on later passes.
            EnabledActions.Clear();

            //アクションの削除
            foreach (ActionBase Action in UnabledActions)
            {
                ActiveActions.Remove(Action);
            }
            UnabledActions.Clear();

            //アクションの実行
            foreach (ActionBase Action in ActiveActions)
            {
                // Execute may call EnableAction or UnableAction; those calls land in the queues
                // rather than ActiveActions, so this foreach stays valid.
                Action.Execute();
            }
        }

        /// <summary>
        /// UpdateStageから呼ばれます。左ボタンが押された際の、ボム効果の範囲に含まれているブロックを特定します。
        /// </summary>
        /// <param name="rect">範囲</param>
        protected override void BombSetRangeProcess(Rectangle rect)
        {
            foreach (BlockBase Block in ActiveBlocks)
            {
                // Selection is recomputed for every active block on each call. Only blocks that
                // exist, lie in rect and still have HP above zero are marked, and every other
                // block is cleared so an earlier range does not linger.
                if ((Block.bExist) && (Block.IsExistInTheRange(rect)) && (Block.nBlockHP > 0))
                {
                    Block.bBombSelected = true;
                }
                else
                {
                    Block.bBombSelected = false;
                }
            }
        }

        /// <summary>
        /// UpdateStageから呼ばれます。ボム効果へのブロックの影響を計算します。
        /// </summary>
        protected override void BombExplodeProcess()
        {
            foreach (BlockBase Block in ActiveBlocks)
            {
                if (Block.bBombSelected)
                {
                    // Each marked block is passed -2 through EditBlockHPOutSide and then loses its
                    // mark, so it is hit once per explosion and must be reselected by
                    // BombSetRangeProcess before the next one.
                    Block.EditBlockHPOutSide(-2);
                    Block.bBombSelected = false;
                }
            }
        }

        /// <summary>
        /// UpdateStageから呼ばれます。破壊されたブロックを非表示(bExist = false)にします。
        /// </summary>
        protected override void BlockDeleteProcess()
        {
            foreach (BlockBase Block in BrokenBlockList)
            {
                // Broken blocks stay in ActiveBlocks and are only hidden here; clearing the set
                // afterwards ends their IsInTheBrokenBlockList membership.
                Block.EditExist(false);
            }

            BrokenBlockList.Clear();
        }

        /// <summary>
        /// UpdateStageから呼ばれます。バーとの当たり判定、ボールとの当たり判定を行います。
        /// </summary>
        /// <param name="ItemData">効果中のアイテムの情報</param>
        /// <param name="fCurrentSpeed">現在の速度</param>
        protected override void BlockManageProcess(EffectiveItemData ItemData, float fCurrentSpeed)
        {
            // With the Shield item in effect the bar check is skipped entirely. The bar is tested
            // before BlockCalculateNextProcess, so it sees block positions from the previous
            // update.
            if((!DesignSet.SideBar.EffectiveData.IsEffective(XMLSystem.ItemType.Shield)) && (CurrentBar.CheckBlockHit(ActiveBlocks)))
            {
                // A miss sets the state, stores 120 in nTimeLfet, empties both charges and drops
                // all bomb selections; the rest of this method still runs in the same call.
                State = StageState.Miss;
                nTimeLfet = 120;
                nBombCharge = 0;
                nRazorCharge = 0;

                //ボムの選択を解除
                foreach(BlockBase Block in ActiveBlocks)
                {
                    Block.bBombSelected = false;
                }
            }


            //ブロックの計算
            BlockCalculateNextProcess(ItemData, fCurrentSpeed);



            //ボールがあたっているかどうかの判定
            for (int Now = 0; Now < Balls.Count; Now++)
            {
                // Balls is walked by index because a ball can be removed mid-loop. A false Judge
                // result removes the ball, Now-- revisits the slot, and break stops testing that
                // ball against the remaining blocks; with no active blocks, no ball is removed
                // here.
                foreach (BlockBase Block in ActiveBlocks)
                {
                    if (!Block.Judge(Balls[Now]))
                    {
                        Balls.RemoveAt(Now);//削除
                        Now--;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// UpdateStageから呼ばれます。かみそりの当たり判定を行います。
        /// </summary>
        protected override void RazorBlockProcess()
        {
            //RazorBlockの当たり判定
            foreach (Razor rzr in RazorList)
            {
                // Only ActiveBlocks is passed, so pending blocks cannot be hit by a razor.
                rzr.BlockHit(ActiveBlocks);
            }
        }

        /// <summary>
        /// DrawStageから呼ばれます。ブロックの描画を行います。
        /// </summary>
        protected override void DrawBlockProcess()
        {
            // Pending blocks are drawn only while no block is active. For example, before the
            // first activation every block in AllBlocks is drawn, and from the update that
            // activates one onward, the remaining pending blocks are not drawn.
            if (ActiveBlocks.Count == 0)
            {
                foreach (BlockBase Block in AllBlocks)
                {
                    Block.DrawNext(DesignSet.SideBar.EffectiveData);
                }
            }
            else
            {
                //通常ブロックの描画
                foreach (BlockBase Block in ActiveBlocks)
                {
                    Block.DrawNext(DesignSet.SideBar.EffectiveData);
                }
            }
        }
    }

    /// <summary>
    /// ブロックを壊した際に表示する得点のクラスです。
    /// </summary>
    public class ShowScoreClass
    {
        int nScore; //表示する得点
        /// <summary>
        /// 表示位置
        /// </summary>
        FloatPoint Location;
        /// <summary>
        /// 残り表示時間
        /// </summary>
        int nTimeLeft;
        /// <summary>
        /// 得点に応じて色を変えます。
        /// </summary>
        int color;
        int nFontHandle;

        /// <summary>
        /// Only the font handle is set here; nTimeLeft starts at 0, so IsShowing is false until Add
        /// is called.
        /// </summary>
        public ShowScoreClass(DesignBase design)
        {
            nFontHandle = design.ScoreFontHandle;
        }

        /// <summary>
        /// 現在表示中か(nTimeLeft > 0)
        /// </summary>
        public bool IsShowing
        {
            get { return nTimeLeft > 0; }
        }

        /// <summary>
        /// ブロックを破壊した際に得点を追加します。
        /// </summary>
        /// <param name="nScore">ブロックの得点</param>
        /// <param name="Location">表示する位置</param>
        public void Add(int nScore, FloatPoint Location)
        {
            // Each Add restarts the 60-tick count and replaces the previous score and position, so
            // one instance shows only the latest score.
            nTimeLeft = 60; //表示時間の指定
            this.nScore = nScore;
            this.Location = Location;
            // Tiers by score: 5 or less grey, 6 to 10 blue, 11 to 50 light blue, 51 to 100 the
            // same blue as 6 to 10, and above 100 red; zero and negative scores fall in the grey
            // tier.
            if (nScore <= 5)
            {
                color = DX.GetColor(128, 128, 128);
            }
            else if (nScore <= 10)
            {
                color = DX.GetColor(0, 0, 255);
            }
            else if (nScore <= 50)
            {
                color = DX.GetColor(128, 128, 255);
            }
            else if (nScore <= 100)
            {
                color = DX.GetColor(0, 0, 255);
            }
            else
            {
                color = DX.GetColor(255, 0, 0);
            }
        }

        /// <summary>
        /// 表示時間の更新を行います。
        /// </summary>
        /// <returns>偽の場合、表示終了</returns>
        public bool CalcurateNext()
        {
            // Decrements before testing, so after Add it returns true 59 times and false on the
            // 60th call, when nTimeLeft reaches 0; further calls keep decrementing and keep
            // returning false.
            nTimeLeft--;

            if (nTimeLeft <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 得点の描画を行います。
        /// </summary>
        public void DrawNext()
        {
            // nTimeLeft / 2 is integer division, so the text is drawn at Location.Y when 60 ticks
            // remain and at Location.Y - 30 when 0 remain. It moves up one pixel every two ticks
            // on DX Library's downward screen y axis.
            DX.DrawStringToHandle((int)Location.X, (int)(Location.Y + (nTimeLeft / 2) - 30), nScore.ToString(), color, nFontHandle);
        }
    }
}
