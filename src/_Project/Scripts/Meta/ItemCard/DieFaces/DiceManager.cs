using System;
using System.Collections.Generic;
using Loot;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using SolroRel;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.DieFaces
{
    // A manager to handle the instantiation and destruction of die faces
    public class DiceManager : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private GameObject _dieImagePrefab;
        [SerializeField]
        private Transform _dieParentTransform;

        #endregion

        #region METHODS

        // The subscriber that updates the acquired die faces
        public void UpdateItem(LootItemData lootItem)
        {
            // Creating a list of each transform currently a child of the die image's parent
            List<Transform> currentDieFaces = new List<Transform>();
            foreach (Transform child in _dieParentTransform)
            {
                currentDieFaces.Add(child);
            }
            // Destroying all members of the aforementioned list
            currentDieFaces.ForEach(child =>
            {
                if (!Application.isPlaying)
                {
                    DestroyImmediate(child.gameObject);
                }
                else
                {
                    Destroy(child.gameObject);
                }
            });

            // Exiting here if the item card has no item, it's of an item type that has no dice or is a consumable
            if (lootItem == null || lootItem.Type == ItemType.Consumable || lootItem.Type == ItemType.Backpack || lootItem.Type == ItemType.Potion)
            {
                gameObject.SetActive(false);
                return;
            }


            List<ActionDiceFace> actionDiceSides = new List<ActionDiceFace>(2);
            // The following code reads, "Is there a way to do where this lootItem's type is the same type as another type,
            // but that other type is also accessible in generic form?"
            if (lootItem.GetType() == typeof(WeaponItemData)) // Is it a weapon?
            { // Naturally, assigning passes on all of the dice to the action dice sides
                actionDiceSides.AddRange(((WeaponItemData)lootItem).DieFaces);
            }
            else if (lootItem.GetType() == typeof(ArmorItemData)) // Or is it an armor item?
            {
                actionDiceSides.AddRange(((ArmorItemData)lootItem).DieFaces);

            }
            else if (lootItem.GetType() == typeof(CrystalItemData)) // Or is it a crystal?
            {
                // No dice to talk about here, folks.
            }
            else if (lootItem.GetType() == typeof(TrinketItemData)) // Or is it a trinket?
            {
                actionDiceSides.AddRange(((TrinketItemData)lootItem).DieFaces);
            }
            else // Very last ditch effort, is it something that I just didn't think of?
            {
                throw new ArgumentException("Unexpected type passed in.");
            }

            // If there are action dice sides, then the die parent becomes visible. Otherwise it doesn't.
            gameObject.SetActive(actionDiceSides.Count > 0);

            // Following a very similar pattern to the progress indicator, already done, we just run a simple foreach loop
            // to iterate through all of the possible die faces.
            foreach (ActionDiceFace actionDiceSide in actionDiceSides)
            {
                GameObject actionDiceCard = Instantiate(_dieImagePrefab);
                actionDiceCard.transform.SetParent(_dieParentTransform, false);
                actionDiceCard.GetComponent<DieFaceItem>().UpdateDieFace(actionDiceSide);
            }
        }

        #endregion
    }
}
