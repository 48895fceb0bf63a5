using UnityEngine;
using System.Collections;

namespace SolroRel.Environment
{
	/// <summary>
	/// Plays a particle system right after Awake, then replays it again and again after random
	/// waits between minSeconds and maxSeconds.
	/// </summary>
	public class PlayParticleRandomInterval : MonoBehaviour
	{
        [Header("Particle")]
        public ParticleSystem particleSystem;

        [Header("Timing")]
        public float minSeconds = 5f;
        public float maxSeconds = 20f;

		public PlayParticleRandomInterval ()
		{

		}

        private void Awake()
        {
            useGUILayout = false;
            if (particleSystem)
            {
                StartCoroutine(PlayParticle());
            }
        }

        private IEnumerator PlayParticle()
        {
            // Passing true also plays the child particle systems.
            particleSystem.Play(true);

            // With the defaults, each wait is a random number of seconds from 5 to 20.
            float waitTime = Random.Range(minSeconds, maxSeconds);
            yield return new WaitForSeconds(waitTime);

            // Each cycle starts a fresh coroutine, and the chain goes on until the object is
            // disabled or destroyed.
            StartCoroutine(PlayParticle());
        }
	}
}
