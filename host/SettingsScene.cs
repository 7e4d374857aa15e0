using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The start panel's settings and info button, the info dialog, and the object that answers the phone's Back key.</summary>
	public static class SettingsScene
	{
		public static void Build(GameManager gameManager, Transform canvas, Transform start)
		{
			var settings = MainScene.Make("Settings", start).AddComponent<UpdateSettingsUI>();
			settings.musicToggle = Toggle("Music", settings.transform, gameManager.SetMusic);
			settings.sfxToggle = Toggle("Sound", settings.transform, gameManager.SetSound);
			settings.notificationsToggle = Toggle("Notifications", settings.transform, gameManager.SetNotifications);
			settings.difficulty = MainScene.Label("Difficulty", settings.transform);

			var dialog = MainScene.Dialog("InfoDialog", canvas);
			MainScene.Label("Text", dialog.transform, "Win your league to move up, from Local to International.");
			dialog.AddComponent<InfoDialog>().okButton = MainScene.MakeButton("OK", dialog.transform, "OK").gameObject.AddComponent<DialogButtonControl>();
			var info = MainScene.MakeButton("Info", start, "Info");
			info.onClick.AddListener(info.gameObject.AddComponent<InfoButtonControl>().OnClick);

			MainScene.Make("ExitGame").AddComponent<ExitGame>();
		}

		/// <summary>On, as a new toggle is, until the settings are shown on it.</summary>
		static Toggle Toggle(string name, Transform parent, UnityAction<bool> onValueChanged)
		{
			var toggle = MainScene.Make(name, parent).AddComponent<Toggle>();
			MainScene.Label("Label", toggle.transform, name);
			toggle.isOn = true;
			toggle.onValueChanged.AddListener(onValueChanged);
			return toggle;
		}
	}
}
