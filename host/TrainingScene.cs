/*
 * Adds two dialogs to the canvas: a BuyPopUpDialog, whose Buy and Cancel buttons call its own
 * methods, and a SpeedUpDialog with a price label and two buttons.
 */
using UnityEngine;

namespace Host
{
	/// <summary>The training's dialogs: buying a skill's upgrade, and speeding a training up with golden boots.</summary>
	public static class TrainingScene
	{
		public static void Build(Transform canvas)
		{
			var buy = MainScene.Dialog("BuyPopUpDialog", canvas).AddComponent<BuyPopUpDialog>();
			buy.title = MainScene.Label("Title", buy.transform);
			buy.description = MainScene.Label("Description", buy.transform);
			buy.price = MainScene.Label("Price", buy.transform);
			MainScene.MakeButton("Buy", buy.transform, "Buy", buy.BuyUpgrade);
			MainScene.MakeButton("Cancel", buy.transform, "Cancel", buy.Dismiss);

			var speedUp = MainScene.Dialog("SpeedUpDialog", canvas).AddComponent<SpeedUpDialog>();
			speedUp.price = MainScene.Label("Price", speedUp.transform);
			// Unlike the buy dialog's buttons, these are handed to the dialog as
			// DialogButtonControl components rather than wired to its methods here.
			speedUp.speedUpButton = MainScene.MakeButton("SpeedUp", speedUp.transform, "Speed Up").gameObject.AddComponent<DialogButtonControl>();
			speedUp.cancelButton = MainScene.MakeButton("Cancel", speedUp.transform, "Cancel").gameObject.AddComponent<DialogButtonControl>();
		}
	}
}
