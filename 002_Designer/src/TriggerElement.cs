/*
 * Types that name what starts an action: the TriggerElement marker, a block-and-state element
 * shown in list boxes, a block-and-state holder with settable properties, and the kinds of trigger
 * explanation.
 */
using XMLSystem;
using Designer.Blocks;

namespace Designer
{
    /// <summary>
    /// アクションを起動する端子(ブロックのB/H/N/O端子、空のアクション)
    /// </summary>
    public interface TriggerElement
    {
    }

    /// <summary>
    /// ブロックのある状態を表す端子
    /// </summary>
    public class BlockTriggerElement : TriggerElement
    {
        public DefaultBlock Block { get; private set; }
        public TriggerBlockState State { get; private set; }

        public BlockTriggerElement(DefaultBlock Block, TriggerBlockState State)
        {
            this.Block = Block;
            this.State = State;
        }

        /// <summary>
        /// リストボックスに表示される名前。例:(B)(0,0)の通常ブロック1
        /// </summary>
        public override string ToString()
        {
            // The text is the state letter in parentheses before the block's own text, such as
            // "(H)" followed by the block's name.
            return "(" + State.ToString() + ")" + Block.ToString();
        }
    }

    /// <summary>
    /// 行動を起動するブロックとその状態
    /// </summary>
    public class TriggerBlock
    {
        public DefaultBlock Block { get; set; }
        public TriggerBlockState State { get; set; }
    }

    /// <summary>
    /// 起動条件の解説文の種類
    /// </summary>
    public enum TriggerExplanationType
    {
        Block,
        Action
    }
}
