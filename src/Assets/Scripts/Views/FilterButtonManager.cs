/*
 * Raises equipment and consumable visibility flags from the scene state: only HeroBuilder shows
 * equipment and only ItemShop shows consumables. It then applies a default filter by clicking a
 * child button.
 */
using GuildHall.Scene;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEvent;

namespace GuildHall.Inventory
{
    public class FilterButtonManager : UIBehaviour
    {
        [SerializeField]
        private BoolEvent _consumablesShowing;
        [SerializeField]
        private BoolEvent _equipmentShowing;

        public void UpdateMetaStates(MetaSceneState sceneState)
        {
            _equipmentShowing.Invoke(sceneState == MetaSceneState.HeroBuilder);
            _consumablesShowing.Invoke(sceneState == MetaSceneState.ItemShop);

            // This runs after both events so the search sees their effects. It invokes onClick on
            // the first interactable active FilterButton, which broadcasts that filter.
            foreach (FilterButton filterButton in GetComponentsInChildren<FilterButton>())
            {
                if (!filterButton.GetComponent<Button>().interactable)
                    continue;
                filterButton.GetComponent<Button>().onClick.Invoke();
                break;
            }
        }
    }
}
