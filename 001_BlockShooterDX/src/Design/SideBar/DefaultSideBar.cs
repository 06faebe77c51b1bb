/*
 * Runs the default side bar each frame and draws it. CalculateNext moves every collected Item
 * toward the target chosen by WhereItemGo and drops items that report they are done. It then
 * assigns active SideBarItems their slot order, rebuilds the shared EffectiveData flags from them
 * and removes icons that have fallen away. DrawNext draws the icons, the life, razor and bomb
 * gauges, the two charge bars and an eight-digit score, then draws the moving items. Those items
 * are drawn last and read the EffectiveData flags that CalculateNext set.
 */
using System;
using System.Collections.Generic;


using DxLibDLL;
using BlockShooterDX.Stage.GameObject;

namespace BlockShooterDX.Design.SideBar
{
    public class DefaultSideBar : SideBarBase
    {
        /// <summary>
        /// Scratch buffer of items to remove, filled during the foreach and emptied after it,
        /// because removing from ItemList while enumerating it would throw.
        /// </summary>
        List<Item> UnabledItemList;
        List<SideBarItem> UnabledSideBarItemList;
        public DefaultSideBar(int DesignTextureHandle, int BGTextureHandle)
            : base(DesignTextureHandle, BGTextureHandle)
        {
            UnabledItemList = new List<Item>();
            UnabledSideBarItemList = new List<SideBarItem>();
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// The base update runs first. Items then advance, and after that side bar icons are
        /// reordered and aged, so WhereItemGo still sees icon positions from the previous frame.
        /// </summary>
        public override void CalculateNext(float fGameSpeed)
        {
            base.CalculateNext(fGameSpeed);

            foreach (Item item in ItemList)
            {
                if (item.CalculateNext(WhereItemGo(item)) == false)
                    UnabledItemList.Add(item);
            }

            foreach (Item item in UnabledItemList)
                ItemList.Remove(item);
            UnabledItemList.Clear();

            {
                // Starts at -1 so the first Showing or Waiting icon gets slot 0, the next slot 1,
                // and so on. A Falling icon is handed the slot of the last active icon before it,
                // or -1 if there is none.
                int nCounter = -1;
                // EffectiveData is rebuilt from scratch each frame, so a type is flagged only
                // while at least one of its icons is Waiting or Showing.
                EffectiveData.Clear();
                foreach (SideBarItem sidebaritem in SideBarItemList)
                {
                    if (sidebaritem.State == SideBarItemState.Showing || sidebaritem.State == SideBarItemState.Waiting)
                    {
                        nCounter++;
                        EffectiveData.SetEffectiveItem(sidebaritem.Type);
                    }
                    // A false return means the icon has fallen off the screen. It is queued here
                    // and removed after the loop for the same enumeration reason as the items.
                    if (sidebaritem.CalculateNext(nCounter) == false)
                        UnabledSideBarItemList.Add(sidebaritem);
                }

                			
				if (UnabledSideBarItemList.Count >= 1)
				{
						foreach (SideBarItem sidebaritem in UnabledSideBarItemList)
								SideBarItemList.Remove(sidebaritem);
						UnabledSideBarItemList.Clear();
				}

            }

        }
        /// <summary>
        /// The base draw runs first, so everything below is painted over it.
        /// </summary>
        public override void DrawNext(int nRazorCharge, int nBombCharge)
        {
            base.DrawNext(nRazorCharge, nBombCharge);


            foreach (SideBarItem sidebaritem in SideBarItemList)
                sidebaritem.DrawNext();


            {
                int nLifeCounter;
                // Draws one 20-pixel icon per whole unit of fLife, then one partial icon for the
                // remainder. For example, with fLife = 2.5 the counters run 1 to 3: slots 1 and 2
                // use source y 120, and slot 3 has a remainder of 0.5, which picks source y 80.
                // Remainders of 0.25 and 0.75 pick y 60 and y 100.
                for (nLifeCounter = 1; nLifeCounter <= fLife + 1.0f; nLifeCounter++)
                {
                    if (nLifeCounter <= fLife)
                    {
                        DX.DrawRectGraph(640 + 20 * (nLifeCounter - 1), 50, 260, 120, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fLife - nLifeCounter == 0)
                    {
                        DX.DrawRectGraph(640 + 20 * (nLifeCounter - 1), 50, 260, 40, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fLife - nLifeCounter + 1.0f == 0.25f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nLifeCounter - 1), 50, 260, 60, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fLife - nLifeCounter + 1.0f == 0.50f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nLifeCounter - 1), 50, 260, 80, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fLife - nLifeCounter + 1.0f == 0.75f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nLifeCounter - 1), 50, 260, 100, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                }
            }

            {
                int nRazorCounter;
                // Same gauge scheme as life, one row lower at y 90, using texture column 280.
                for (nRazorCounter = 1; nRazorCounter <= fRazor + 1.0f; nRazorCounter++)
                {
                    if (nRazorCounter <= fRazor)
                    {
                        DX.DrawRectGraph(640 + 20 * (nRazorCounter - 1), 90, 280, 120, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fRazor - nRazorCounter == 0)
                    {
                        DX.DrawRectGraph(640 + 20 * (nRazorCounter - 1), 90, 280, 40, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fRazor - nRazorCounter + 1.0f == 0.25f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nRazorCounter - 1), 90, 280, 60, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fRazor - nRazorCounter + 1.0f == 0.50f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nRazorCounter - 1), 90, 280, 80, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fRazor - nRazorCounter + 1.0f == 0.75f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nRazorCounter - 1), 90, 280, 100, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }

                }
                // The charge bar is drawn half as wide as the charge value, so a charge of 100
                // shows a 50-pixel strip from source row 360.
                if (nRazorCharge > 0)
                    DX.DrawRectGraph(625, 130, 0, 360, nRazorCharge / 2, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
            }


            {
                int nBombCounter;
                // Same gauge scheme again at y 170, using texture column 300.
                for (nBombCounter = 1; nBombCounter <= fBomb + 1.0f; nBombCounter++)
                {
                    if (nBombCounter <= fBomb)
                    {
                        DX.DrawRectGraph(640 + 20 * (nBombCounter - 1), 170, 300, 120, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fBomb - nBombCounter == 0)
                    {
                        DX.DrawRectGraph(640 + 20 * (nBombCounter - 1), 170, 300, 40, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fBomb - nBombCounter + 1.0f == 0.25f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nBombCounter - 1), 170, 300, 60, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fBomb - nBombCounter + 1.0f == 0.50f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nBombCounter - 1), 170, 300, 80, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }
                    else if (fBomb - nBombCounter + 1.0f == 0.75f)
                    {
                        DX.DrawRectGraph(640 + 20 * (nBombCounter - 1), 170, 300, 100, 20, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
                    }

                }
                // Bomb charge bar, drawn at half width like the razor bar but from source row 380.
                if (nBombCharge > 0)
                    DX.DrawRectGraph(625, 210, 0, 380, nBombCharge / 2, 20, DesignTextureHandle, DX.TRUE, DX.FALSE);
            }


            // Prints exactly eight digits with leading zeros, peeling off powers of ten from 10^7
            // down. For example, 1234 gives zeros for counters 7 to 4, then 1 at x 720, 2 at 740,
            // 3 at 760 and 4 at 780. Each glyph is 20x40 and is taken from x = 20 * digit at
            // source row 400.
            int nScores = nScore;

            for (int nCounter = 7; nCounter >= 0; nCounter--)
            {
                int n = (int)Math.Pow(10, nCounter);
                int nNum = nScores / n;
                nScores -= nNum * n;
                DX.DrawRectGraph(800 - 20 * (nCounter + 1), 0, 20 * nNum, 400, 20, 40, DesignTextureHandle, DX.TRUE, DX.FALSE);
            }


            // Items are drawn after the side bar so they appear on top of it while flying to their
            // targets.
            foreach (Item item in ItemList)
                item.DrawNext(EffectiveData);
        }
        /// <summary>
        /// Score, life, razor and bomb pickups fly to fixed points beside their gauges. Any other
        /// type flies to the current position of the first Waiting or Showing icon of the same
        /// type.
        /// </summary>
        public override Point WhereItemGo(Item item)
        {
            switch (item.Type)
            {
                case XMLSystem.ItemType.ScoreUp:
                    return new Point(620, 20);
                case XMLSystem.ItemType.OneLife:
                case XMLSystem.ItemType.HalfLife:
                case XMLSystem.ItemType.QuarterLife:
                    return new Point(620, 60);
                case XMLSystem.ItemType.OneRazor:
                case XMLSystem.ItemType.HalfRazor:
                case XMLSystem.ItemType.QuarterRazor:
                    return new Point(620, 100);
                case XMLSystem.ItemType.OneBomb:
                case XMLSystem.ItemType.HalfBomb:
                case XMLSystem.ItemType.QuarterBomb:
                    return new Point(620, 180);
            }
            foreach (SideBarItem sidebaritem in SideBarItemList)
            {
                if (sidebaritem.State == SideBarItemState.Showing || sidebaritem.State == SideBarItemState.Waiting)
                {
                    if (item.Type == sidebaritem.Type)
                        return new Point((int)sidebaritem.CurrentPosition.X, (int)sidebaritem.CurrentPosition.Y);
                }
            }
            // Returned when no active icon matches the item's type.
            return new Point(0, 0);


        }

    }
}
