// Stand-ins for the UltimateSurvival asset's player, its vitals, the GUI base class and the crafting
// requirement: Health changes by a delta, Hunger and Thirst are plain values; each tells its
// listeners when it changes.
using System;
using UnityEngine;

namespace UltimateSurvival
{
    public class RequiredItem
    {
        public string Name;
        public int Amount;
    }

    public class Health
    {
        Action<float> _changed;

        public float Current { get; private set; } = 100f;

        public void Change(float delta)
        {
            Current += delta;
            _changed?.Invoke(delta);
        }

        public void AddChangeListener(Action<float> listener)
        {
            _changed += listener;
        }
    }

    public class Value<T>
    {
        T _value;
        Action _changed;

        public Value(T value)
        {
            _value = value;
        }

        public T Get()
        {
            return _value;
        }

        public void Set(T value)
        {
            _value = value;
            _changed?.Invoke();
        }

        public void AddChangeListener(Action listener)
        {
            _changed += listener;
        }
    }

    public class PlayerEventHandler : MonoBehaviour
    {
        public readonly Health Health = new Health();
        public readonly Value<float> Hunger = new Value<float>(100f);
        public readonly Value<float> Thirst = new Value<float>(100f);
    }
}

namespace UltimateSurvival.GUISystem
{
    public class GUIBehaviour : MonoBehaviour
    {
        public PlayerEventHandler Player
        {
            get { return FindObjectOfType<PlayerEventHandler>(); }
        }
    }
}
