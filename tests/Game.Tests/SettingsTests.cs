/*
 * Checks the settings toggles and the info dialog through the Play host. Audio state is read
 * straight from AudioManager's AudioSource and from InfoDialog's AudioSource. Settings must
 * survive play.game.Restart, so they are read again after a fresh start.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SettingsTests
	{
		static AudioSource Music() { return Singleton<AudioManager>.Instance.GetComponent<AudioSource>(); }

		[Fact]
		public void AFlippedToggleChangesItsSettingWhichTheSoundFollowsAndARestartKeeps()
		{
			using (var play = new Play())
			{
				string shown = play.Do("show Settings");
				Assert.Contains("Music: [x]", shown);
				Assert.Contains("Sound: [x]", shown);
				Assert.Contains("Notifications: [x]", shown);
				Assert.Contains("Difficulty: \"LOCAL\"", shown);

				// Turning Music off stops the music source, and turning Sound off mutes other
				// sources such as InfoDialog's. Music is then switched on and off again, so it
				// ends off.
				play.Do("click Music", "click Sound");
				Assert.False(Music().isPlaying);
				Assert.True(Play.Find<AudioSource>("InfoDialog").mute);
				play.Do("click Music");
				Assert.True(Music().isPlaying);
				play.Do("click Music");

				play.game.Restart();

				shown = play.Do("show Settings");
				Assert.Contains("Music: [ ]", shown);
				Assert.Contains("Sound: [ ]", shown);
				Assert.Contains("Notifications: [x]", shown);
				Assert.True(Play.Find<AudioSource>("InfoDialog").mute);
				// With music off, even a direct PlayMusic call must leave the source silent.
				Singleton<AudioManager>.Instance.PlayMusic((int)MUSIC.THEME);
				Assert.False(Music().isPlaying);
			}
		}

		[Fact]
		public void TheInfoButtonOpensTheInfoDialogAndOkClosesIt()
		{
			using (var play = new Play())
			{
				Assert.StartsWith("open: StartPanel, InfoDialog\n", play.Do("click Info", "show"));
				Assert.StartsWith("open: StartPanel\n", play.Do("click InfoDialog/OK", "show"));
				Assert.StartsWith("open: StartPanel, InfoDialog\n", play.Do("click Info", "show"));
				Assert.StartsWith("open: StartPanel\n", play.Do("click InfoDialog/OK", "show"));
			}
		}

		[Fact]
		public void BackSendsTheGameToTheBackgroundWhichPausesItSoTheNextBackDoesAgain()
		{
			using (var play = new Play())
				Assert.Equal(2, play.Printed("key Escape", "key Escape").Split("[phone] the game goes to the background").Length - 1);
		}
	}
}
