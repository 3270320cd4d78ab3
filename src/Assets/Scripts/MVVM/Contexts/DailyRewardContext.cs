/*
 * Runs a daily-reward window. The constructor builds one bindable RewardItemContext per configured
 * reward. When RpgData.ShowTutorial is false, it waits 2 seconds and then CheckIfActive uses the
 * claim time and day index stored in LocalStorage to pick today's entry, mark earlier days claimed
 * and open the window. Claiming, either directly or after a rewarded video that doubles the
 * amount, stores the time and index, raises the static OnDailyRewardClaimed with id and count, and
 * closes the window 2 seconds later. _currentIndex and _isActive are only set by CheckIfActive, so
 * the claim commands do nothing until it has run.
 */
using System;
using System.Collections.Generic;
using Velnotia;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Storage;
using UnityEngine;
using Velnotia.Core.AppModel;
using Assets.Scripts.DailyReward;
using UnityLogger;
using Sirenix.OdinInspector;
using Slash.Unity.DataBind.Core.Data;
using MEC;

namespace Assets.Scripts.MVVM.Contexts
{
    public class DailyRewardContext : Context
    {
        /// <summary>
        /// Static event that receives the reward id and the final count, which is doubled when the
        /// video path was used; it is null when nobody has subscribed.
        /// </summary>
        private static ILog Log = LogManager.GetLogger("DailyRewardContext");
        public static Action<string, int> OnDailyRewardClaimed;

        public DailyRewardContext()
        {
            // The order of the loaded list is the day order: the entry at index i becomes
            // "Day{i+1}", so the third entry with Count 5 shows "Day3" and "x5".
            _items = GetRewardItems();

            for (var i = 0; i < _items.Count; i++)
            {
                var item = _items[i];

                // RewardItems is parallel to _items by index; CheckIfActive, OnDoubleClaimed and
                // ItemClaimed index both with _currentIndex, so the two lists must keep the same
                // length and order.
                RewardItems.Add(new RewardItemContext
                {
                    Count = $"x{item.Count}",
                    DayKey = $"Day{i+1}",
                    Icon = item.Icon,
                    Id = item.Id
                });
            }

            // Check if active
            if (!RpgData.ShowTutorial)
            {
                // When the tutorial flag is set, the check never runs, so this instance never
                // opens the window or allows a claim.
                Timing.RunCoroutine(_CheckIfActiveRoutine());
            }
        }

        private readonly List<DailyRewardItem> _items;

        #region Properties

        /// <summary>
        /// Set by NoVideo and cleared again 2.5 seconds later by _HideErrorMsgRoutine.
        /// </summary>
        private readonly Property<bool> showErrorProperty = new Property<bool>();

        public bool ShowError
        {
            get { return showErrorProperty.Value; }
            set { showErrorProperty.Value = value; }
        }

        private readonly Property<bool> isEnabledProperty = new Property<bool>();

        public bool IsEnabled
        {
            get { return isEnabledProperty.Value; }
            set { isEnabledProperty.Value = value; }
        }

        private readonly Property<bool> isOpenedProperty = new Property<bool>();

        public bool IsOpened
        {
            get { return isOpenedProperty.Value; }
            set { isOpenedProperty.Value = value; }
        }

        private readonly Property<Collection<RewardItemContext>> rewardItemsProperty =
            new Property<Collection<RewardItemContext>>(new Collection<RewardItemContext>());

        public Collection<RewardItemContext> RewardItems
        {
            get { return rewardItemsProperty.Value; }
            set { rewardItemsProperty.Value = value; }
        }

        #endregion

        #region Business logic

        /// <summary>
        /// Check if reward should be unlocked
        /// </summary>
        /// <returns></returns>
        private IEnumerator<float> _CheckIfActiveRoutine()
        {
            yield return Timing.WaitForSeconds(2f);
            CheckIfActive();
        }

        /// <summary>
        /// Check time and last claimed daily
        /// </summary>
        private void CheckIfActive()
        {
            var totalCount = RewardItems.Count;
            var lastDailyRewardClaimTime = LastClaimedTime;
            var lastDailyIndex = LastClaimedIndex;

            // TimeSpan.Days truncates to whole elapsed days, not calendar days: a claim 23 hours
            // ago gives 0, and one 30 hours ago gives 1. On first run the stored ticks default to
            // 0, so days is very large and the reset below applies.
            var days = (DateTime.Now - lastDailyRewardClaimTime).Days;
            
            // Already claimed today
            if (days == 0)
            {
                // Returning here leaves _isActive false, so ClaimCmd and DoubleCmd stay inert and
                // the window is not shown.
                return;
            }
            
            // 2 days passed or all claimed - reset
            if (days > 1 || lastDailyIndex >= totalCount - 1)
            {
               // The reset is written to storage right away, before anything is claimed.
               LastClaimedIndex = -1;
               lastDailyIndex = -1;
            }

            // After the reset check, the index is at most totalCount - 1. For example, a stored
            // index of 2 claimed yesterday gives _currentIndex 3.
            _currentIndex = lastDailyIndex + 1;
            // Mark previous claimed
            for (var i = 0; i < _currentIndex; i++)
            {
                RewardItems[i].IsClaimed = true;
            }

            // Mark current
            RewardItems[_currentIndex].IsCurrent = true;

            // This is the only place that arms ClaimCmd and DoubleCmd.
            _isActive = true;
            ShowWindow();
        }

        public void ShowWindow()
        {
            // IsEnabled and IsOpened are set together here, but they are cleared in two steps:
            // CloseWindow clears IsOpened, and OnAnimOver clears IsEnabled afterwards.
            IsEnabled = true;

            IsOpened = true;

            AnController.RewardShow();
        }

        public void CloseWindow()
        {
            IsOpened = false;
        }

        public void OnAnimOver()
        {
            // If the window was reopened before the animation ended, it stays enabled.
            if (!IsOpened)
            {
                IsEnabled = false;
            }
        }

        public void ClaimCmd()
        {
            // ItemClaimed sets _isActive to false, so a second tap after a claim does nothing.
            if (!_isActive) return;

            AnController.Reward();
            ItemClaimed();
        }

        public void DoubleCmd()
        {
            if (!_isActive) return;
            // VideoAvailable returns true, so this goes on to ShowVideo, and a missing or failed
            // video reaches NoVideo through ShowVideo's failure callback.
            AnController.DoubleReward();
            if (VideoAvailable())
                ShowVideo();
            else
            {
                NoVideo();
            }
        }

        private bool VideoAvailable()
        {
            return true; 
        }

        private void ShowVideo()
        {
            // On success OnDoubleClaimed grants the reward. On failure the callback's string
            // argument is ignored and _isActive stays true, so the user can still claim normally
            // or try again.
            AdController.ShowRewardedVideo(AdTags.DailyReward, OnDoubleClaimed, (s) =>
            {
                NoVideo();
            });
        }

        /// <summary>
        /// User clicked on double button but the video presented was not found.
        /// We can't give him reward because this is against AppStore rules so lets just show error msg
        /// So the user knows it.
        /// </summary>
        private void NoVideo()
        {
            // Stopping the previous hide routine restarts the 2.5-second timer on repeated
            // failures, so an older routine cannot clear the error early.
            Timing.KillCoroutines(_errorMsgRoutineHandle);
            ShowError = true;
            _errorMsgRoutineHandle = Timing.RunCoroutine(_HideErrorMsgRoutine());
        }

        private CoroutineHandle _errorMsgRoutineHandle;

        private IEnumerator<float> _HideErrorMsgRoutine()
        {
            yield return Timing.WaitForSeconds(2.5f);
            ShowError = false;
        }

        private void OnDoubleClaimed()
        {
            // _doubled must be set before ItemClaimed, which reads it to double the reported
            // count. With Count 10, the label becomes "x20" and the event receives 20.
            _doubled = true;
            RewardItems[_currentIndex].Count = $"x{_items[_currentIndex].Count * 2}";
            ItemClaimed();
        }

        /// <summary>
        /// "Claim" button (or double reward) was pressed
        /// </summary>
        private void ItemClaimed()
        {
            // Cleared first, so no further claim command can act while the window is closing.
            _isActive = false;

            RewardItems[_currentIndex].WasClaimed = true;
            // The time and index stored here are what CheckIfActive compares against on the next
            // run.
            LastClaimedTime = DateTime.Now;
            LastClaimedIndex = _currentIndex;

            var item = _items[_currentIndex];
            var count = item.Count;

            if (_doubled)
            {
                count = count * 2;
            }

            if (OnDailyRewardClaimed != null)
            {
                OnDailyRewardClaimed(item.Id, count);
            }

            Timing.RunCoroutine(_HideAfterDelay());
        }

        private IEnumerator<float> _HideAfterDelay()
        {
            yield return Timing.WaitForSeconds(2f);
            CloseWindow();
        }

        #endregion

        #region Fields

        private bool _doubled;

        private int _currentIndex;
        private bool _isActive;

        #endregion

        #region Static helpers

        /// <summary>
        /// The time is stored as DateTime ticks in a long. A missing value reads as ticks 0, which
        /// is DateTime.MinValue.
        /// </summary>
        private static DateTime LastClaimedTime
        {
            get { return new DateTime(LocalStorage.GetLong("lastDailyRewardClaimTime", 0L)); }
            set { LocalStorage.SetLong("lastDailyRewardClaimTime", value.Ticks); }
        }

        private static int LastClaimedIndex
        {
            // A default of -1 means nothing has been claimed yet, so the first current index is 0.
            get { return LocalStorage.GetInt("lastDailyIndex", -1); }
            set { LocalStorage.SetInt("lastDailyIndex", value); }
        }

        #endregion

        /// <summary>
        /// One configured reward: the icon, the reward id and its base Count before any doubling.
        /// </summary>
        [Serializable]
        public class DailyRewardItem
        {
            public Sprite Icon;

            [ValueDropdown("GetIds")]
            public string Id;

            public int Count;
        }

        private List<DailyRewardItem> GetRewardItems()
        {
            // Loads the asset named "DailyRewardData" from Resources and copies its DailyRewards
            // into a new list.
            var data = Resources.Load<DailyRewardData>("DailyRewardData");
            return new List<DailyRewardItem>(data.DailyRewards);
        }

    }

    public class RewardItemContext : Context
    {
        public string Id;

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

        private readonly Property<string> dayKeyProperty = new Property<string>();

        public string DayKey
        {
            get { return dayKeyProperty.Value; }
            set { dayKeyProperty.Value = value; }
        }

        private readonly Property<bool> isClaimedProperty = new Property<bool>();

        public bool IsClaimed
        {
            get { return isClaimedProperty.Value; }
            set { isClaimedProperty.Value = value; }
        }

        private readonly Property<bool> isCurrentProperty = new Property<bool>();

        public bool IsCurrent
        {
            get { return isCurrentProperty.Value; }
            set { isCurrentProperty.Value = value; }
        }

        private readonly Property<bool> wasClaimedProperty = new Property<bool>();

        public bool WasClaimed
        {
            get { return wasClaimedProperty.Value; }
            set { wasClaimedProperty.Value = value; }
        }
    }
}
