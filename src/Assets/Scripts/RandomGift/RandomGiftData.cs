/*
 * Gift asset data: the minutes between gifts, where 0 stops spawning, and the item pool. Each
 * item's Count is both displayed and paid out.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.Scripts.RandomGift
{
    [CreateAssetMenu(fileName = "RandomGiftData", menuName = "Scriptables/Random Gift Data", order = 1)]
    public class RandomGiftData : ScriptableObject
    {
        public int IntervalInMinutes;
        public RandomGiftItem[] Items;
    }
}

[System.Serializable]
public class RandomGiftItem
{
    public Sprite Icon;

    [ValueDropdown("GetIds")]
    public string Id;

    public int Count;
}
