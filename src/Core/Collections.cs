/*
 * Ordered maps and lists used across the component. Each keeps its entries in insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CodeBuilders {
  /// <summary>Walks the keys of a map: qH moves to the next key, qe reads it.</summary>
  internal sealed class KeyEnumerator {
    private readonly List<object> keys;
    private int index = -1;

    public KeyEnumerator(IEnumerable keys) {
      this.keys = new List<object>();
      foreach (object key in keys) this.keys.Add(key);
    }

    public bool qH() {
      return ++index < keys.Count;
    }

    public object qe() {
      return keys[index];
    }
  }

  /// <summary>Ordered name/value pairs; enumerates as DictionaryEntry.</summary>
  internal class ParameterCollection : IEnumerable {
    private readonly OrderedDictionary values;

    public ParameterCollection() : this(0) {
    }

    public ParameterCollection(int capacity) {
      values = new OrderedDictionary(capacity);
    }

    public void Set(string key, object value) {
      values[key] = value;
    }

    public void I(string key, object value) {
      Set(key, value);
    }

    public object Get(string key) {
      return key == null ? null : values[key];
    }

    public object h(string key) {
      return Get(key);
    }

    public bool ContainsKey(string key) {
      return key != null && values.Contains(key);
    }

    public bool Contains(string key) {
      return ContainsKey(key);
    }

    public int o() {
      return values.Count;
    }

    public void Y(string key) {
      values.Remove(key);
    }

    public void Clear() {
      values.Clear();
    }

    public KeyEnumerator a() {
      return new KeyEnumerator(values.Keys);
    }

    public IEnumerator GetEnumerator() {
      return values.GetEnumerator();
    }
  }

  /// <summary>Hash map with put (R), get (V), remove (N), count (f) and key walk (I).</summary>
  internal class LookupTable<K, TValue> {
    private readonly Dictionary<K, TValue> entries = new Dictionary<K, TValue>();

    public void R(K key, TValue value) {
      entries[key] = value;
    }

    public TValue V(K key) {
      TValue value;
      return entries.TryGetValue(key, out value) ? value : default(TValue);
    }

    public bool ContainsKey(K key) {
      return entries.ContainsKey(key);
    }

    public void N(K key) {
      entries.Remove(key);
    }

    public int f() {
      return entries.Count;
    }

    public void Clear() {
      entries.Clear();
    }

    public KeyEnumerator I() {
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

    public TItem ItemAt(int index) {
      return items[index];
    }

    public void Set(int index, TItem item) {
      items[index] = item;
    }

    public bool Contains(TItem item) {
      return items.Contains(item);
    }

    public void Clear() {
      items.Clear();
    }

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
