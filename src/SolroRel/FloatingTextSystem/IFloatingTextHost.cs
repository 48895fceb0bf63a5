/*
 * Receives FloatingText items through one method that adds each to the host's queue.
 */
namespace SolroRel.FloatingTextSystem
{
    public interface IFloatingTextHost
    {
        void AddTextToQueue(FloatingText floatingText);
    }
}
