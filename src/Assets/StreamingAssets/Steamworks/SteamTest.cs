/*
 * Empty MonoBehaviour in the Steam namespace with no behaviour.
 */
using UnityEngine;

namespace ThirdPartyIntegration.Steam
{
    public class SteamTest : MonoBehaviour
    {
    }
}
