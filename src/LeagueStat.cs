/*
 * Holds one team's league table row and orders rows so that sorting puts more points first,
 * breaking ties by goal difference, while equality matches rows by name alone.
 */
using UnityEngine;
using System;


public class LeagueStat : IComparable<LeagueStat>{

	public string name;

	public LeagueStat(string name){
		this.name = name;
	}

	/// <summary>
	/// Goal difference is derived here, e.g. 12 scored and 7 conceded gives 5; later changes to
	/// either goal count do not update it.
	/// </summary>
	public LeagueStat(string name, int gamesPlayed, int wins, int losses, int draws, int goalsScored, int goalsConceded, int totalPoints){
		this.name = name;
		this.gamesPlayed = gamesPlayed;
		this.wins = wins;
		this.losses = losses;
		this.draws = draws;
		this.goalsScored = goalsScored;
		this.goalsConceded = goalsConceded;
		this.goalDifference = goalsScored - goalsConceded;
		this.totalPoints = totalPoints;
	}



	public int gamesPlayed { get; set; }
	public int wins{ get; set; }
	public int losses{ get; set; }
	public int draws{ get; set; }

	public int goalsScored{ get; set; }
	public int goalsConceded{ get; set; }
	public int goalDifference{ get; set; }

	public int totalPoints { get; set; }


	/// <summary>
	/// Returns -1 when this row sorts first: 10 points beats 9, and at equal points a difference of
	/// 4 beats 2. Equal points and difference return 0, even for different names.
	/// </summary>
	public int CompareTo(LeagueStat other){

		if (totalPoints > other.totalPoints) {
			return -1;
		} else if (totalPoints < other.totalPoints) {
			return 1;
		} else {
			if (goalDifference > other.goalDifference) {
				return -1;
			} else if (goalDifference < other.goalDifference) {
				return 1;
			}
			return 0;
		}
	}

	public override bool Equals (object obj)
	{
		if (obj == null || GetType () != obj.GetType ()) {
			return false;
		}
		LeagueStat stat = (LeagueStat)obj;
		return name == stat.name;
	}

	public override int GetHashCode ()
	{
		return 0;
	}

	public override string ToString ()
	{
		return "name: " + this.name + ", overallScore: " + totalPoints;
	}

	public static bool operator ==(LeagueStat x, LeagueStat y)   
	{
		// Casting to object avoids calling this operator again; two nulls are equal, one null is
		// not.
		if ((object)x == null || (object)y == null) {
			return (object)x == (object)y;
		}
		return x.name == y.name;
	}

	public static bool  operator !=(LeagueStat x, LeagueStat y) 
	{
		return !(x == y);
	}

}
