/*
 * Abstract base holding an equipment item's type, special properties, name and special ability.
 */
using SolroRel;
using SolroRel.Abilities;

namespace SolroRel.ItemSystems.Equipment
{
    public abstract class Equipment
    {
        protected EquipmentType type;

        protected SpecialProperties specialProperties;

        protected string name = "Equipment";

        protected IAbility specialAction;
    }
}
