/*
 * Provides one shared list of every Difficulty asset in the Resources "Difficulties" folder. The
 * folder is read only on the first Difficulties access and the result is cached. Later reads
 * return the same list wrapped read-only, even when the first load found nothing.
 */
namespace DifficultySetting
{
    using ReusableScripts.Generic;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using UnityEngine;

    public class DifficultySettingsRegistry : Singleton<DifficultySettingsRegistry>
    {
        const string _resourcesFolderLocation = "Difficulties";


        List<Difficulty> _difficulties;

        public ReadOnlyCollection<Difficulty> Difficulties
        {
            get
            {
                if(_difficulties == null)
                {
                    _difficulties = new List<Difficulty>();
                    _difficulties.AddRange(Resources.LoadAll<Difficulty>(_resourcesFolderLocation));
                }
                return _difficulties.AsReadOnly();
            }
        }
    }
}
