// Stand-in for the JSONObject library (not its code): the members ProfileManager calls, handed on
// to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
	readonly JsonNode node;

	public JSONObject()
	{
		node = new JsonObject();
	}

	JSONObject(JsonNode node)
	{
		this.node = node;
	}

	public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
	{
		node = JsonNode.Parse(str);
	}

	public void AddField(string name, float value) { node[name] = value; }
	public void AddField(string name, int value) { node[name] = value; }
	public void AddField(string name, bool value) { node[name] = value; }
	public void AddField(string name, JSONObject value) { node[name] = value.node.DeepClone(); }

	/// <summary>
	/// The field's value, or null where the field is absent.
	/// </summary>
	public JSONObject this[string name]
	{
		get
		{
			JsonNode field;
			return node.AsObject().TryGetPropertyValue(name, out field) ? new JSONObject(field) : null;
		}
	}

	public float f { get { return node.Deserialize<float>(); } }

	public bool HasField(string name)
	{
		return node.AsObject().ContainsKey(name);
	}

	public override string ToString()
	{
		return node.ToJsonString();
	}
}
