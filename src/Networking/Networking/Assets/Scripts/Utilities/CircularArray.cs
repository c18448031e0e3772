/*
 * List with a cursor that wraps around: Next and Previous move it and Peek reads the element under
 * it, while the indexer and First ignore it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircularArray<T>
{
    private List<T> elements;

    private int index;

    public int Count => elements.Count;

    public bool IsEmpty => elements.Count == 0;

    public T this[int i]
    {
        get => elements[i];
        set => elements[i] = value;
    }

    // Constructor

    public CircularArray()
    {
        elements = new List<T>();
        index = 0;
    }

    public T First()
    {
        return elements[0];
    }

    public void Add(T obj)
    {
        elements.Add(obj);
    }

    public void Remove(T obj)
    {
        // Removing an element before the cursor steps the cursor back so it stays on the same
        // item: with [A,B,C] and the cursor at C, removing A turns cursor 2 into 1, still C. A
        // missing item gives -1, which also steps the cursor back.
        int removedIndex = elements.IndexOf(obj);
        elements.Remove(obj);
        if (removedIndex < index)
        {
            DecreaseIndex();
        }
    }

    public T Peek()
    {
        if (elements.Count > 0)
        {
            // Brings a stale cursor back into range, for example after the last item was removed
            // while under the cursor; an empty list returns default.
            if (index > elements.Count - 1)
            {
                index = elements.Count - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }
            return elements[index];
        }
        return default;
    }

    public void Next()
    {
        IncreaseIndex();
    }

    public void Previous()
    {
        DecreaseIndex();
    }

    private void IncreaseIndex()
    {
        index++;
        if (index > elements.Count - 1)
        {
            index = 0;
        }
    }

    private void DecreaseIndex()
    {
        index--;
        if (index < 0)
        {
            index = elements.Count - 1;
        }
    }
}
