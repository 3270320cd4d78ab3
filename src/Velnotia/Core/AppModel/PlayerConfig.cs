/*
 * Player settings asset, created from the Scriptables/Player Config menu, holding MaxHealth.
 */
using UnityEngine;

namespace Velnotia.Core.AppModel
{
    [CreateAssetMenu(fileName = "PlayerConfig", menuName = "Scriptables/Player Config", order = 3)]
    public class PlayerConfig : ScriptableObject
    {
        public float MaxHealth;
    }
}
