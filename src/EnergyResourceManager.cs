using UnityEngine;

/// <summary>
/// The players' energy: each match but an eSports one costs a unit, and a unit comes back every
/// five minutes up to the full five. Kept in PlayerPrefs with the time left to the next unit.
/// </summary>
public class EnergyResourceManager : MonoBehaviour
{
	public const int MAX_ENERGY = 5;
	public const float SECONDS_PER_UNIT = 300.0f;

	public int energy;

	private float secondsToNextUnit;
	// Null until the first time is raised, so an empty first time (full energy) is raised too.
	private string shownTime;

	void Awake()
	{
		energy = PlayerPrefs.GetInt("energy", MAX_ENERGY);
		secondsToNextUnit = PlayerPrefs.GetInt("energyTimer", (int)SECONDS_PER_UNIT);
	}

	void OnDisable()
	{
		Save();
	}

	void Update()
	{
		if (energy < MAX_ENERGY)
		{
			secondsToNextUnit -= Time.deltaTime;
			if (secondsToNextUnit <= 0.0f)
			{
				secondsToNextUnit += SECONDS_PER_UNIT;
				energy++;
				Changed();
			}
		}

		string time = string.Empty;
		if (energy < MAX_ENERGY)
		{
			int left = Mathf.CeilToInt(secondsToNextUnit);
			time = string.Format("{0:0}:{1:00}", left / 60, left % 60);
		}
		if (time != shownTime)
		{
			shownTime = time;
			Events.instance.Raise(new TimerUpdatedEvent(time));
		}
	}

	public void ReduceEnergy(int amount)
	{
		if (energy >= MAX_ENERGY)
		{
			secondsToNextUnit = SECONDS_PER_UNIT;
		}
		energy = Mathf.Max(0, energy - amount);
		Changed();
	}

	/// <summary>
	/// Fills the energy up. It raises EnergyUpdatedEvent(false), since true asks for a refill.
	/// </summary>
	public void RefillEnergy()
	{
		energy = MAX_ENERGY;
		Changed();
	}

	private void Changed()
	{
		Save();
		Events.instance.Raise(new EnergyUpdatedEvent(false));
	}

	private void Save()
	{
		PlayerPrefs.SetInt("energy", energy);
		PlayerPrefs.SetInt("energyTimer", Mathf.CeilToInt(secondsToNextUnit));
	}
}
