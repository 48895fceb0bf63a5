/*
 * Lets one provider register a parameterless function that other code calls through GetData to
 * pull a value of type T on demand. With nothing registered, GetData returns default(T).
 */
using UnityEngine;

namespace GuildHall.Communications
{
    public class CommunicationInformationGrabber<T>
    {
        public delegate T GrabberFunction();
        private event GrabberFunction _retrievalEvent;
        public T GetData()
        {
            return _retrievalEvent == null ? default(T) : _retrievalEvent();
        }

        public void RegisterDataMethodLocation(GrabberFunction grabberFunction)
        {
            if (_retrievalEvent != null)
            {
                Debug.LogError("Only one item can be registered to contain this information.");
            }
            // If more than one function ends up chained, invoking the delegate returns the result
            // of the last one added.
            _retrievalEvent += grabberFunction;
        }
        
        public void UnregisterDataMethodLocation()
        {
            if (_retrievalEvent == null)
            {
                Debug.LogWarning("Trying to remove a registered data location that does not exist.");
            }

            // Clears every registered function at once, not just one.
            _retrievalEvent = null;
        }
    }
}
