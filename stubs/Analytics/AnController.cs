// Stand-in for the analytics service: each event is only logged.
using UnityEngine;

namespace Velnotia.Core.AppModel
{
    public static class AnController
    {
        public static void RewardShow()
        {
            Debug.Log("[Analytics] RewardShow");
        }

        public static void Reward()
        {
            Debug.Log("[Analytics] Reward");
        }

        public static void DoubleReward()
        {
            Debug.Log("[Analytics] DoubleReward");
        }
    }
}
