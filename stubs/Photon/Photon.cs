// Plain stand-in for Photon PUN: no server; this player is the master client, owns every view, and Instantiate makes the prefab locally.
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		static readonly PhotonView local = new PhotonView();
		public PhotonView photonView { get { return local; } }
	}
}

public enum PhotonTargets { All, Others }

public class PhotonView
{
	public bool isMine { get { return true; } }

	/// <summary>With no server there is no other player to reach: nothing is sent.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) { }
}

public static class PhotonNetwork
{
	public static bool isMasterClient { get { return true; } }

	/// <summary>A copy of the prefab registered under the name with Resources.Register, placed as given; null (with an error) if none is.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		var prefab = Resources.Load<GameObject>(prefabName);
		if (prefab == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate: no prefab named " + prefabName);
			return null;
		}
		var obj = Object.Instantiate(prefab);
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		return obj;
	}
}
