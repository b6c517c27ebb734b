// Stand-in for EnhancedUI.SmallList<T> (EnhancedScroller plug-in): a growable list with Count, indexer, Add and Clear.
using System;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        T[] data;
        public int Count;

        public T this[int i]
        {
            get { return data[i]; }
        }

        public void Add(T item)
        {
            if (data == null)
            {
                data = new T[8];
            }
            else if (Count == data.Length)
            {
                Array.Resize(ref data, data.Length * 2);
            }
            data[Count++] = item;
        }

        /// <summary>Empties the list (Count 0).</summary>
        public void Clear()
        {
            Count = 0;
        }
    }
}
