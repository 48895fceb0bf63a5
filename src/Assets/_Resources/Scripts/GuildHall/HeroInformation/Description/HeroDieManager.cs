/*
 * Rebuilds a die model for the selected hero each time UpdateDiceObject is called. The old model
 * is destroyed, then the smallest prefab whose face count fits the hero's action die faces is
 * instantiated under this object. The new die is scaled to this rect's width and given the faces,
 * with any unused faces padded as None.
 */
namespace GuildHall.HeroInformation.Description
{
    using Assets._GARRALIA_Assets.Runtime_Systems.Meta_World.Scripts.First_Pass.Hero_Builder;
    using System.Linq;
    using SolroRel;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using ReusableScripts.Generic;
    using Meta.MetaInformation;
    public class HeroDieManager : UIBehaviour
    {
        private GameObject currentDieDisplay;
        [SerializeField]
        private GameObject _d10Prefab;
        [SerializeField]
        private GameObject _d12Prefab;
        [SerializeField]
        private GameObject _d2Prefab;
        [SerializeField]
        private GameObject _d4Prefab;
        [SerializeField]
        private GameObject _d6Prefab;
        [SerializeField]
        private GameObject _d8Prefab;
        [SerializeField]
        private float _noScaleRectSize = 22f;
        
        public void UpdateDiceObject()
        {
            // The previous die is removed first, so returning early below leaves nothing
            // displayed.
            if (this.currentDieDisplay != null)
            {
                Destroy(this.currentDieDisplay);
            }

            // If there are no heroes then we don't want to have anything displayed.
            if (Singleton<MetaInformation>.Instance.CurrentlySelectedHero == null)
            {
                return;
            }

            ActionDiceFace[] dieFaces = Singleton<MetaInformation>.Instance.CurrentlySelectedHero.ActionDieFaces;
            if (dieFaces.Length == 0)
            {
                return;
            }

            GameObject diePrefabToUse;
            // The prefab is picked by face-count thresholds. For example, 5 faces selects the d6,
            // 9 selects the d10, and anything above 10 selects the d12.
            if (dieFaces.Length <= 2)
            {
                diePrefabToUse = Instantiate(this._d2Prefab);
            }
            else if (dieFaces.Length <= 4)
            {
                diePrefabToUse = Instantiate(this._d4Prefab);
            }
            else if (dieFaces.Length <= 6)
            {
                diePrefabToUse = Instantiate(this._d6Prefab);
            }
            else if (dieFaces.Length <= 8)
            {
                diePrefabToUse = Instantiate(this._d8Prefab);
            }
            else if (dieFaces.Length <= 10)
            {
                diePrefabToUse = Instantiate(this._d10Prefab);
            }
            else
            {
                diePrefabToUse = Instantiate(this._d12Prefab);
            }

            this.currentDieDisplay = diePrefabToUse;
            diePrefabToUse.transform.SetParent(this.transform, false);
            // Scale is relative to a reference width of _noScaleRectSize. With the default of 22
            // and a rect 44 wide, the prefab's scale doubles.
            diePrefabToUse.transform.localScale *= ((RectTransform)transform).sizeDelta.x / this._noScaleRectSize;
            diePrefabToUse.transform.localPosition = Vector3.zero;
            DieDisplay dieDisplay = diePrefabToUse.GetComponent<DieDisplay>();
            // Faces beyond the hero's own are filled with None. For example, 5 hero faces on a die
            // whose NumberOfFaces is 6 get one None appended.
            dieDisplay.UpdateDisplay(dieFaces.Concat(Enumerable.Repeat(ActionDiceFace.None, dieDisplay.NumberOfFaces - dieFaces.Length)));
        }
    }
}
