using UnityEngine;

/// <summary>
/// The players' energy: one unit a match.
/// </summary>
public class EnergyResourceManager : MonoBehaviour
{
	public int energy;

	public void ReduceEnergy(int amount)
	{
	}

	public void RefillEnergy()
	{
	}
}
