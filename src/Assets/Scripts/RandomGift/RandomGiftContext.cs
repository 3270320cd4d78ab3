/*
 * Offers a periodic random gift. The constructor loads RandomGiftData, restores the remaining
 * seconds from LocalStorage and starts _SpawnGift, which counts down every frame. At zero,
 * _SpawnGift resets and stores the timer and calls ShowGift, which fills three consecutive choices
 * and starts the falling animation. Clicking the gift opens the window, and OpenGiftCmd plays a
 * rewarded video: on success one of the three choices is picked at random, OnGetReward is raised
 * and the window closes; on failure an error shows for 3 seconds. Deactivate writes the remaining
 * time so the countdown resumes next session.
 */
using System;
using System.Collections.Generic;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.AppModel;
using Velnotia.Storage;
using MEC;
using Slash.Unity.DataBind.Core.Data;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityLogger;

namespace Assets.Scripts.RandomGift
{
    public class RandomGiftContext : Context
    {
        #region Static

        private static ILog Log = LogManager.GetLogger("RandomGiftContext");

        #endregion

        #region Properties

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

        private readonly Property<bool> isErrorProperty = new Property<bool>();

        public bool IsError
        {
            get { return isErrorProperty.Value; }
            set { isErrorProperty.Value = value; }
        }

        /// <summary>
        /// Handle to the running error-hide routine, kept so ShowError can restart the timer.
        /// </summary>
        private CoroutineHandle _errorMsgRoutine;

        private readonly Property<bool> isGiftFallingProperty = new Property<bool>();

        public bool IsGiftFalling
        {
            get { return isGiftFallingProperty.Value; }
            set { isGiftFallingProperty.Value = value; }
        }

        private readonly Property<Collection<RandomGiftItemContext>> rewardItemsProperty =
            new Property<Collection<RandomGiftItemContext>>(new Collection<RandomGiftItemContext>());

        public Collection<RandomGiftItemContext> RewardItems
        {
            get { return rewardItemsProperty.Value; }
            set { rewardItemsProperty.Value = value; }
        }

        private readonly Property<bool> isGiftVisibleProperty = new Property<bool>();

        public bool IsGiftVisible
        {
            get { return isGiftVisibleProperty.Value; }
            set { isGiftVisibleProperty.Value = value; }
        }

        private readonly Property<bool> bgVisibleProperty = new Property<bool>();

        public bool BgVisible
        {
            get { return bgVisibleProperty.Value; }
            set { bgVisibleProperty.Value = value; }
        }

        #endregion


        public RandomGiftContext()
        {
            // The interval is stored separately because the countdown loop uses it on every cycle.
            _data = Resources.Load<RandomGiftData>("RandomGiftData");
            _intervalInMinutes = _data.IntervalInMinutes;

            if (_data.IntervalInMinutes == 0)
            {
                Log.Err("Please set gift interval");
                // Returning here means _SpawnGift never starts, so no gift ever appears.
                return;
            }

            _timeLeft = TimeLeft;

            if (_timeLeft == 0)
            {
                // A stored value of 0 is treated as a full interval; for example, 5 minutes gives
                // 300 seconds.
                _timeLeft = 60 * _intervalInMinutes;
            }

            Timing.RunCoroutine(_SpawnGift());
        }

        private readonly RandomGiftData _data;

        private float _timeLeft;

        public static Action<string, int> OnGetReward;
        private readonly int _intervalInMinutes;

        private float TimeLeft
        {
            get { return LocalStorage.GetFloat("randomGiftTimeLeft", 0f); }
            set { LocalStorage.SetFloat("randomGiftTimeLeft", value); }
        }

        #region Business logic

        /// <summary>
        /// Spawn new gift after time
        /// </summary>
        /// <returns></returns>
        private IEnumerator<float> _SpawnGift()
        {
            while (true)
            {
                while (_timeLeft > 0)
                {
                    // Time.deltaTime is scaled frame time, so the countdown follows
                    // Time.timeScale; yielding 0f waits one frame.
                    _timeLeft -= Time.deltaTime;
                    yield return 0f;
                }

                _timeLeft = 60 * _intervalInMinutes;
                // The full interval is stored at once, so if the app exits before Deactivate runs,
                // the next session waits a full interval.
                TimeLeft = _timeLeft;

                // ShowGift runs whether or not an earlier gift is still on screen, and it replaces
                // the previous choices.
                ShowGift();
            }
        }

        public override void Deactivate()
        {
            // This is the only place a partial countdown is stored.
            TimeLeft = _timeLeft;
        }

        /// <summary>
        /// Show new random gift
        /// </summary>
        public void ShowGift()
        {
            RewardItems.Clear();

            // The integer overload of Random.Range excludes the maximum, so startIndex falls in
            // 0..Items.Length-1.
            var startIndex = UnityEngine.Random.Range(0, _data.Items.Length);

            for (var j = 0; j < 3; j++)
            {
                // The three picks wrap around the array. Example: with 5 items and startIndex = 4,
                // the indices are 4, 0 and 1. Fewer than 3 items produces repeated entries.
                var index = (startIndex + j) % _data.Items.Length;
                var item = _data.Items[index];
                RewardItems.Add(new RandomGiftItemContext
                {
                    Icon = item.Icon,
                    Count = "x" + item.Count,
                    Id = item.Id,
                    IntCount = item.Count
                });
            }

            IsEnabled = true;
            IsGiftVisible = true;
            IsGiftFalling = true;
        }

        /// <summary>
        /// The gift finished falling without a click, so everything is hidden.
        /// </summary>
        public void OnGiftOverCmd()
        {
            IsGiftFalling = false;
            IsEnabled = false;
            IsGiftVisible = false;
        }

        /// <summary>
        /// Stops the fall and opens the window with its background.
        /// </summary>
        public void GiftClickCommand()
        {
            IsGiftFalling = false;
            IsOpened = true;
            BgVisible = true;
            IsGiftVisible = false;
        }

        public void OpenGiftCmd()
        {
            // The failure callback's string argument is ignored.
            AdController.ShowRewardedVideo(AdTags.RandomGift, OnVideoOk, (s) =>
            {
                OnVideoFailed();
            });
        }

        /// <summary>
        /// Show error
        /// </summary>
        private void ShowError()
        {
            // Restarts the 3-second hide timer when errors repeat.
            Timing.KillCoroutines(_errorMsgRoutine);
            IsError = true;
            _errorMsgRoutine = Timing.RunCoroutine(_HideErrorRoutine());
        }

        private IEnumerator<float> _HideErrorRoutine()
        {
            yield return Timing.WaitForSeconds(3f);
            IsError = false;
        }

        private void OnVideoOk()
        {
            // Give random item
            var randIndex = UnityEngine.Random.Range(0, RewardItems.Count);
            var rewardItem = RewardItems[randIndex];

            if (OnGetReward != null)
            {
                OnGetReward(rewardItem.Id, rewardItem.IntCount);
            }

            // Only IsOpened is cleared here; AnimOverCmd later hides the panel and the background.
            CloseWindowCommand();
        }

        private void OnVideoFailed()
        {
            ShowError();
        }

        public void CloseWindowCommand()
        {
            IsOpened = false;
        }

        public void AnimOverCmd()
        {
            // If the window was reopened before the animation ended, it stays enabled.
            if (!IsOpened)
            {
                IsEnabled = false;
                BgVisible = false;
            }
        }

        #endregion
    }
}
