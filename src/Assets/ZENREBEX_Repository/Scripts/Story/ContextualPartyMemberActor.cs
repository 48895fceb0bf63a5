using UnityEngine;

namespace SolroRel.Story
{
    /// <summary>
    /// Setting an actor to this type will cause that actor to defer to the
    /// party member cached at the given party member index
    /// </summary>
    [CreateAssetMenu(fileName = "New ContextualPartyMemberActor", menuName = "GARRALIA/Contextual Party Member Actor")]
    public class ContextualPartyMemberActor : ActorData
    {
        [SerializeField]
        private int _partyMemberIndex = -1;

        public int PartyMemberIndex
        {
            get { return _partyMemberIndex; }
        }
    }
}
