/*
 * Two-level lookup keyed by a (key1, key2) pair. An outer dictionary maps key1 to an inner
 * dictionary that maps key2 to the value. The inner dictionary is created on the first Add for
 * that key1, and every other member goes through both levels.
 */
using System.Collections.Generic;
using System.Linq;

public class MultiDictionary<Tkey1, Tkey2, Tvalue>
{
    private Dictionary<Tkey1, Dictionary<Tkey2, Tvalue>> innerDictionary = new Dictionary<Tkey1, Dictionary<Tkey2, Tvalue>>();

    public MultiDictionary() { }

    public Tvalue this[Tkey1 key1, Tkey2 key2]
    {
        get
        {
            // A missing pair returns default(Tvalue) instead of throwing, so for int values a
            // stored 0 and an absent pair look the same; use ContainsKey to tell them apart.
            if ((this.innerDictionary.ContainsKey(key1) == true) && (this.innerDictionary[key1].ContainsKey(key2) == true))
            {
                return this.innerDictionary[key1][key2];
            }

            return default(Tvalue);
        }
    }

    public List<Tvalue> ToList()
    {
        List<Tvalue> resultList = new List<Tvalue>();
        foreach (var innerDictionaryItem in this.innerDictionary.Values)
        {
            resultList.AddRange(innerDictionaryItem.Values.ToList());
        }

        return resultList;
    }

    public bool ContainsKey(Tkey1 key1, Tkey2 key2)
    {
        if (this.innerDictionary.ContainsKey(key1))
        {
            return this.innerDictionary[key1].ContainsKey(key2);
        }

        return false;
    }

    public void Add(Tkey1 key1, Tkey2 key2, Tvalue val)
    {
        if (this.innerDictionary.ContainsKey(key1))
        {
            // The inner Dictionary.Add throws ArgumentException if this key2 already exists under
            // key1.
            this.innerDictionary[key1].Add(key2, val);
        }
        else
        {
            var inner = new Dictionary<Tkey2, Tvalue>();
            inner.Add(key2, val);
            this.innerDictionary.Add(key1, inner);
        }
    }

    public bool Remove(Tkey1 key1, Tkey2 key2)
    {
        if (this.innerDictionary.ContainsKey(key1))
        {
            // Removing the last key2 leaves an empty inner dictionary under key1, and ContainsKey
            // still reports false for it.
            return this.innerDictionary[key1].Remove(key2);
        }

        return false;
    }
}
