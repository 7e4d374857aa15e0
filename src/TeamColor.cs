/*
 * A named colour slot with its own JSON form. ToJSON writes the name and the r, g, b and a
 * channels as numbers, and FromJSON rebuilds an instance from those same keys.
 */
using UnityEngine;

public class TeamColor
{
    public TeamColor() {
        // The default Color has every channel at 0 until a colour is set.
        color = new Color ();
    }

    public TeamColor(string name, Color color)
    {
        this.name = name;
        this.color = color;
    }

    public string name
    {
        get;
        set;
    }

    public Color color
    {
        get;
        set;
    }

    public JSONObject ToJSON() {
        var jsonObj = new JSONObject (JSONObject.Type.OBJECT);
        jsonObj.AddField ("name", name);
        jsonObj.AddField ("r", color.r);
        jsonObj.AddField ("g", color.g);
        jsonObj.AddField ("b", color.b);
        jsonObj.AddField ("a", color.a);

        return jsonObj;
    }

    public static TeamColor FromJSON(JSONObject jsonObject) {

        return new TeamColor () {
            name = jsonObject["name"].str,
            color = new Color(jsonObject["r"].n, jsonObject["g"].n, jsonObject["b"].n, jsonObject["a"].n)
        };
    }
}
