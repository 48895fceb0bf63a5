using System.Collections;
using System.Collections.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SplashScreen
{
    [RequireComponent(typeof(Image))]
    public class ImageCycle : AdvancedMonoBehaviour
    {
        private Color _defaultImageColor = Color.white;                                         //Default color of the images to use, fully see-able
        private Color _hiddenImageColor = Color.clear;                                          //Color the images start and end with, and is used the fade out at the end of the standard sequence
        private Image _currentLogoImage;


        [SerializeField, Range(0.1f, 60)]
        private float _timeBetweenImages = 3;                                                  //How long between each image entering and exiting
        [SerializeField, Range(0.1f, 60)]
        private float _timeToFadeIn = 3;                                                       //How long is spent fading into each image
        [SerializeField, Range(0.1f, 60)]
        private float _timeToFadeOut = 3;                                                      //How long is spent fading out to the next image
        [SerializeField]
        private List<Sprite> _logoImages;                                                      //The list of logo images to fade in and out I.E. Studio Logo, Project Branding, Company Branding, etc.
        [SerializeField]
        private string _sceneName;                                                             //Name of the scene to load next, this scene wil be the main menu

        
        protected override void AdvancedAwake()
        {
            if (_logoImages.Count == 0)
            {
                Debug.LogError("There are no logo images selected. You must select images for logos to " +
                    "display in order for this to operate correctly.");
                LoadNextLevel();
                return;
            }
                

            _currentLogoImage = GetComponent<Image>();
            _currentLogoImage.color = _hiddenImageColor;
            _currentLogoImage.sprite = _logoImages[0];
            _currentLogoImage.SetNativeSize();

            StartCoroutine(FadeInImage());
        }

        /// <summary>
        /// Fades in the given texture 
        /// </summary>
        IEnumerator FadeInImage()
        {
            float t = 0;
            while (t <= 1)
            {
                _currentLogoImage.color = Color.Lerp(_hiddenImageColor, _defaultImageColor, t);
                t += Time.deltaTime / _timeToFadeIn;
                yield return null;
            }

            StartCoroutine(NextImageTimer());
        }

        /// <summary>
        /// Fade out the given texture slowly
        /// </summary>
        IEnumerator FadeOutImage()
        {
            float t = 0;
            while (t <= 1)
            {
                _currentLogoImage.color = Color.Lerp(_defaultImageColor, _hiddenImageColor, t);
                t += Time.deltaTime / _timeToFadeOut;
                yield return null;
            }

            NextImage();
        }

        /// <summary>
        /// Attempt to load the next level, this is used after the cycle is complete
        /// </summary>
        void LoadNextLevel()
        {
            SceneManager.LoadScene(_sceneName);
        }

        /// <summary>
        /// Update the currently displayed logo from the images list
        /// </summary>
        void NextImage()
        {
            var nextImageIndex = _logoImages
                .IndexOf(_currentLogoImage.sprite) + 1;

            //If the image we are about to increment the logo image to does not exist
            if (nextImageIndex >= _logoImages.Count)
            {
                LoadNextLevel();
                return;
            }

            _currentLogoImage.sprite = _logoImages[nextImageIndex];
            _currentLogoImage.SetNativeSize();
            StartCoroutine(FadeInImage());
        }

        /// <summary>
        /// Timer between when the logo image is fully visible on screen,
        /// and when it should being fading to the next logo image
        /// </summary>
        IEnumerator NextImageTimer()
        {
            yield return new WaitForSeconds(_timeBetweenImages);
            StartCoroutine(FadeOutImage());
        }
    }
}
