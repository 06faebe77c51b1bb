/*
 * Holds a group of blocks, together with their actions, targets and triggers, that follows the
 * cursor while copying, moving or placing a template. Origin is the group's top-left block
 * coordinate and CurrentDrawLocation is the point the caller moves. Drawing, clearing and the
 * overlap check shift each block by the gap between the two without changing the blocks. Create
 * moves the blocks for real and hands all four sets to the Stage; Cancel returns only cut blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using XMLSystem;
using Designer.Actions;
using Designer.Blocks;

namespace Designer
{
    /// <summary>
    /// 複写・移動・テンプレート追加の間、カーソルについて動くブロック群。
    /// ブロックの左上(最小のX,Y)がカーソルの位置に来る。
    /// </summary>
    public class TemplateBlockSet
    {
        private Stage Stage;
        private HashSet<DefaultBlock> Blocks;
        private HashSet<ActionBase> Actions;
        private HashSet<ActionTarget> ActionTargets;
        private HashSet<TriggerObject> TriggerObjects;

        /// <summary>
        /// ブロック群の左上のユーザー座標
        /// </summary>
        private Point Origin;

        /// <summary>
        /// 移動中のブロックならTrue。キャンセル時に元の場所へ戻す。
        /// </summary>
        private bool bIsCut = false;

        /// <summary>
        /// 予想図を描くユーザー座標(ブロック群の左上が来る位置)
        /// </summary>
        public Point CurrentDrawLocation { get; set; }

        /// <summary>
        /// 複写：複製したブロックとその行動・対象・起動条件
        /// </summary>
        public TemplateBlockSet(Stage Stage, HashSet<DefaultBlock> Blocks, HashSet<ActionBase> Actions, HashSet<ActionTarget> ActionTargets, HashSet<TriggerObject> TriggerObjects)
        {
            this.Stage = Stage;
            this.Blocks = Blocks;
            this.Actions = Actions;
            this.ActionTargets = ActionTargets;
            this.TriggerObjects = TriggerObjects;
            // An empty set leaves Origin at (0,0).
            if (Blocks.Count > 0)
            {
                Origin = new Point(Blocks.Min(DB => DB.nLocationX), Blocks.Min(DB => DB.nLocationY));
            }
        }

        /// <summary>
        /// 移動：ステージから外したブロック。行動・対象・起動条件はステージに残っている。
        /// </summary>
        public TemplateBlockSet(Stage Stage, HashSet<DefaultBlock> Blocks)
            : this(Stage, Blocks, new HashSet<ActionBase>(), new HashSet<ActionTarget>(), new HashSet<TriggerObject>())
        {
            // Only this constructor sets bIsCut, so Cancel gives these blocks back to the Stage,
            // while copies and templates are simply dropped.
            bIsCut = true;
        }

        /// <summary>
        /// テンプレート：ステージファイルのブロック・行動・対象・起動条件
        /// </summary>
        public TemplateBlockSet(Stage Stage, XMLStage XMLData)
            : this(Stage, new HashSet<DefaultBlock>(), new HashSet<ActionBase>(), new HashSet<ActionTarget>(), new HashSet<TriggerObject>())
        {
            // Blocks are built first and actions second, because the target and trigger steps take
            // both sets to resolve their links.
            Stage.CreateBlockFromXMLData(XMLData.Blocks, Blocks);
            Stage.CreateActionFromXMLData(XMLData.Actions, Actions);
            Stage.CreateActionTargetFromXMLData(XMLData.ActionTargets, Blocks, Actions, ActionTargets);
            Stage.CreateActionTriggerFromXMLData(XMLData.Triggers, Blocks, Actions, TriggerObjects);
            // Origin is computed again here because the chained constructor saw the sets while
            // they were still empty.
            Origin = new Point(Blocks.Min(DB => DB.nLocationX), Blocks.Min(DB => DB.nLocationY));
        }

        /// <summary>
        /// 予想図を描く位置(描画座標)とブロック座標との差
        /// </summary>
        private Point GetDrawOffset()
        {
            // The offset is taken in drawing coordinates so that it can be added to each block's
            // stored location. For example, with Origin (120,40) and the draw point converting to
            // (300,100), the offset is (180,60).
            Point P = Stage.ConvertToDrawLocation(CurrentDrawLocation);
            return new Point(P.X - Origin.X, P.Y - Origin.Y);
        }

        public void DrawPreSelection(Bitmap OutputImage)
        {
            // The preview is drawn onto the output image and not the stage image, so
            // ClearPreSelection can paint the stage image back over it.
            Graphics g = Graphics.FromImage(OutputImage);
            Point P = GetDrawOffset();
            foreach (DefaultBlock DB in Blocks)
            {
                DB.DrawBlockForTemplate(g, P.X, P.Y);
            }
            g.Dispose();
        }

        /// <summary>
        /// 予想図(と重なりの印)を、ステージ画像で塗り戻して消す
        /// </summary>
        public void ClearPreSelection(Bitmap StageImage, Bitmap OutputImage)
        {
            Graphics g = Graphics.FromImage(OutputImage);
            Point P = GetDrawOffset();
            foreach (DefaultBlock DB in Blocks)
            {
                // A block is 60 by 20, and copying the same rectangle from the stage image also
                // wipes the red 59 by 19 overlap frame, which lies inside it.
                Rectangle rect = new Rectangle(DB.nLocationX + P.X, DB.nLocationY + P.Y, 60, 20);
                g.DrawImage(StageImage, rect, rect, GraphicsUnit.Pixel);
            }
            g.Dispose();
        }

        /// <summary>
        /// 今の位置に置くとステージのブロックと重なるならTrue。gがあれば重なるブロックに赤枠を描く。
        /// </summary>
        public bool IsBlockOverlap(HashSet<DefaultBlock> StageBlocks, Graphics g)
        {
            bool bOverlap = false;
            Point P = GetDrawOffset();
            foreach (DefaultBlock DB in Blocks)
            {
                // Overlap is checked in user coordinates: a block at (130,60) with Origin (100,40)
                // and draw location (200,200) lands at (230,220).
                int X = DB.nLocationX - Origin.X + CurrentDrawLocation.X;
                int Y = DB.nLocationY - Origin.Y + CurrentDrawLocation.Y;
                // Two 60 by 20 blocks overlap when their X values differ by less than 60 and their
                // Y values by less than 20, so blocks exactly 60 apart sideways touch but do not
                // overlap.
                if (StageBlocks.Any(SB => Math.Abs(SB.nLocationX - X) < 60 && Math.Abs(SB.nLocationY - Y) < 20))
                {
                    bOverlap = true;
                    // The scan does not stop at the first hit, so every overlapping block gets a
                    // frame; with g null only the result is wanted.
                    if (g != null)
                    {
                        g.DrawRectangle(Pens.Red, DB.nLocationX + P.X, DB.nLocationY + P.Y, 59, 19);
                    }
                }
            }
            return bOverlap;
        }

        /// <summary>
        /// ブロック群の左上を(X,Y)に置いて、ステージに加える
        /// </summary>
        public void Create(int X, int Y)
        {
            foreach (DefaultBlock DB in Blocks)
            {
                // Every block is shifted by the same amount, which keeps the layout, and Origin
                // then records the new top-left.
                DB.nLocationX += X - Origin.X;
                DB.nLocationY += Y - Origin.Y;
            }
            Origin = new Point(X, Y);

            // For a cut the three link sets are empty, so only the blocks come back; copies and
            // templates add all four sets.
            Stage.AddBlocks(Blocks);
            Stage.AddActions(Actions);
            Stage.AddActionTarget(ActionTargets);
            Stage.AddTriggerObject(TriggerObjects);
        }

        /// <summary>
        /// 中止。移動中のブロックは元の場所へ戻す。
        /// </summary>
        public void Cancel()
        {
            if (bIsCut)
            {
                Stage.AddBlocks(Blocks);
            }
        }
    }
}
