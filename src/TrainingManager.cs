using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts down the running trainings.
/// </summary>
public class TrainingManager : MonoBehaviour
{
	public List<Training> trainings = new List<Training>();

	public void Add(Training training)
	{
	}

	public void ReregisterTrainings()
	{
	}
}
