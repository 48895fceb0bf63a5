using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace CharacterData.AreaEffect
{
    /// <summary>
    /// The squares around a target that an area effect reaches.
    /// </summary>
    [Serializable]
    public class AreaEffectData : IAreaEffectData
    {
        [SerializeField]
        private List<AreaEffectTileData> _tileData = new List<AreaEffectTileData>();

        public ReadOnlyCollection<AreaEffectTileData> TileData
        {
            get { return _tileData.AsReadOnly(); }
        }
    }
}
