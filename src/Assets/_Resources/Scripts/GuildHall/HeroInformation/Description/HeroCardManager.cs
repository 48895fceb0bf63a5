/*
 * Owns one unit card instance, created under this object in Awake. Each call to UpdateSelectedHero
 * syncs the card's unit and four equipment slots with the currently selected hero, so it must not
 * run before Awake.
 */
namespace GuildHall.HeroInformation.Description
{
    using MetaStateData;
    using UnitCard.Data;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using ReusableScripts.Generic;
    using Meta.MetaInformation;

    public class HeroCardManager : UIBehaviour
    {
        private CardManager cardManager;
        [SerializeField]
        private GameObject _unitCardGameObject;

        protected override void Awake()
        {
            base.Awake();
            this.CreateCard();
        }

        public void UpdateSelectedHero()
        {
            HeroBuild selectedHero = Singleton<MetaInformation>.Instance.CurrentlySelectedHero;
            // With no hero selected, every slot is set to null rather than left holding the
            // previous hero's data.
            this.cardManager.UnitData = selectedHero == null ? null : selectedHero.HeroUnit;
            this.cardManager.ArmorItem = selectedHero == null ? null : selectedHero.EquippedArmorItem;
            this.cardManager.CrystalItem = selectedHero == null ? null : selectedHero.EquippedCrystalItem;
            this.cardManager.TrinketItem = selectedHero == null ? null : selectedHero.EquippedTrinketItem;
            this.cardManager.WeaponItem = selectedHero == null ? null : selectedHero.EquippedWeaponItem;
        }

        private void CreateCard()
        {
            this.cardManager = Instantiate(this._unitCardGameObject).GetComponent<CardManager>();
            this.cardManager.transform.SetParent(this.transform, false);
            // Stretches the card to this object's width while keeping the prefab's own height. For
            // example, a 300-wide parent and a 200x400 card give a 300x400 card.
            this.cardManager.GetComponent<RectTransform>().sizeDelta = new Vector2(((RectTransform)this.transform).sizeDelta.x, this.cardManager.GetComponent<RectTransform>().sizeDelta.y);
            this.cardManager.IsActiveCard = false;
        }
    }
}
