/*
 * Bindable model for one gift choice. Icon and the display string Count are bound properties,
 * while Id and IntCount are plain fields read when the reward is paid out.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace Assets.Scripts.RandomGift
{
    public class RandomGiftItemContext : Context
    {
        public string Id;
        public int IntCount;

        private readonly Property<Sprite> iconProperty = new Property<Sprite>();

        public Sprite Icon
        {
            get { return iconProperty.Value; }
            set { iconProperty.Value = value; }
        }

        private readonly Property<string> countProperty = new Property<string>();

        public string Count
        {
            get { return countProperty.Value; }
            set { countProperty.Value = value; }
        }
    }
}
