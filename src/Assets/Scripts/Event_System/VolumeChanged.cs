/*
 * Delegate with no parameters and no return value, so it carries no volume data.
 */
namespace SolroRel
{
    public delegate void VolumeChanged();
}
