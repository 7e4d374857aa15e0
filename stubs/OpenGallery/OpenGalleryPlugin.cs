// Plain stand-in for the phone's picture-gallery plug-in (a device): it loads nothing.
using UnityEngine;

public class OpenGalleryPlugin : MonoBehaviour
{
	public void LoadImageFromFile(string fullPath, UnityEngine.UI.Image target)
	{
	}
}
