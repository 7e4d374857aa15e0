using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts down the running trainings, once a second of game time, until each completes. Picking a
/// match reloads the team's players from the save, so each second it takes up the team's trainings
/// that have not completed, and saves the team with the time left.
/// </summary>
public class TrainingManager : MonoBehaviour
{
	public List<Training> trainings = new List<Training>();

	private MyTeam myTeam;
	private float elapsed;

	void Start()
	{
		myTeam = Singleton<MyTeam>.Instance;
		ReregisterTrainings();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		while (elapsed >= 1.0f)
		{
			elapsed -= 1.0f;
			ReregisterTrainings();
			foreach (Training training in trainings)
			{
				training.CountDown();
			}
			trainings.RemoveAll(x => x.isCompleted);
			if (trainings.Count > 0)
			{
				myTeam.SaveTeamData();
			}
		}
	}

	void OnDisable()
	{
		if (trainings.Count > 0)
		{
			myTeam.SaveTeamData();
		}
	}

	public void Add(Training training)
	{
		trainings.Add(training);
	}

	/// <summary>
	/// Rebuilds the list from the team's trainings that have not completed.
	/// </summary>
	public void ReregisterTrainings()
	{
		trainings.Clear();
		foreach (TeamPlayer player in Singleton<MyTeam>.Instance.players)
		{
			trainings.AddRange(player.trainings.FindAll(x => !x.isCompleted));
		}
	}
}
