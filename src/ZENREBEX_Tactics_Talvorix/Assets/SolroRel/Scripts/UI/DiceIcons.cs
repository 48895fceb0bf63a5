using System;
using UnityEngine;

namespace SolroRel.DiceSystem
{
    /// <summary>
    /// The sprite shown for each action dice face, set on the IconManager.
    /// </summary>
    [Serializable]
    public class DiceIcons
    {
        public Sprite attackBonus;
        public Sprite attackBonusX2;
        public Sprite attackSpecial;

        public Sprite defenseBonus;
        public Sprite defenseBonusX2;
        public Sprite defenseSpecial;

        public Sprite movementBonus;
        public Sprite movementBonusX2;

        public Sprite heal;
        public Sprite healX2;

        public Sprite skull;
        public Sprite skullX2;
    }
}
