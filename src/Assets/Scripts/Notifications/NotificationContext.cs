using System;
using System.Collections.Generic;
using MEC;
using Slash.Unity.DataBind.Core.Data;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityLogger;

namespace Assets.Scripts.Notifications
{
    public class NotificationContext : Context
    {
        public class Notification
        {
            public string TextKey;
            public Sprite Icon;
            public string ActionKey;
            public Action ButtonAction;
        }

        public NotificationContext()
        {
            // Each new instance overwrites I, so earlier instances are no longer reachable through
            // it.
            I = this;
        }

        public static NotificationContext I { get; private set; }

        private static ILog Log = LogManager.GetLogger("NotificationContext");

        #region Properties

        private readonly Property<bool> isEnabledProperty = new Property<bool>();

        public bool IsEnabled
        {
            get { return isEnabledProperty.Value; }
            set { isEnabledProperty.Value = value; }
        }

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        public bool IsVisible
        {
            get { return isVisibleProperty.Value; }
            set { isVisibleProperty.Value = value; }
        }

        private readonly Property<string> textKeyProperty = new Property<string>();

        public string TextKey
        {
            get { return textKeyProperty.Value; }
            set { textKeyProperty.Value = value; }
        }

        private readonly Property<bool> iconVisibleProperty = new Property<bool>();

        public bool IconVisible
        {
            get { return iconVisibleProperty.Value; }
            set { iconVisibleProperty.Value = value; }
        }

        private readonly Property<Sprite> iconProperty = new Property<Sprite>();

        public Sprite Icon
        {
            get { return iconProperty.Value; }
            set { iconProperty.Value = value; }
        }

        private readonly Property<bool> hasActionProperty = new Property<bool>();

        public bool HasAction
        {
            get { return hasActionProperty.Value; }
            set { hasActionProperty.Value = value; }
        }

        private readonly Property<string> actionKeyProperty = new Property<string>();

        public string ActionKey
        {
            get { return actionKeyProperty.Value; }
            set { actionKeyProperty.Value = value; }
        }


        #endregion

        /// <summary>
        /// True from the end of the display timer until OnHideAnimOver runs, so a new entry waits
        /// for the hide animation to finish.
        /// </summary>
        private bool _isHiding;

        #region Business logic

        public void OnHideAnimOver()
        {
            _isHiding = false;
            if (_notifications.Count > 0)
            {
                ShowNextNotification();
            }
            else
            {
                IsEnabled = false;
            }
        }

        /// <summary>
        /// 10 is only the initial capacity; the queue grows as needed.
        /// </summary>
        private readonly Queue<Notification> _notifications = new Queue<Notification>(10);

        public void ShowNotification(string textKey, Sprite icon = null, string actionKey = null, Action action = null)
        {
            _notifications.Enqueue(new Notification { Icon = icon, TextKey = textKey, ActionKey = actionKey, ButtonAction = action});
            ShowNextNotification();
        }

        private void ShowNextNotification()
        {
            // The entry stays queued and is shown later from OnHideAnimOver.
            if (IsVisible || _isHiding)
            {
                // Cancel
                return;
            }

            IsEnabled = true;
            // The queue is never empty here: ShowNotification has just enqueued, and
            // OnHideAnimOver checks Count first.
            var notif = _notifications.Dequeue();

            Icon = notif.Icon;
            IconVisible = notif.Icon != null;
            TextKey = notif.TextKey;
            IsVisible = true;
            HasAction = notif.ButtonAction != null;
            // Only the action of the notification currently shown is kept; ButtonActionCmd invokes
            // that action.
            _buttonAction = notif.ButtonAction;
            ActionKey = notif.ActionKey;
            // Each displayed notification starts its own 4-second hide routine.
            Timing.RunCoroutine(_HideNotifRoutine());
        }

        private Action _buttonAction;

        const float _notifTime = 4f;

        public void ButtonActionCmd()
        {
            if (_buttonAction != null)
                _buttonAction();
        }

        private IEnumerator<float> _HideNotifRoutine()
        {
            yield return Timing.WaitForSeconds(_notifTime);
            IsVisible = false;
            _isHiding = true;
        }

        #endregion
    }

    public class NotificationTester : MonoBehaviour
    {
        public string TextKey;

        public string ActionKey;

        public Sprite Icon;

        /// <summary>
        /// The Odin Button attribute draws an inspector button that queues a notification through
        /// NotificationContext.I, so an instance must already exist.
        /// </summary>
        [Button(ButtonSizes.Medium)]
        public void ScheduleTestNotif()
        {
            NotificationContext.I.ShowNotification(TextKey, Icon, ActionKey, FakeAction);
        }

        /// <summary>
        /// Passing a non-null action makes HasAction true, so the action button appears in the test
        /// notification.
        /// </summary>
        private void FakeAction()
        {
            
        }
    }
}
