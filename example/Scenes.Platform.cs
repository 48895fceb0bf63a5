using Audio;
using ThirdPartyIntegration;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The main menu's platform parts: the third-party manager, which starts the achievements on the generic
        /// platform, and the menu's music, which fades in to the options' music volume and follows it.
        /// </summary>
        static void MainMenuPlatform()
        {
            new GameObject("Third Party Manager").AddComponent<ThirdPartyManager>();

            var music = new GameObject("Music").AddComponent<AudioSource>();
            music.clip = new AudioClip { name = "Main Menu Theme" };
            music.loop = true;
            music.gameObject.AddComponent<AudioSourceFadeIn>().Set("_fadeInMusic", true);
            music.Play();
        }
    }
}
