// Replacement for the Slash DataBind library (Slash.Unity.DataBind.Core.Data): contexts, their
// properties with a change event that views bind to, and collections.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Slash.Unity.DataBind.Core.Data
{
    public class Context
    {
        /// <summary>Called by the host when the context's holder goes away.</summary>
        public virtual void Deactivate()
        {
        }
    }

    public class Property<T>
    {
        T _value;

        public event Action ValueChanged;

        public Property()
        {
        }

        public Property(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                if (ValueChanged != null) ValueChanged();
            }
        }
    }

    public class Collection<T> : IEnumerable<T>
    {
        readonly List<T> _items = new List<T>();

        public event Action<object> ItemAdded;

        public int Count
        {
            get { return _items.Count; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
        }

        public void Add(T item)
        {
            _items.Add(item);
            if (ItemAdded != null) ItemAdded(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
