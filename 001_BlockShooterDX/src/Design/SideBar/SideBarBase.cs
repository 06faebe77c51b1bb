/*
 * Keeps the player's score, life, bomb and razor counts and the collected items for the right-hand
 * panel, and draws that panel each frame. The counts are floats so that items can add halves and
 * quarters, while the Reduce methods spend only whole units. AddItem sorts each collected item:
 * counter items raise a float, and the other kinds add a SideBarItem entry unless one for the same
 * item is still showing or waiting. Subclasses decide where items are placed through WhereItemGo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DxLibDLL;
using BlockShooterDX.Stage.GameObject;

namespace BlockShooterDX.Design.SideBar
{
    public abstract class SideBarBase : IDisposable
    {
        /// <summary>
        /// The source is the 200×600 strip at x=400 of the design texture; the destination is the
        /// panel area from x 600 to 800 and y 0 to 600.
        /// </summary>
        Rectangle SrcSideBarPosition, DestSideBarPosition;
        protected int DesignTextureHandle;
        /// <summary>
        /// 今取っているアイテムリスト
        /// </summary>
        protected List<Item> ItemList { get; private set; }
        protected List<SideBarItem> SideBarItemList { get; private set; }

        /// <summary>
        /// 登録されているスコアのデータ
        /// </summary>
        public int nScore;

        /// <summary>
        /// スコアを足す
        /// </summary>
        public void AddScore(int nScore)
        {
            this.nScore += nScore;
        }

        public float fLife { get; protected set; }
        public float fBomb { get; protected set; }
        public float fRazor { get; protected set; }

        /// <summary>
        /// Set when the background is exactly 200 pixels high, the tile height used by the flowing
        /// backgrounds.
        /// </summary>
        bool bFlow;
        int BackTextureHandle { get; set; }
        /// <summary>
        /// Scroll offset kept between -200 and 0 by CalculateNext, which wraps it by one tile
        /// height.
        /// </summary>
        float fCurrentLocation = -200f;

        public SideBarBase(int DesignTextureHandle, int BGTextureHandle)
        {
            this.BackTextureHandle = BGTextureHandle;
            int BackgroundTextureWidth;
            int BackgroundTextureHeight;
            // The background handle is measured here only to decide bFlow.
            DX.GetGraphSize(BGTextureHandle, out BackgroundTextureWidth, out BackgroundTextureHeight);
            if (BackgroundTextureHeight == 200)
            {
                this.bFlow = true;
            }
            this.DesignTextureHandle = DesignTextureHandle;
            this.ItemList = new List<Item>();
            this.SideBarItemList = new List<SideBarItem>();

            // Each counter starts at 2.
            this.fLife = 2;
            this.fBomb = 2;
            this.fRazor = 2;

            this.EffectiveData = new EffectiveItemData();

            SrcSideBarPosition = new Rectangle(400, 0, 200, 600);
            DestSideBarPosition = new Rectangle(600, 0, 200, 600);
        }

        public EffectiveItemData EffectiveData { get; private set; }

        public virtual void CalculateNext(float fGameSpeed)
        {
            {
                // Example: at -10 with speed 15 the value reaches 5, which is 0 or more, so 200 is
                // subtracted to give -195.
                fCurrentLocation += fGameSpeed;
                if (fCurrentLocation >= 0)
                {
                    fCurrentLocation -= 200;
                }
            }
        }

        public virtual void DrawNext(int nRazorCharge, int nBombCharge)
        {

            //画像貼り付け

            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, 128);
            // Darkens the panel with a half-transparent black box (alpha 128 of 255); blending is
            // then reset so later draws are unaffected.
            DX.DrawBox(600, 0, 800, 600, DX.GetColor(0, 0, 0), DX.TRUE);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);

            // Copies the panel strip from the design texture over the darkened box, with
            // transparency on and no flipping.
            DX.DrawRectGraph(DestSideBarPosition.X, DestSideBarPosition.Y, SrcSideBarPosition.X, SrcSideBarPosition.Y, SrcSideBarPosition.Width, SrcSideBarPosition.Height, this.DesignTextureHandle, DX.TRUE, DX.FALSE);
        }

        /// <summary>
        /// ボム潰れないならTrueでおくれ。
        /// </summary>
        public bool ReduceBomb()
        {
            //小数点が切れちゃうから、ここで判定。
            if (this.fBomb >= 1)
            {
                // Only a whole unit is spent: 1.75 becomes 0.75 and returns true, while 0.75 is
                // left as it is and returns false.
                this.fBomb -= 1;
                return true;
            }
            else
            {
                return false; //と返却
            }
        }

        /// <summary>
        /// レイザー潰れないならTrueでおくれ。
        /// </summary>
        public bool ReduceRazor()
        {
            //小数点が切れちゃうから、ここで判定。
            if (this.fRazor >= 1)
            {
                this.fRazor -= 1;
                return true;
            }
            else
            {

                return false;//と返却
            }
        }

        /// <summary>
        /// 小数点が切れちゃうから、ここで判定。
        /// </summary>
        public bool ReduceLife()
        {
            // False means less than one life remains, and the value is left unchanged.
            if (this.fLife >= 1)
            {
                this.fLife -= 1;
                return true;
            }
            else
            {
                return false; ;
            }
        }

        public void AddItem(Item item)
        {
            // Every item is added to ItemList, including ScoreUp and charge items.
            this.ItemList.Add(item);

            switch (item.Type)
            {
                // ScoreUp returns early and changes no counter.
                case XMLSystem.ItemType.ScoreUp:
                    return;
                case XMLSystem.ItemType.OneLife:
                    this.fLife += 1;
                    break;
                case XMLSystem.ItemType.HalfLife:
                    // Fractions add up, e.g. two QuarterLife items take 1 to 1.5, which still
                    // allows only one ReduceLife call.
                    this.fLife += 1.0f / 2;
                    break;
                case XMLSystem.ItemType.QuarterLife:
                    this.fLife += 1.0f / 4;
                    break;
                case XMLSystem.ItemType.OneRazor:
                    this.fRazor += 1;
                    break;
                case XMLSystem.ItemType.HalfRazor:
                    this.fRazor += 1.0f / 2;
                    break;
                case XMLSystem.ItemType.QuarterRazor:
                    this.fRazor += 1.0f / 4;
                    break;
                case XMLSystem.ItemType.OneBomb:
                    this.fBomb += 1;
                    break;
                case XMLSystem.ItemType.HalfBomb:
                    this.fBomb += 1.0f / 2;
                    break;
                case XMLSystem.ItemType.QuarterBomb:
                    this.fBomb += 1.0f / 4;
                    break;
                default:
                    // For all other item kinds, a new entry is added only when no existing entry
                    // for the same item is Showing or Waiting; entries in other states do not
                    // block it. Its index is the current list count, so entries are numbered in
                    // arrival order, and because nothing is removed here, the count keeps growing.
                    bool bReady = true;
                    foreach (SideBarItem BarItem in this.SideBarItemList)
                    {
                        if (BarItem.IsExist(item))
                        {
                            if (BarItem.State == SideBarItemState.Showing || BarItem.State == SideBarItemState.Waiting)
                            {
                                bReady = false;
                                break;
                            }
                        }
                    }

                    if (bReady)
                    {
                        this.SideBarItemList.Add(new SideBarItem(item, this.SideBarItemList.Count, this.DesignTextureHandle));
                    }
                    break;
            }

        }

        /// <summary>
        /// アイテムの配置位置を返します
        /// </summary>
        public abstract Point WhereItemGo(Item item);

        public virtual void Dispose()
        {

        }
    }
}
