using System.Collections.Generic;
using Assets.Scripts.MVVM.Contexts;
using UnityEngine;

namespace Assets.Scripts.DailyReward
{
    /// <summary>
    /// The days' rewards in streak order. The asset is loaded by name from Resources, so it must be
    /// called "DailyRewardData".
    /// </summary>
    [CreateAssetMenu(fileName = "DailyRewardData", menuName = "Scriptables/Daily Reward Data", order = 1)]
    public class DailyRewardData : ScriptableObject
    {
        public List<DailyRewardContext.DailyRewardItem> DailyRewards;
    }
}
