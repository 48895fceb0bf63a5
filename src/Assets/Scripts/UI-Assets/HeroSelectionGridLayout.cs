/*
 * Makes the grid's horizontal size fit the columns actually filled, not the full constraint count,
 * and reports that width as both minimum and preferred.
 */
using System;
using DataStorage.Heroes;
using GuildHall.MetaStateData;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Meta.UIAssets
{
    public class HeroSelectionGridLayout : GridLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            {
                // Worked case: padding 20, cell 100, spacing 10, 3 children, constraint 4 gives 3
                // columns and 20 + 110 × 3 − 10 = 340.
                int columnCount = Mathf.Min(rectChildren.Count, m_ConstraintCount);
                SetLayoutInputForAxis(padding.horizontal + (cellSize.x + spacing.x) * columnCount - spacing.x, padding.horizontal + (cellSize.x + spacing.x) * columnCount - spacing.x, -1, 0);
            }
        }
    }
}
