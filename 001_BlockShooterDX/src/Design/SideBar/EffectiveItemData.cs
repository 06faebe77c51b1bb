/*
 * Holds one flag per item type, telling whether that type currently has an active side bar icon.
 * It is sized for 18 types, and indexing by a larger ItemType value throws.
 */
using System;

using XMLSystem;

namespace BlockShooterDX.Design.SideBar
{
    public class EffectiveItemData
    {
        bool[] arrItemData;
        public EffectiveItemData()
        {
            arrItemData = new bool[18];
            Clear();
        }
        public void Clear()
        {
            for (int nCounter = 0; nCounter < 18; nCounter++)
                arrItemData[(int)nCounter] = false;
        }
        public bool IsEffective(ItemType Type)
        {
            return arrItemData[(int)Type];
        }
        public void SetEffectiveItem(ItemType Type)
        {
            arrItemData[(int)Type] = true;
        }



    }
}
