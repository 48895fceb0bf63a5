/*
 * Abstract, read-only description of one wheel item: its sprite, type, name and description.
 * Subclasses set the protected fields, and callers read them only through the getter-only
 * properties.
 */
using System;
using UnityEngine;

namespace SolroRel.UI.Menus
{
    public abstract class WheelItemData
    {
        protected Sprite itemSprite;

        protected WheelItemType type;

        protected string name = "Wheel Item";

        protected string description = "description text";

        protected WheelItemData()
        {
        }

        public string Name { get { return name; } }

        public Sprite ItemSprite { get { return itemSprite; } }

        public string Description { get { return description; } }

        public WheelItemType Type { get { return type; } }
    }
}
