/*
 * Stores items as an implicit tree in a list: index i has children 2i+1 and 2i+2, none greater
 * than its parent, so index 0 is best.
 */
using System;
using System.Collections.Generic;

namespace Core.Client
{
    /// <summary>
    /// Binary heap whose best item is the greatest by CompareTo.
    /// </summary>
    public class SimpleHeap<T> where T : IComparable<T>
    {
        readonly List<T> items = new List<T>();

        public bool IsEmpty { get { return items.Count == 0; } }

        public void Add(T item)
        {
            items.Add(item);
            int i = items.Count - 1;
            while (i > 0)
            {
                int parent = (i - 1) / 2;
                // Equal items stop the climb, so adding 5 to [4,1] swaps it with index 0, giving
                // [5,1,4].
                if (items[i].CompareTo(items[parent]) <= 0)
                    break;
                Swap(i, parent);
                i = parent;
            }
        }

        public T Peek()
        {
            // On an empty heap this and RemoveBest throw from the list indexer.
            return items[0];
        }

        public T RemoveBest()
        {
            T best = items[0];
            int last = items.Count - 1;
            // The last item moves to the root and sinks toward its larger child; a lone item
            // overwrites itself, then is removed.
            items[0] = items[last];
            items.RemoveAt(last);
            int i = 0;
            for (; ; )
            {
                int left = i * 2 + 1;
                int right = left + 1;
                int largest = i;
                if (left < items.Count && items[left].CompareTo(items[largest]) > 0)
                    largest = left;
                if (right < items.Count && items[right].CompareTo(items[largest]) > 0)
                    largest = right;
                if (largest == i)
                    break;
                Swap(i, largest);
                i = largest;
            }
            return best;
        }

        void Swap(int a, int b)
        {
            T temp = items[a];
            items[a] = items[b];
            items[b] = temp;
        }
    }
}
