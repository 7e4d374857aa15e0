using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The row shown when there are no tournaments; it can say why instead.
/// </summary>
public class eTournamentTemplate : MonoBehaviour
{
	public Text message;

	public void setMessage(string text)
	{
		message.text = text;
	}
}
