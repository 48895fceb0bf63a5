/*
 * Describes one glossary entry as a Unity asset, with text, a category, top and bottom sprites, an
 * unlock level identifier and a unique identifier that can be written only once. ResourcesPath
 * turns the fixed asset folder into a path relative to its Resources folder. GetAllGlossaryAssets
 * passes that path to Resources.LoadAll to load every entry stored there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Glossary
{
    [Serializable]
    public class GlossaryData : ScriptableObject
    {
        /// <summary>
        /// The path must contain a Resources segment followed by at least one more segment, or the
        /// Remove call in ResourcesPath runs on an empty builder.
        /// </summary>
        private const string _assetsPath = "Assets/_GARRALIA Assets/Data Entry Storage/Glossary/Resources/Glossary";

        [SerializeField]
        private Sprite _bottomImage;

        [TextArea(5, 20)]
        [SerializeField]
        private string _description = string.Empty;

        [SerializeField]
        private GlossaryCategory _category;

        [SerializeField]
        private string _title = string.Empty;

        [SerializeField]
        private Sprite _topImage;

        [SerializeField]
        private string _uniqueIdentifier = string.Empty;

        [SerializeField]
        private string _unlockLevelIdentifier = string.Empty;

        public Sprite BottomImage
        {
            get => _bottomImage;
            set => _bottomImage = value;
        }

        public GlossaryCategory Category
        {
            get => _category;
            set => _category = value;
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public static string ResourcesPath
        {
            get
            {
                var pathSplit = _assetsPath.Split('/').ToList();

                var pastResourcesFolder = false;

                var sb = new StringBuilder();

                foreach (var folder in pathSplit)
                {
                    // Segments up to and including Resources are dropped: the flag turns true on
                    // Resources itself and continue skips that segment, so with the current
                    // constant only "/Glossary" is appended.
                    if (!pastResourcesFolder)
                    {
                        pastResourcesFolder = folder == "Resources";
                        continue;
                    }

                    sb.AppendFormat("/{0}", folder);
                }

                // Drops the slash added before the first kept segment, which gives "Glossary"
                // here.
                sb.Remove(0, 1);

                return sb.ToString();
            }
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public Sprite TopImage
        {
            get => _topImage;
            set => _topImage = value;
        }

        public string UniqueIdentifier
        {
            get => _uniqueIdentifier;
            set
            {
                // The value is taken only while no identifier is stored yet, so an entry keeps its
                // first identifier and later assignments are ignored.
                if(string.IsNullOrEmpty( _uniqueIdentifier))
                {
                    _uniqueIdentifier = value;
                }
            }
        }

        public string UnlockLevelIdentifier
        {
            get => _unlockLevelIdentifier;
            set => _unlockLevelIdentifier = value;
        }

        public static GlossaryData[] GetAllGlossaryAssets()
        {
            return Resources.LoadAll<GlossaryData>(ResourcesPath);
        }
    }
}
