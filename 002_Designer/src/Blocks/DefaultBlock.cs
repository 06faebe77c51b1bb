/*
 * A placeable designer block with a type, a strength, an ID and four trigger terminals that every
 * instance gets. It can be built fresh on a Stage, copied from another block, or restored from an
 * XMLBlock. Only the fresh path registers the built-in action for ball, item and bomb types,
 * wiring it to the block's B and N terminals. GetXMLData writes the block out and records the ID
 * it was saved under. ShowDialog opens the editor matching the type, and ShowExplanation lists the
 * strength plus every Stage action that targets the block.
 */
using System;
using System.Linq;
using System.Text;
using Designer.Actions;
using System.Drawing;
using XMLSystem;

namespace Designer.Blocks
{
    public class DefaultBlock : BlockBase , IDesignerElement, IComparable
    {


        /// <summary>
        /// このインスタンスの耐久度を示す値を取得/設定します。
        /// </summary>
        public int nBlockHP
        {
            get;
            set;
        }
 
        /// <summary>
        /// このインスタンスブロックの種類を表す値を取得/設定します。
        /// </summary>
        public BlockType Type
        {
            get;
            set;
        }

        /// <summary>
        /// このブロックが（このブロックにとっての)半壊の状態になったときに発火できる端子です。
        /// </summary>
        public TriggerElement HTriggerElement
        {
            get;
            private set;
        }

        /// <summary>
        /// このブロックが無の状態になったときに発火できる端子です。
        /// </summary>
        public TriggerElement BTriggerElement
        {
            get;
            private set;
        }

        /// <summary>
        /// このブロックが有効の状態になったときに発火できる端子です。
        /// </summary>
        public TriggerElement NTriggerElement
        {
            get;
            private set;
        }

        /// <summary>
        /// このブロックを起動できる端子です。
        /// </summary>
        public TriggerElement OTriggerElement
        {
            get;
            private set;
        }

        /// <summary>
        /// 生成したブロックに紐づけるIDを取得します
        /// </summary>
        public string sBlockID
        {
            // Starts as "No ID" from CommonInitializeFunc; only the XML constructor and GetXMLData
            // replace it.
            get;
            private set;
        }

        /// <summary>
        /// Copies location, image sheet and type, with the sprite row derived as type value times
        /// 20 (a type value of 3 gives y 60). The ID resets to "No ID", and no actions are
        /// registered for the copy.
        /// </summary>
        public DefaultBlock(DefaultBlock Block) : base(Block.Stage, Block.nLocationX, Block.nLocationY, Block.BlockImages, ((int)Block.Type * 20))
        {
            CommonInitializeFunc();

            this.Type = Block.Type;
            // Types from ItemBlock upward get a strength of 2; lower types use their own numeric
            // value, so SolidBlock must sit at 0 to get the unbreakable strength that
            // ShowExplanation reports.
            if ((int)this.Type >= (int)BlockType.ItemBlock)
            {
                this.nBlockHP = 2;
            }
            else
            {
                this.nBlockHP = (int)Block.Type;
            }
        }

        /// <summary>
        /// Used when placing a new block: besides setting strength the same way as the copy
        /// constructor, it creates the type's default action on the Stage.
        /// </summary>
        public DefaultBlock(Stage Stage, int nLocationX, int nLocationY, Bitmap BlockImages, BlockType Type)
            : base(Stage, nLocationX, nLocationY, BlockImages,((int)Type * 20))
            {
                CommonInitializeFunc();

                this.Type = Type;
                if ((int)Type >= (int)BlockType.ItemBlock)
                {
                    this.nBlockHP = 2;
                }
                else
                {
                    this.nBlockHP = (int)Type;
                }

                if (this.Type == BlockType.BallBlock1 || this.Type == BlockType.BallBlock2 || this.Type == BlockType.BallBlock3)
                {
                    CreateBallAction A = new CreateBallAction(this.Stage, true);
                    // The ball count is the type's offset from BallBlock1 plus one, so BallBlock1
                    // yields 1.
                    A.nNumberOfBalls = (int)this.Type-(int)BlockType.BallBlock1+1;
                    // Each branch registers in the same order: this block as the action's target,
                    // then the B and N terminals as triggers, then the action itself on the Stage.
                    this.Stage.AddActionTarget(A , this);
                    this.Stage.AddTriggerObject(A, this.BTriggerElement);
                    this.Stage.AddTriggerObject(A, this.NTriggerElement);
                    this.Stage.AddAction(A);
                }
                else if(this.Type == BlockType.ItemBlock)
                {
                    CreateItemAction A = new CreateItemAction(this.Stage, true);
                    this.Stage.AddActionTarget(A, this);
                    this.Stage.AddTriggerObject(A, this.BTriggerElement);
                    this.Stage.AddTriggerObject(A, this.NTriggerElement);
                    this.Stage.AddAction(A);
                }
                else if (this.Type == BlockType.BombBlock)
                {
                    BombAction A = new BombAction(this.Stage, true);
                    A.nRange = 30;
                    this.Stage.AddActionTarget(A, this);
                    this.Stage.AddTriggerObject(A, this.BTriggerElement);
                    this.Stage.AddTriggerObject(A, this.NTriggerElement);
                    this.Stage.AddAction(A);
                }
            }

        /// <summary>
        /// Restores strength, type and ID straight from the saved data, bypassing the type-based
        /// strength rule and creating no actions.
        /// </summary>
        public DefaultBlock(Stage Stage ,XMLBlock XMLData , Bitmap BlockImages) 
            : base(Stage , XMLData.X, XMLData.Y, BlockImages, ((int)XMLData.Type * 20))
        {
            CommonInitializeFunc();

            this.nBlockHP = XMLData.nBlockHP;
            this.Type = XMLData.Type;
            this.sBlockID = XMLData.sBlockID;
        }

        /// <summary>
        /// Every constructor calls this first, so the terminals exist before any action is wired to
        /// them. A block loaded from XML briefly holds "No ID" until its saved ID is assigned.
        /// </summary>
        private void CommonInitializeFunc()
        {
            HTriggerElement = new BlockTriggerElement(this, TriggerBlockState.H);
            BTriggerElement = new BlockTriggerElement(this, TriggerBlockState.B);
            NTriggerElement = new BlockTriggerElement(this, TriggerBlockState.N);
            OTriggerElement = new BlockTriggerElement(this, TriggerBlockState.O);

            this.sBlockID = "No ID";
        }

        /// <summary>
        /// All three ball types share BallBlockForm; every type without its own case, including
        /// solid and normal blocks, falls back to DefaultBlockForm.
        /// </summary>
        public override void ShowDialog()
        {
            DefaultBlockForm B = null;
            switch (this.Type)
            {
                case BlockType.BallBlock1:
                case BlockType.BallBlock2:
                case BlockType.BallBlock3:
                    B = new BallBlockForm(this.Stage, this);
                    break;
                case BlockType.ItemBlock:
                    B = new ItemBlockForm(this.Stage, this);
                    break;
                case BlockType.BombBlock:
                    B = new BombBlockForm(this.Stage, this);
                    break;
                default:
                    B = new DefaultBlockForm(this.Stage, this);
                    break;
            }
            B.ShowBlockProperties();
        }

        /// <summary>
        /// 名前を表示する文字列を返します。
        /// </summary>
        /// <returns>名前を表示する文字列</returns>
        public override string ToString()
        {            
            // For example, a DefaultBlock1 at (120, 40) gives "(120,40)の通常ブロック1".
            return "(" + this.nLocationX.ToString() + "," + this.nLocationY.ToString() + ")の" + BlockTypeToString(this.Type);
        }

        public static string BlockTypeToString(BlockType Type)
        {
            switch (Type)
            {
                case BlockType.SolidBlock:
                    return "破壊不能ブロック";
                case BlockType.DefaultBlock1:
                    return "通常ブロック1";
                case BlockType.DefaultBlock2:
                    return "通常ブロック2";
                case BlockType.DefaultBlock3:
                    return "通常ブロック3";
                case BlockType.DefaultBlock4:
                    return "通常ブロック4";
                case BlockType.DefaultBlock5:
                    return "通常ブロック5";
                case BlockType.DefaultBlock6:
                    return "通常ブロック6";
                case BlockType.DefaultBlock7:
                    return "通常ブロック7";
                case BlockType.DefaultBlock8:
                    return "通常ブロック8";
                case BlockType.ItemBlock:
                    return "アイテムブロック";
                case BlockType.BombBlock:
                    return "ボムブロック";
                case BlockType.SwitchBlock:
                    return "スイッチブロック";
                case BlockType.BallBlock1:
                    return "ボールブロック1";
                case BlockType.BallBlock2:
                    return "ボールブロック2";
                case BlockType.BallBlock3:
                    return "ボールブロック3";
                case BlockType.WarpBlock:
                    return "ワープブロック";
                // Types without a case here produce an empty name.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Besides building the record, this overwrites the block's own sBlockID with the given
        /// one, so after a save the block reports the ID it was written under.
        /// </summary>
        public XMLBlock GetXMLData(string sBlockID)
        {
            XMLBlock XBlock = new XMLBlock();
            XBlock.nBlockHP = this.nBlockHP;
            XBlock.sBlockID = sBlockID;
            XBlock.X = this.nLocationX;
            XBlock.Y = this.nLocationY;
            XBlock.Type = this.Type;

            this.sBlockID = sBlockID;

            return XBlock;
        }

        /// <summary>
        /// The copy keeps this block's strength; its ID is stamped at the next save like any other.
        /// </summary>
        public DefaultBlock Clone()
        {
            // The object initializer runs after the copy constructor, replacing its type-based
            // strength with this block's current value.
            return new DefaultBlock(this) { nBlockHP = this.nBlockHP };
        }

        /// <summary>
        /// Orders by Y descending, then X ascending. For example, a block at (10, 40) sorts before
        /// one at (50, 20) because 40 &gt; 20, and at equal Y (10, 40) sorts before (50, 40). Only
        /// objects of exactly type DefaultBlock are compared; anything else makes this block sort
        /// first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj.GetType() == typeof(DefaultBlock))
            {
                if(this.nLocationY > (obj as DefaultBlock).nLocationY)
                {
                    return -1;
                }
                else if(this.nLocationY == (obj as DefaultBlock).nLocationY)
                {
                    if (this.nLocationX < (obj as DefaultBlock).nLocationX)
                    {
                        return -1;
                    }
                    else if (this.nLocationX > (obj as DefaultBlock).nLocationX)
                    {
                        return 1;
                    }
                    return 0;
                }
                return 1;
            }
            return -1;
        }

        public string ShowExplanation()
        {
            StringBuilder Str = new StringBuilder();
            Str.Append(BlockTypeToString(this.Type));
            // A strength of 0 is shown as unbreakable rather than as a number.
            if (this.nBlockHP == 0)
            {
                Str.Append("(強度：破壊不能)\n");
            }
            else
            {
                Str.Append("(強度：" + this.nBlockHP.ToString() + ")\n");
            }

            // Each action that Stage.SearchActionTarget returns for this block appends its own
            // explanation text, given this block as context.
            foreach (ActionBase A in this.Stage.SearchActionTarget(this))
            {
                Str.Append(A.ShowExplanation(this));
            }

            return Str.ToString();
        }
    }
}
