// Working replacement for the JSONObject library the game saves and talks through (the members the
// game calls). Parsing is handed to System.Text.Json; numbers print in the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	double number;
	public bool b;

	public float n { get { return (float)number; } }
	public float f { get { return (float)number; } }
	public long i { get { return (long)number; } }
	public int Count { get { return list == null ? 0 : list.Count; } }
	public bool IsNull { get { return type == Type.NULL; } }

	public JSONObject() { }

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) { list = new List<JSONObject>(); keys = t == Type.OBJECT ? new List<string>() : null; }
	}

	public JSONObject(string text) : this(text, false) { }

	public JSONObject(string text, bool strict)
	{
		if (string.IsNullOrWhiteSpace(text)) return;
		try
		{
			using (var doc = JsonDocument.Parse(text)) Fill(this, doc.RootElement);
		}
		catch (JsonException) { type = Type.NULL; list = null; keys = null; }
	}

	static void Fill(JSONObject o, JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				o.type = Type.OBJECT; o.list = new List<JSONObject>(); o.keys = new List<string>();
				foreach (var p in e.EnumerateObject()) { var c = new JSONObject(); Fill(c, p.Value); o.keys.Add(p.Name); o.list.Add(c); }
				break;
			case JsonValueKind.Array:
				o.type = Type.ARRAY; o.list = new List<JSONObject>();
				foreach (var item in e.EnumerateArray()) { var c = new JSONObject(); Fill(c, item); o.list.Add(c); }
				break;
			case JsonValueKind.String: o.type = Type.STRING; o.str = e.GetString(); break;
			case JsonValueKind.Number: o.type = Type.NUMBER; o.number = e.GetDouble(); break;
			case JsonValueKind.True: o.type = Type.BOOL; o.b = true; break;
			case JsonValueKind.False: o.type = Type.BOOL; o.b = false; break;
			default: o.type = Type.NULL; break;
		}
	}

	static JSONObject StringObject(string s) { return s == null ? new JSONObject() : new JSONObject { type = Type.STRING, str = s }; }
	static JSONObject NumberObject(double d) { return new JSONObject { type = Type.NUMBER, number = d }; }

	public void AddField(string name, string value) { AddField(name, StringObject(value)); }
	public void AddField(string name, int value) { AddField(name, NumberObject(value)); }
	public void AddField(string name, long value) { AddField(name, NumberObject(value)); }
	public void AddField(string name, float value) { AddField(name, NumberObject(value)); }
	public void AddField(string name, bool value) { AddField(name, new JSONObject { type = Type.BOOL, b = value }); }
	public void AddField(string name, JSONObject value)
	{
		if (type != Type.OBJECT) { type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>(); }
		keys.Add(name);
		list.Add(value ?? new JSONObject());
	}

	public void Add(JSONObject value)
	{
		if (type != Type.ARRAY && type != Type.OBJECT) { type = Type.ARRAY; list = new List<JSONObject>(); }
		list.Add(value ?? new JSONObject());
	}
	public void Add(string value) { Add(StringObject(value)); }
	public void Add(int value) { Add(NumberObject(value)); }
	public void Add(float value) { Add(NumberObject(value)); }
	public void Add(bool value) { Add(new JSONObject { type = Type.BOOL, b = value }); }

	public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT) return null;
		int index = keys.IndexOf(name);
		return index < 0 ? null : list[index];
	}

	public JSONObject this[string name] { get { return GetField(name); } }
	public JSONObject this[int index] { get { return list != null && index >= 0 && index < list.Count ? list[index] : null; } }

	/// <summary>
	/// The pretty flag is ignored here, so output is always compact; the JSONObject library itself
	/// indents its output with new lines and tabs when pretty is true.
	/// </summary>
	public string print(bool pretty = false)
	{
		var sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	public override string ToString() { return print(); }

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.OBJECT:
				sb.Append('{');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					sb.Append(JsonSerializer.Serialize(keys[k])).Append(':');
					list[k].Print(sb);
				}
				sb.Append('}');
				break;
			case Type.ARRAY:
				sb.Append('[');
				for (int k = 0; k < list.Count; k++) { if (k > 0) sb.Append(','); list[k].Print(sb); }
				sb.Append(']');
				break;
			case Type.STRING: sb.Append(JsonSerializer.Serialize(str)); break;
			case Type.NUMBER:
				if (number == System.Math.Floor(number) && System.Math.Abs(number) < 1e15) sb.Append(((long)number).ToString(CultureInfo.InvariantCulture));
				else sb.Append(((float)number).ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			default: sb.Append("null"); break;
		}
	}
}
