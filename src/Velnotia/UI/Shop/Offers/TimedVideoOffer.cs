using System;
using UnityEngine;
using Velnotia.Storage;

namespace Velnotia.UI.Shop.Offers
{
    /// <summary>
    /// The free offer on the Best page: its action is available once the cooldown has passed since
    /// the offer started. The start time is kept in LocalStorage, so the cooldown runs on across
    /// restarts.
    /// </summary>
    public class TimedVideoOffer : MonoBehaviour
    {
        const string StartTimeKey = "timedVideoOfferStartTime";

        [SerializeField]
        float _cooldownSeconds = 600f;

        bool _isAvailable;

        public event Action<bool> OnAvailable;

        public bool IsActionAvailable
        {
            get { return DateTime.Now >= new DateTime(LocalStorage.GetLong(StartTimeKey, 0L)).AddSeconds(_cooldownSeconds); }
        }

        void Awake()
        {
            if (LocalStorage.GetLong(StartTimeKey, 0L) == 0L)
            {
                LocalStorage.SetLong(StartTimeKey, DateTime.Now.Ticks);
            }

            _isAvailable = IsActionAvailable;
        }

        void Update()
        {
            if (IsActionAvailable != _isAvailable)
            {
                _isAvailable = !_isAvailable;
                OnAvailable?.Invoke(_isAvailable);
            }
        }
    }
}
