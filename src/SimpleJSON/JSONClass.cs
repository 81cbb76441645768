/*
 * Implements the JSON object node: a string-keyed dictionary of child nodes with lookup by key or
 * position, removal, enumeration, text output and binary serialization. Reading an absent key
 * returns a JSONLazyCreator bound to this object and key, not null. Writing through a key or Add
 * replaces an existing entry. The static JSON class forwards parsing to JSONNode.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON {

  public class JSONClass : JSONNode, IEnumerable {

    private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

    public JSONClass() {}

    public override JSONNode this[string aKey] {
      get {
        if(m_Dict.ContainsKey(aKey)) {
          return m_Dict[aKey];
        }
        // The key is not added to m_Dict here; the returned JSONLazyCreator only holds this object
        // and the key.
        return new JSONLazyCreator(this, aKey);
      }
      set {
        if(m_Dict.ContainsKey(aKey)) {
          m_Dict[aKey] = value;
        }
        else {
          m_Dict.Add(aKey, value);
        }
      }
    }

    public override JSONNode this[int aIndex] {
      get {
        // Positions follow the dictionary's enumeration order, and ElementAt walks it from the
        // start, so each index access takes time linear in Count. Out-of-range reads return null,
        // and out-of-range writes are ignored.
        if(aIndex < 0 || aIndex >= m_Dict.Count) {
          return null;
        }
        return m_Dict.ElementAt(aIndex).Value;
      }
      set {
        if(aIndex < 0 || aIndex >= m_Dict.Count) {
          return;
        }
        string key = m_Dict.ElementAt(aIndex).Key;
        m_Dict[key] = value;
      }
    }

    public override int Count {
      get { return m_Dict.Count; }
    }

    public override void Add(string aKey, JSONNode aItem) {
      // A null or empty key stores the item under a new GUID string, so such items never overwrite
      // each other. The item's Key is still set to the key passed in, so aItem must not be null.
      if(!string.IsNullOrEmpty(aKey)) {
        if(m_Dict.ContainsKey(aKey)) {
          m_Dict[aKey] = aItem;
        }
        else {
          m_Dict.Add(aKey, aItem);
        }
      }
      else {
        m_Dict.Add(Guid.NewGuid().ToString(), aItem);
      }
      aItem.Key = aKey;
    }

    public override JSONNode Remove(string aKey) {
      if(!m_Dict.ContainsKey(aKey)) {
        return null;
      }
      JSONNode removed = m_Dict[aKey];
      m_Dict.Remove(aKey);
      return removed;
    }

    public override JSONNode Remove(int aIndex) {
      if(aIndex < 0 || aIndex >= m_Dict.Count) {
        return null;
      }
      KeyValuePair<string, JSONNode> entry = m_Dict.ElementAt(aIndex);
      m_Dict.Remove(entry.Key);
      return entry.Value;
    }

    public override JSONNode Remove(JSONNode aNode) {
      try {
        // Matches by reference, not by value, and removes only the first match. First throws when
        // nothing matches, and the catch turns that into a null result.
        KeyValuePair<string, JSONNode> entry = m_Dict.Where(k => ReferenceEquals(k.Value, aNode)).First();
        m_Dict.Remove(entry.Key);
        return aNode;
      }
      catch {
        return null;
      }
    }

    public override IEnumerable<JSONNode> Childs {
      get {
        foreach(KeyValuePair<string, JSONNode> entry in m_Dict) {
          yield return entry.Value;
        }
      }
    }

    public IEnumerator GetEnumerator() {
      foreach(KeyValuePair<string, JSONNode> entry in m_Dict) {
        yield return entry;
      }
    }

    public override string ToString() {
      string result = "{";
      foreach(KeyValuePair<string, JSONNode> entry in m_Dict) {
        // The text is longer than two characters only once an entry has been written, so a comma
        // goes before every entry except the first, and an empty object gives "{}".
        if(result.Length > 2) {
          result += ", ";
        }
        result += "\"" + JSONNode.Escape(entry.Key) + "\":" + entry.Value.ToString();
      }
      result += "}";
      return result;
    }

    public override string ToString(string aPrefix) {
      string result = "{ ";
      foreach(KeyValuePair<string, JSONNode> entry in m_Dict) {
        if(result.Length > 3) {
          result += ", ";
        }
        result += "\n" + aPrefix + "   ";
        result += "\"" + JSONNode.Escape(entry.Key) + "\" : " + entry.Value.ToString(aPrefix + "   ");
      }
      result += "\n" + aPrefix + "}";
      return result;
    }

    public override void Serialize(BinaryWriter aWriter) {
      // Writes the Class tag byte and the entry count as an int, then each key as a
      // length-prefixed string followed by its child's own serialization.
      aWriter.Write((byte)JSONBinaryTag.Class);
      aWriter.Write(m_Dict.Count);
      foreach(string key in m_Dict.Keys) {
        aWriter.Write(key);
        m_Dict[key].Serialize(aWriter);
      }
    }
  }

  public static class JSON {
    public static JSONNode Parse(string aJSON) {
      return JSONNode.Parse(aJSON);
    }
  }
}
