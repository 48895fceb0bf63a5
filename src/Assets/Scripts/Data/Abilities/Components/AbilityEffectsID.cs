/*
 * Enumeration with one value, None, read through AbilityComponentData.AbilityVfx.
 */
namespace CharacterData.AbilityComponent
{
    public enum AbilityEffectsID
    {
        None
    }
}
