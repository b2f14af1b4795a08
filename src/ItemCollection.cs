/*
 * Holds an ordered, mutable list of Settings behind both the generic and non-generic collection
 * interfaces, with a timestamp, a query interval and a roaming flag stored beside it through plain
 * get/set pairs. Position-based access reads and writes the inner list directly. Name-based access
 * builds the array of every item's GetCode result and uses the first matching position in the
 * list. Swap exchanges the positions of two items already in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Mobile.Finance.Aspects.Validation;


[DefaultMember("Item")]
[ParameterValidation]
public sealed partial class ItemCollection : ICollection<Settings>, IEnumerable<Settings>, ICollection, IEnumerable
{
    /// <summary>
    /// Order follows Add calls, except where SetItem, SetItemByName or Swap replace entries in
    /// place.
    /// </summary>
    private List<Settings> items;

    private DateTime timestamp;

    private int queryInterval;

    private bool useWhileRoaming;

    public ItemCollection()
    {
        this.items = new List<Settings>();
    }

    public DateTime GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(DateTime timestamp)
    {
        this.timestamp = timestamp;
    }

    public void SetQueryInterval(int queryInterval)
    {
        this.queryInterval = queryInterval;
    }

    public int GetQueryInterval()
    {
        return this.queryInterval;
    }

    public void SetUseWhileRoaming(bool useWhileRoaming)
    {
        this.useWhileRoaming = useWhileRoaming;
    }

    public bool GetUseWhileRoaming()
    {
        return this.useWhileRoaming;
    }

    public Settings GetItem(int index)
    {
        return this.items[index];
    }

    public void SetItem(int index, Settings item)
    {
        this.items[index] = item;
    }

    public Settings GetItemByName(string name)
    {
        // The names array is rebuilt on every call, so lookup is linear, and when two items share
        // a code only the first is ever reached.
        int num = Array.IndexOf<string>(this.GetNames(), name);
        if (num == -1)
        {
            throw new ArgumentOutOfRangeException(StringTable.Get(-398559489), StringTable.Get(-398557863));
        }
        return this.items[num];
    }

    public void SetItemByName(string name, Settings item)
    {
        int num = Array.IndexOf<string>(this.GetNames(), name);
        if (num == -1)
        {
            throw new ArgumentOutOfRangeException(StringTable.Get(-398559489), StringTable.Get(-398557863));
        }
        this.items[num] = item;
    }

    public string[] GetNames()
    {
        // Index i of the array matches index i of the list, which is why the name lookups can use
        // the found position on the list directly.
        string[] array = new string[this.items.Count];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = this.items[i].GetCode();
        }
        return array;
    }

    public void Swap(Settings first, Settings item)
    {
        // Both positions are found before any write, so a missing item throws and leaves the list
        // as it was. For example, with [A, B, C], Swap(A, C) gives num 0 and num2 2, so the list
        // becomes [C, B, A].
        int num = this.items.IndexOf(first);
        if (num == -1)
        {
            throw new InvalidOperationException();
        }
        int num2 = this.items.IndexOf(item);
        if (num2 == -1)
        {
            throw new InvalidOperationException();
        }
        this.items[num] = item;
        this.items[num2] = first;
    }

    public void CopyTo(Array array, int index)
    {
        // Copies from a snapshot array, so Array.Copy throws if the target is too short from index
        // or has an incompatible element type.
        Array.Copy(this.items.ToArray(), 0, array, index, this.items.Count);
    }

    public object SyncRoot
    {
        get
        {
            return null;
        }
    }

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public bool IsSynchronized
    {
        get
        {
            return false;
        }
    }

    public bool Contains(Settings item)
    {
        return this.items.Contains(item);
    }

    public bool Remove(Settings item)
    {
        return this.items.Remove(item);
    }

    public IEnumerator GetEnumerator()
    {
        // This enumerator and the generic one both walk the inner list, so changing the collection
        // during a loop makes the list's enumerator throw.
        return this.items.GetEnumerator();
    }

    public void Add(Settings item)
    {
        this.items.Add(item);
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public void CopyTo(Settings[] array, int index)
    {
        this.items.CopyTo(array, index);
    }

    IEnumerator<Settings> IEnumerable<Settings>.GetEnumerator()
    {
        return this.items.GetEnumerator();
    }
}
