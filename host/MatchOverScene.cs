/*
 * Turns the object under ScreenManager's matchOverAnimator into the match-over panel: it adds an
 * AudioSource and a MatchOverPanelControl, gives the control named AudioClips, and fills the
 * control's fields with labels, images and sections made under the panel. The summary row and the
 * three sound objects go under a separate Prefabs holder, as templates handed to the control
 * rather than visible parts of the panel. Button clicks go to components added on the buttons
 * themselves, or back to ScreenManager. Build ends by building the wallet bar on the canvas, so
 * the wallet sits beside the panels and not inside this one.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.MainScene;

namespace Host
{
	/// <summary>The match-over panel with its summary row and sound prefabs, and the wallet bar the HUD shows over every panel.</summary>
	public static class MatchOverScene
	{
		public static void Build(ScreenManager sm, Transform canvas)
		{
			// Each call makes a new holder, and TeamScene makes its own Prefabs holder too, so the
			// templates from the two builders live under different objects.
			var prefabs = Make("Prefabs", null, false).transform;
			var panel = sm.matchOverAnimator.transform;
			panel.gameObject.AddComponent<AudioSource>();
			var over = panel.gameObject.AddComponent<MatchOverPanelControl>();
			// These clips carry only a name; no sample data is set on them here.
			over.woosh = new AudioClip { name = "woosh" };
			over.coin = new AudioClip { name = "coin" };
			over.hit = new AudioClip { name = "hit" };
			over.heavy_hit = new AudioClip { name = "heavy_hit" };
			over.rollover = new AudioClip { name = "rollover" };
			over.xp = new AudioClip { name = "xp" };

			over.scoresPanel = (RectTransform)Make("Scores", panel).transform;
			over.homeTeam = Label("HomeTeam", over.scoresPanel);
			over.homeTeamScore = Label("HomeScore", over.scoresPanel);
			over.homeWinCrest = Make("HomeCrest", over.scoresPanel).AddComponent<Image>();
			over.awayTeam = Label("AwayTeam", over.scoresPanel);
			over.awayTeamScore = Label("AwayScore", over.scoresPanel);
			over.awayWinCrest = Make("AwayCrest", over.scoresPanel).AddComponent<Image>();
			over.message = Label("Message", panel);
			over.subText = Label("SubText", panel);
			over.Score = Label("Score", panel);

			over.matchSummaryPanel = (RectTransform)Make("Summary", panel).transform;
			over.matchSummaryTable = (RectTransform)Make("Table", over.matchSummaryPanel).transform;
			over.totalPts = Label("Coins", over.matchSummaryPanel);
			over.xpPts = Label("XP", over.matchSummaryPanel);
			over.goldenBoot = Make("GoldenBoot", over.matchSummaryPanel).AddComponent<Image>();
			over.goldenBootsPts = Label("GoldenBoots", over.matchSummaryPanel);

			over.continuePanel = (RectTransform)Make("Continue", panel).transform;
			var done = MakeButton("Done", over.continuePanel, "Done");
			// The listener is the OnClick of a MatchOverDoneBtn added to this same button, so the
			// button carries its own handler.
			done.onClick.AddListener(done.gameObject.AddComponent<MatchOverDoneBtn>().OnClick);
			// Its click calls ShowLeaguePanel(true) on the ScreenManager passed in; the
			// DisableIfNotInLeagueMode component is put on the button's own object.
			MakeButton("Table", over.continuePanel, "League Table", () => sm.ShowLeaguePanel(true)).gameObject.AddComponent<DisableIfNotInLeagueMode>();
			over.xpPts.gameObject.AddComponent<DisableInESportsMode>();

			var row = Make("SummaryRow", prefabs).AddComponent<MatchSummaryRow>();
			row.item = Label("Item", row.transform);
			row.count = Label("Count", row.transform);
			row.points = Label("Points", row.transform);
			over.matchSummaryRowTemplate = row.gameObject;
			// The coin and xp clips are shared with the control's own fields, while the typewriter
			// clip exists only inside its sound object.
			over.CoinSFX = Sound("CoinSFX", prefabs, over.coin);
			over.XpSFX = Sound("XpSFX", prefabs, over.xp);
			over.typewriterSFX = Sound("TypewriterSFX", prefabs, new AudioClip { name = "key" });

			BuildWallet(canvas, prefabs);
		}

		/// <summary>A sound that plays where it is spawned, then goes.</summary>
		static GameObject Sound(string name, Transform prefabs, AudioClip clip)
		{
			var sound = Make(name, prefabs);
			sound.AddComponent<PlaySFX>().playClip = clip;
			sound.AddComponent<RecycleObject>();
			return sound;
		}

		static void BuildWallet(Transform canvas, Transform prefabs)
		{
			var wallet = Make("Wallet", canvas);
			var coins = wallet.AddComponent<CoinResourceManager>();
			coins.balance = Label("Coins", wallet.transform);
			coins.coinIcon = Make("CoinIcon", wallet.transform).AddComponent<Image>();
			var boots = wallet.AddComponent<GBResourceManager>();
			boots.balance = Label("Boots", wallet.transform);
			boots.gbIcon = Make("BootIcon", wallet.transform).AddComponent<Image>();
			var xp = wallet.AddComponent<XPResourceManager>();
			xp.level = Label("League", wallet.transform);
			xp.xpProgressBar = Make("XPBar", wallet.transform).AddComponent<Image>();
			wallet.AddComponent<TrophyResourceManager>().tiProgressBar = Make("TrophyBar", wallet.transform).AddComponent<Image>();
			var energy = wallet.AddComponent<EnergyMeter>();
			energy.energyPanel = (RectTransform)Make("Energy", wallet.transform).transform;
			// The bar label is made under prefabs with the text "|", so the meter gets a template
			// here rather than a child of the wallet.
			energy.energyBar = Label("Bar", prefabs, "|").gameObject;
			energy.timerText = Label("EnergyTimer", wallet.transform);
			energy.buyEnergyButton = MakeButton("BuyEnergy", wallet.transform, "Buy Energy");
		}
	}
}
