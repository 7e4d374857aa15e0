/*
 * Holds one match's team names and scores and converts them to and from a JSONObject; ToJSON and
 * FromJSON use the same four keys, so a written result reads back.
 */
using System;
using UnityEngine;

public class MatchResult {

	public MatchResult(string homeTeam, int homeScore, String awayTeam, int awayScore) {
		this.homeTeam = homeTeam;
		this.homeScore = homeScore;
		this.awayTeam = awayTeam;
		this.awayScore = awayScore;
	}

	/// <summary>
	/// Team names start as empty strings, not null.
	/// </summary>
	public MatchResult(int homeScore, int awayScore) {
		this.homeTeam = String.Empty;
		this.homeScore = homeScore;
		this.awayTeam = String.Empty;
		this.awayScore = awayScore;
	}

	public String homeTeam {get; set;}
	public String awayTeam {get; set;}
	public int homeScore {get; set;}
	public int awayScore {get; set;}
	
	public JSONObject ToJSON() 
	{
		JSONObject result = new JSONObject(JSONObject.Type.OBJECT);
		result.AddField("homeTeam", homeTeam);
		result.AddField("homeScore", homeScore);
		result.AddField("awayTeam", awayTeam);
		result.AddField("awayScore", awayScore);
		return result;
	}

	public static MatchResult FromJSON(JSONObject jsonObject) 
	{
		// The initializer overwrites the constructor's placeholders; the int cast drops any
		// fraction from the JSON number, so 2.9 becomes 2.
		return new MatchResult(String.Empty, 0, String.Empty, 0) {
			homeTeam = jsonObject["homeTeam"].str,
			awayTeam = jsonObject["awayTeam"].str,
			homeScore = (int)jsonObject["homeScore"].n,
			awayScore = (int)jsonObject["awayScore"].n,
		};
	}
}
