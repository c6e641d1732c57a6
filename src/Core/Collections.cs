/*
 * Ordered maps and lists used across the component. Each keeps its entries in insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CodeBuilders {
  /// <summary>Walks the keys of a map: MoveNext moves to the next key, Current reads it.</summary>
  internal sealed class KeyEnumerator {
    /// <summary>
    /// A snapshot of the keys at construction, so later changes to the map don't reach the walk.
    /// </summary>
    private readonly List<object> keys;
    /// <summary>
    /// Starts before the first key: Current throws until MoveNext has returned true, and again once
    /// it returns false.
    /// </summary>
    private int index = -1;

    public KeyEnumerator(IEnumerable keys) {
      this.keys = new List<object>();
      foreach (object key in keys) this.keys.Add(key);
    }

    public bool MoveNext() {
      return ++index < keys.Count;
    }

    public object Current() {
      return keys[index];
    }
  }

  /// <summary>Ordered name/value pairs; enumerates as DictionaryEntry.</summary>
  internal class ParameterCollection : IEnumerable {
    /// <summary>
    /// Set on an existing key replaces the value in place, keeping its position; a new key goes
    /// last.
    /// </summary>
    private readonly OrderedDictionary values;

    public ParameterCollection() : this(0) {
    }

    public ParameterCollection(int capacity) {
      values = new OrderedDictionary(capacity);
    }

    public void Set(string key, object value) {
      values[key] = value;
    }

    public object Get(string key) {
      // A null key gives null instead of throwing, and OrderedDictionary also gives null for a
      // missing key.
      return key == null ? null : values[key];
    }

    public bool ContainsKey(string key) {
      return key != null && values.Contains(key);
    }

    public bool Contains(string key) {
      return ContainsKey(key);
    }

    public int Count() {
      return values.Count;
    }

    public void Remove(string key) {
      values.Remove(key);
    }

    public void Clear() {
      values.Clear();
    }

    public KeyEnumerator Keys() {
      return new KeyEnumerator(values.Keys);
    }

    /// <summary>
    /// Each item is a DictionaryEntry in insertion order; AggregateQuery casts its Key and Value.
    /// </summary>
    public IEnumerator GetEnumerator() {
      return values.GetEnumerator();
    }
  }

  /// <summary>Hash map with Put, Get, Remove, Count and a walk of its Keys.</summary>
  internal class LookupTable<K, TValue> {
    private readonly Dictionary<K, TValue> entries = new Dictionary<K, TValue>();

    public void Put(K key, TValue value) {
      entries[key] = value;
    }

    /// <summary>
    /// A missing key gives default(TValue), such as null or 0, so only ContainsKey tells it from a
    /// stored default.
    /// </summary>
    public TValue Get(K key) {
      TValue value;
      return entries.TryGetValue(key, out value) ? value : default(TValue);
    }

    public bool ContainsKey(K key) {
      return entries.ContainsKey(key);
    }

    public void Remove(K key) {
      entries.Remove(key);
    }

    public int Count() {
      return entries.Count;
    }

    public void Clear() {
      entries.Clear();
    }

    /// <summary>
    /// Walks a snapshot of the keys in the Dictionary's own enumeration order.
    /// </summary>
    public KeyEnumerator Keys() {
      return new KeyEnumerator(entries.Keys);
    }
  }

  internal class StringMap<K, TValue> : LookupTable<K, TValue> {
  }

  /// <summary>Growable list: Add, count (Size), read (ItemAt), write (Set).</summary>
  internal class ItemList<TItem> : IEnumerable<TItem> {
    private readonly List<TItem> items = new List<TItem>();

    public void Add(TItem item) {
      items.Add(item);
    }

    public int Size() {
      return items.Count;
    }

    /// <summary>
    /// ItemAt and Set throw ArgumentOutOfRangeException outside 0 to Size()-1; Set never grows the
    /// list.
    /// </summary>
    public TItem ItemAt(int index) {
      return items[index];
    }

    public void Set(int index, TItem item) {
      items[index] = item;
    }

    /// <summary>
    /// Compares items with their default equality, so reference types without an Equals override
    /// match only the same instance.
    /// </summary>
    public bool Contains(TItem item) {
      return items.Contains(item);
    }

    public void Clear() {
      items.Clear();
    }

    /// <summary>
    /// The enumerator is live: an Add, Set or Clear during the walk makes the next MoveNext throw;
    /// dispose it when done.
    /// </summary>
    public StringEnumerator<TItem> Enumerate() {
      return new StringEnumerator<TItem>(items);
    }

    public IEnumerator<TItem> GetEnumerator() {
      return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return items.GetEnumerator();
    }
  }

  internal class StringCollection<T> : ItemList<T> {
  }

  internal class StringBucket<T> : ItemList<T> {
  }

  internal class PathList : ItemList<string> {
  }

  internal sealed class StringEnumerator<T> : System.IDisposable {
    private readonly IEnumerator<T> items;

    public StringEnumerator(IEnumerable<T> items) {
      this.items = items.GetEnumerator();
    }

    /// <summary>
    /// Valid only after MoveNext has returned true.
    /// </summary>
    public T Current {
      get { return items.Current; }
    }

    public bool MoveNext() {
      return items.MoveNext();
    }

    public void Dispose() {
      items.Dispose();
    }
  }
}
