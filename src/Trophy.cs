/*
 * Holds a trophy's name, type, league level and ranking points, and converts it to and from a JSON
 * object, storing the enum type as its integer value. Two trophies count as equal when their names
 * match, whatever their other fields.
 */
using UnityEngine;

/// <summary>
/// Trophy.
/// </summary>
public class Trophy {

	public int leagueLevel;
	public string name;
	public float points {get; set;}						// points when ranking
	public TROPYTYPE tropyType {get; set;}

	private Trophy(){}

	public Trophy(string name, TROPYTYPE tropyType, int leagueLevel, float points) {
		this.name = name;
		this.tropyType = tropyType;
		this.leagueLevel = leagueLevel;
		this.points = points;
	}

	public JSONObject ToJSON(){
		JSONObject trophyJSON = new JSONObject (JSONObject.Type.OBJECT);
		trophyJSON.AddField("name", name);
		trophyJSON.AddField("leagueLevel", leagueLevel);
		trophyJSON.AddField("trophyType", (int)tropyType);
		trophyJSON.AddField("points", points);
		return trophyJSON;
	}

	public static Trophy FromJSON(JSONObject jsonObject) {
		Trophy trophy = new Trophy ();
		Debug.LogError ("Trophy: " + jsonObject.print (false));
		trophy.name = jsonObject["name"].str;
		trophy.leagueLevel = (int)jsonObject ["leagueLevel"].f;
		// ToJSON writes the type as an int, so it is read back from the numeric value and cast to
		// the enum.
		trophy.tropyType = (TROPYTYPE)((int)jsonObject ["trophyType"].n);
		trophy.points = jsonObject ["points"].f;

		return trophy;
	}

	public override bool Equals(object obj) {
		if (obj == null || GetType() != obj.GetType()) {
			return false;
		}

		Trophy p = (Trophy)obj;
		return (name == p.name);
	}

	/// <summary>
	/// Every instance hashes to the same value, which stays consistent with the name-only Equals
	/// because equal names always give equal hashes.
	/// </summary>
	public override int GetHashCode() {
		return 0;
	}
}
