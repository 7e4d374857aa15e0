/*
 * An empty component; attaching it adds no behaviour to its GameObject.
 */
using UnityEngine;
using VoxelBusters.CoreLibrary.NativePlugins;
using VoxelBusters.NativePlugins;

public class EveryplayShare : MonoBehaviour {

}
