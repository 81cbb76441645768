// A small replacement for the SimpleJSON plug-in's JSONNode base (the project ships only JSONArray and JSONClass), written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON {

  /// <summary>
  /// Only tags for arrays, objects and string values; SimpleJSON's own enum also has tags for
  /// numbers and booleans.
  /// </summary>
  public enum JSONBinaryTag {
    Array = 1,
    Class = 2,
    Value = 3
  }

  public class JSONNode {

    public virtual JSONNode this[int aIndex] { get { return null; } set {} }
    public virtual JSONNode this[string aKey] { get { return null; } set {} }
    public virtual int Count { get { return 0; } }
    public string Key { get; set; }
    public virtual string Value { get { return ""; } set {} }

    public virtual int AsInt {
      get {
        int result;
        return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
      }
    }

    public virtual void Add(string aKey, JSONNode aItem) {}
    public virtual void Add(JSONNode aItem) { Add("", aItem); }
    public virtual JSONNode Remove(string aKey) { return null; }
    public virtual JSONNode Remove(int aIndex) { return null; }
    public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
    public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
    public override string ToString() { return ""; }
    public virtual string ToString(string aPrefix) { return ToString(); }
    public virtual void Serialize(BinaryWriter aWriter) {}

    // An unwritten placeholder counts as null; everything else compares by reference.
    private static bool IsNullLike(object aObj) {
      return aObj is null || (aObj is JSONLazyCreator lazy && !lazy.Written);
    }

    public static bool operator ==(JSONNode a, object b) {
      if(b is null) {
        return IsNullLike(a);
      }
      return a is null ? IsNullLike(b) : ReferenceEquals(a, b);
    }

    public static bool operator !=(JSONNode a, object b) { return !(a == b); }
    public override bool Equals(object obj) { return this == obj; }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static string Escape(string aText) {
      StringBuilder result = new StringBuilder();
      foreach(char c in aText ?? "") {
        int simple = "\\\"\n\r\t\b\f".IndexOf(c);
        if(simple >= 0) {
          result.Append('\\').Append("\\\"nrtbf"[simple]);
        }
        else if(c < ' ') {
          // Other control characters are not allowed raw in a JSON string either.
          result.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
        }
        else {
          result.Append(c);
        }
      }
      return result.ToString();
    }

    /// <summary>
    /// Accepts only strict JSON and throws a FormatException with the position on anything else,
    /// unlike SimpleJSON's own parser, which is lenient with malformed text. As there, true, false,
    /// null and numbers come back as JSONData holding their literal text.
    /// </summary>
    public static JSONNode Parse(string aJSON) {
      ArgumentNullException.ThrowIfNull(aJSON);
      int pos = 0;
      JSONNode result = ParseValue(aJSON, ref pos);
      SkipSpace(aJSON, ref pos);
      if(pos < aJSON.Length) {
        throw Error("unexpected text after the value", pos);
      }
      return result;
    }

    private static FormatException Error(string aWhat, int aPos) {
      return new FormatException("JSON parse error at position " + aPos + ": " + aWhat);
    }

    private static void SkipSpace(string s, ref int i) {
      while(i < s.Length && (s[i] == ' ' || s[i] == '\t' || s[i] == '\n' || s[i] == '\r')) i++;
    }

    private static JSONNode ParseValue(string s, ref int i) {
      SkipSpace(s, ref i);
      if(i >= s.Length) throw Error("unexpected end of input", i);
      if(s[i] == '{') return ParseObject(s, ref i);
      if(s[i] == '[') return ParseArray(s, ref i);
      if(s[i] == '"') return new JSONData(ParseString(s, ref i));
      foreach(string word in new[] { "true", "false", "null" }) {
        if(string.CompareOrdinal(s, i, word, 0, word.Length) == 0) {
          i += word.Length;
          return new JSONData(word);
        }
      }
      return new JSONData(ParseNumber(s, ref i));
    }

    private static JSONClass ParseObject(string s, ref int i) {
      JSONClass result = new JSONClass();
      i++;
      if(Eat(s, ref i, '}')) return result;
      do {
        SkipSpace(s, ref i);
        if(i >= s.Length || s[i] != '"') throw Error("expected a string key", i);
        string key = ParseString(s, ref i);
        if(!Eat(s, ref i, ':')) throw Error("expected ':'", i);
        result.Add(key, ParseValue(s, ref i));
      } while(Eat(s, ref i, ','));
      if(!Eat(s, ref i, '}')) throw Error("expected ',' or '}'", i);
      return result;
    }

    private static JSONArray ParseArray(string s, ref int i) {
      JSONArray result = new JSONArray();
      i++;
      if(Eat(s, ref i, ']')) return result;
      do {
        result.Add(ParseValue(s, ref i));
      } while(Eat(s, ref i, ','));
      if(!Eat(s, ref i, ']')) throw Error("expected ',' or ']'", i);
      return result;
    }

    // Skips whitespace, then consumes aChar if it comes next.
    private static bool Eat(string s, ref int i, char aChar) {
      SkipSpace(s, ref i);
      if(i >= s.Length || s[i] != aChar) return false;
      i++;
      return true;
    }

    private static string ParseString(string s, ref int i) {
      StringBuilder result = new StringBuilder();
      int start = i++;
      while(i < s.Length) {
        char c = s[i++];
        if(c == '"') return result.ToString();
        if(c < ' ') throw Error("control character in string", i - 1);
        if(c != '\\') {
          result.Append(c);
          continue;
        }
        if(i >= s.Length) break;
        char e = s[i++];
        int simple = "\"\\/bfnrt".IndexOf(e);
        int code;
        if(simple >= 0) {
          result.Append("\"\\/\b\f\n\r\t"[simple]);
        }
        else if(e == 'u' && i + 4 <= s.Length && int.TryParse(s.AsSpan(i, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
          result.Append((char)code);
          i += 4;
        }
        else {
          throw Error("invalid escape", i - 2);
        }
      }
      throw Error("unterminated string", start);
    }

    // Checks the JSON number grammar and returns the literal text.
    private static string ParseNumber(string s, ref int i) {
      int start = i;
      if(i < s.Length && s[i] == '-') i++;
      int digits = i;
      bool ok = Digits(s, ref i) && (s[digits] != '0' || i - digits == 1);
      if(ok && i < s.Length && s[i] == '.') {
        i++;
        ok = Digits(s, ref i);
      }
      if(ok && i < s.Length && (s[i] == 'e' || s[i] == 'E')) {
        i++;
        if(i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
        ok = Digits(s, ref i);
      }
      if(!ok) throw Error("invalid value", start);
      return s.Substring(start, i - start);
    }

    private static bool Digits(string s, ref int i) {
      int start = i;
      while(i < s.Length && s[i] >= '0' && s[i] <= '9') i++;
      return i > start;
    }
  }

  public class JSONData : JSONNode {

    private string m_Data;

    public JSONData(string aData) { m_Data = aData; }
    public JSONData(int aData) { m_Data = aData.ToString(CultureInfo.InvariantCulture); }
    public override string Value { get { return m_Data; } set { m_Data = value; } }
    public override string ToString() { return "\"" + Escape(m_Data) + "\""; }
    public override string ToString(string aPrefix) { return ToString(); }

    public override void Serialize(BinaryWriter aWriter) {
      aWriter.Write((byte)JSONBinaryTag.Value);
      aWriter.Write(m_Data);
    }
  }

  // Stands in for a missing index or key. It equals null until written to; the first write
  // creates a JSONArray or JSONClass, hangs it in the parent, and later writes go to that node.
  internal sealed class JSONLazyCreator : JSONNode {

    private JSONNode m_Node;
    private string m_Key;
    private JSONNode m_Created;

    public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; }

    public JSONLazyCreator(JSONNode aNode, string aKey) {
      m_Node = aNode;
      m_Key = aKey;
    }

    internal bool Written { get { return !(m_Created is null); } }

    private JSONNode Create(bool aArray) {
      if(m_Created is null) {
        m_Created = aArray ? new JSONArray() : new JSONClass();
        if(m_Key == null) {
          m_Node.Add(m_Created);
        }
        else {
          m_Node[m_Key] = m_Created;
        }
      }
      return m_Created;
    }

    // Reads give further placeholders, so chains like node["a"]["b"]["c"] = x work.
    public override JSONNode this[int aIndex] {
      get { return new JSONLazyCreator(this); }
      set { Create(true)[aIndex] = value; }
    }

    public override JSONNode this[string aKey] {
      get { return new JSONLazyCreator(this, aKey); }
      set { Create(false)[aKey] = value; }
    }

    public override void Add(string aKey, JSONNode aItem) {
      Create(string.IsNullOrEmpty(aKey)).Add(aKey, aItem);
    }
  }
}
