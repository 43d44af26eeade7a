/*
 * Tests the intro and main-menu scenes end to end through the host. They cover when scenes load,
 * the looping ambient sounds, the guard's animation states, the first-run hint, and menu
 * navigation read from the "Scene" animator's Menu integer. They also cover leaderboard and
 * achievement reporting, which depends on PLAY_GAMES_ACCOUNT, the settings panel, and the two
 * binary save files. Save files and the account variable are always set before Start because the
 * game reads them when it starts.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// Values seen in these tests: 0 for the main view, 1 after ExitDoor or a signed-in PC click, 3
	/// for signed-in achievements, 4 for the toolbox and 5 during the start-of-game sequence.
	/// </summary>
	Animator Menu { get { return Get<Animator>("Scene"); } }

	[Fact]
	public void Intro_starts_muted_loops_and_loads_the_menu_after_21_seconds(){
		// The mute flag is written before Start so the intro picks it up and starts Wind muted.
		WriteSettings(0, true, true);
		Start();
		AudioSource wind = Go("Wind").audio;
		Assert.True(wind.isPlaying && wind.loop && wind.mute);
		Assert.True(Sound("Crickets"));
		Run("wait 20.9");
		Assert.Equal(Scenes.Intro, Application.loadedLevelName);
		// Together with Start's first frame the intro has run about 20.92 s here, so the menu must
		// load between 20.92 and 21.12 s.
		Run("wait 0.2");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
	}

	[Fact]
	public void Menu_loops_play_and_the_guard_gags_every_7_to_9_seconds_then_idles(){
		Start(Scenes.MainMenu);
		Assert.True(Sound("ChairSqueek") && Sound("Snore") && Sound("Fly"));
		Animator guard = Get<Animator>("SecurityGuard");
		float start = Time.time;
		// The loop polls for at most 500 frames and stops as soon as the guard leaves state 0.
		for (int i = 0; i < 500 && guard.GetInteger("AnimationState") == 0; i++) Run("wait 0.02");
		// This allows 0.1 s of frame slack around the 7 to 9 second gap.
		Assert.InRange(Time.time - start, 6.9f, 9.1f);
		// State 1 is expected to play Slap; any other gag state is expected to play PaperSlap.
		string slap = guard.GetInteger("AnimationState") == 1 ? "Slap" : "PaperSlap";
		Run("wait 0.95");
		Assert.Equal(0, guard.GetInteger("AnimationState"));
		Assert.True(Sound(slap));
	}

	[Fact]
	public void First_run_hint_freezes_time_pages_on_and_once_watched_is_not_shown_again(){
		// With showHint and no settings file the helper writes nothing, so the game starts with
		// the hint not yet watched.
		Start(Scenes.MainMenu, showHint: true);
		Assert.NotNull(Go("panHint"));
		Assert.Equal(0f, Time.timeScale);
		Run("press btnNextHint");
		Assert.NotNull(Go("panHint2"));
		Run("press btnHintWatched");
		Assert.Null(Go("panHint"));
		Assert.Equal(1f, Time.timeScale);
		// This Start reads the file saved when btnHintWatched was pressed, so the hint stays
		// hidden.
		Start(Scenes.MainMenu, showHint: true);
		Assert.Null(Go("panHint"));
	}

	[Fact]
	public void Menu_navigation_sets_the_menu_state_and_quits(){
		Start(Scenes.MainMenu);
		Run("click ExitDoor");
		Assert.Equal(1, Menu.GetInteger("Menu"));
		Run("click Toolbox");
		Assert.Equal(4, Menu.GetInteger("Menu"));
		Run("press btnBack");
		Assert.Equal(0, Menu.GetInteger("Menu"));
		Run("press btnQuit");
		Assert.True(EngineHost.QuitRequested);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 4)]
	[InlineData(2, 5)]
	public void Clicking_the_panel_drops_the_guard_and_loads_the_game_at_8_seconds(int gag, int fall){
		Start(Scenes.MainMenu);
		Animator guard = Get<Animator>("SecurityGuard");
		guard.SetInteger("AnimationState", gag);
		Run("click Panel");
		Assert.Equal(fall, guard.GetInteger("AnimationState"));
		Run("wait 0.52");
		Assert.True(Sound("Slap") && Sound("Born"));
		// The shake and the collider swap have happened by 1.6 s after the click.
		Run("wait 1.08");
		Assert.True(Get<CameraShake>("MainCamera").shake > 0);
		Assert.Null(Go("ObstacleCollider"));
		Assert.NotNull(Go("GroundCollider"));
		Run("wait 1.5");
		Assert.Equal("born", Go("modBoxMan").animation.playing);
		Assert.Equal(5, Menu.GetInteger("Menu"));
		// Time since the click is 0.52 + 1.08 + 1.5 + 4.8 = 7.9 s, still the menu. The next 0.2 s
		// reaches 8.1 s and the game loads.
		Run("wait 4.8");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal(Scenes.Game, Application.loadedLevelName);
	}

	[Theory]
	[InlineData("player", 3)]
	[InlineData(null, 0)]
	public void Calendar_shows_saved_coins_and_opens_achievements_only_when_signed_in(string account, int menu){
		WriteRecords(totalCoins: 150);
		// A non-null account such as "player" counts as signed in; null leaves the game signed
		// out.
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", account);
		Start(Scenes.MainMenu);
		Run("click Callendar");
		Assert.Equal("Coins Collected: 150", Get<Text>("txtTotalCoins").text);
		// Signed in, the calendar opens the achievements view (Menu 3); signed out, the menu stays
		// at 0.
		Assert.Equal(menu, Menu.GetInteger("Menu"));
		Assert.Equal(account != null, output.ToString().Contains("showing the achievements"));
	}

	[Theory]
	[InlineData("player", 1)]
	[InlineData(null, 0)]
	public void PC_reports_the_records_and_shows_the_leaderboard_only_when_signed_in(string account, int menu){
		WriteRecords(maxScore: 900);
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", account);
		Start(Scenes.MainMenu);
		Run("click ExitDoor");
		// The log is cleared so only what the PC click reports is checked.
		output.GetStringBuilder().Clear();
		Run("click PC");
		string log = output.ToString();
		Assert.Equal(menu, Menu.GetInteger("Menu"));
		// 900 comes from slot 1 of the record file written above.
		Assert.Equal(account != null, log.Contains("reported score 900 to leaderboard YOUR_LEADERBOARD_ID"));
		Assert.Equal(account != null, log.Contains("of achievement YOUR_ACHIEVEMENT_ID_5"));
		Assert.Equal(account != null, log.Contains("showing leaderboard YOUR_LEADERBOARD_ID"));
	}

	[Fact]
	public void A_second_visit_to_the_menu_uses_the_kept_records_and_reports_earned_achievements(){
		WriteRecords(totalCoins: 150);
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player");
		Start(Scenes.Game);
		Get<SimpleHealth>("Player").Damage(1000);
		// The round ended through Damage, and two frames let the menu load and report the earned
		// achievement.
		Run("press btnMainMenu", "wait 0.04");
		Assert.Contains("reported progress 100 of achievement YOUR_ACHIEVEMENT_ID_1", output.ToString());
		Run("click Callendar");
		Assert.Equal("Coins Collected: 150", Get<Text>("txtTotalCoins").text);
		// The account is cleared before the PC click and the menu stays at 0, as in the signed-out
		// case.
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
		Run("click PC");
		Assert.Equal(0, Menu.GetInteger("Menu"));
	}

	[Fact]
	public void Settings_panel_fills_in_tries_the_sounds_and_saves(){
		Start(Scenes.MainMenu);
		Run("press btnSettings");
		Assert.True(Get<Toggle>("togInput").isOn);
		// The sliders show the 0.8 volumes on a 0 to 100 scale.
		Assert.Equal(80f, Get<Slider>("sldMusic").value);
		Assert.Equal(80f, Get<Slider>("sldSFX").value);
		Assert.False(Get<Toggle>("togMute").isOn);
		Assert.False(Go("MusicTest").audio.isPlaying || Go("SFXTest").audio.isPlaying);
		Assert.Equal(0.8f, GameSettings.instance.gameVolume);
		// Turning the toggle off selects Touchpad, and moving the music slider to 50 plays
		// MusicTest at 0.5 while the ambient Snore stays silent.
		Run("set togInput off", "set sldMusic 50");
		Assert.Equal(GameSettings.InputType.Touchpad, GameSettings.instance.inputType);
		Assert.Equal("Touchpad", Get<Text>("lblInput").text);
		Assert.True(Go("MusicTest").audio.isPlaying);
		Assert.Equal(0.5f, Go("MusicTest").audio.volume);
		Assert.False(Go("Snore").audio.isPlaying);
		// Muting leaves SFXTest playing but stops MusicTest and mutes the other sounds.
		Run("set sldSFX 40", "set togMute on");
		Assert.True(Go("SFXTest").audio.isPlaying && !Go("MusicTest").audio.isPlaying);
		Assert.True(Go("Snore").audio.mute);
		Run("press btnSaveSettings");
		Assert.Null(Go("panSettings"));
		// Saving removes both test sounds and applies the 40 SFX setting to Snore as 0.4.
		Assert.False(Sound("MusicTest") || Sound("SFXTest"));
		Assert.Equal(0.4f, Go("Snore").audio.volume);
		// Closing the panel without saving also removes the test sound.
		Run("press btnSettings", "press btnCloseSettings");
		Assert.Null(Go("panSettings"));
		Assert.False(Sound("MusicTest"));
		// A fresh Start reads back what btnSaveSettings wrote.
		Start();
		Assert.Equal(0.5f, GameSettings.instance.gameVolume);
		Assert.True(GameSettings.instance.isMuted);
		Assert.Equal(GameSettings.InputType.Touchpad, GameSettings.instance.inputType);
	}

	[Fact]
	public void Settings_file_is_read_at_start(){
		// Input value 1 in the file is read as Touchpad.
		WriteSettings(1, true, true);
		Start();
		Assert.Equal(GameSettings.InputType.Touchpad, GameSettings.instance.inputType);
		Assert.True(GameSettings.instance.isMuted && GameSettings.instance.isHintWatched);
	}

	[Theory]
	[InlineData("gamesettings.dat", null, 14)]
	[InlineData("gamesettings.dat", new byte[] { 1, 2, 3 }, 14)]
	[InlineData("playservices.dat", null, 28)]
	[InlineData("playservices.dat", new byte[] { 1, 2, 3 }, 28)]
	public void A_missing_or_short_save_file_is_replaced_by_the_defaults(string file, byte[] content, int size){
		if (content != null) File.WriteAllBytes(Saved(file), content);
		Start(Scenes.MainMenu, showHint: true);
		Assert.Equal(size, new FileInfo(Saved(file)).Length);
		Assert.Equal(0.8f, GameSettings.instance.sfxVolume);
		Assert.Equal(GameSettings.InputType.Buttons, GameSettings.instance.inputType);
		Assert.False(GameSettings.instance.isMuted || GameSettings.instance.isHintWatched);
		// A zero sum shows that neither record carried over from the broken file.
		Assert.Equal(0f, PlayServices.instance.maxScore + PlayServices.instance.totalCoins);
	}

	[Fact]
	public void Records_are_read_at_start_reported_after_sign_in_and_saved_after_a_round(){
		WriteRecords(maxScore: 900, totalCoins: 150);
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player");
		Start(Scenes.Game);
		Assert.Equal(150f, PlayServices.instance.totalCoins);
		Assert.Contains("reported score 900 to leaderboard YOUR_LEADERBOARD_ID", output.ToString());
		Get<Scorer>("Player").coinCount = 4;
		Get<SimpleHealth>("Player").Damage(1000);
		// Slot 4 is the saved total coins: 150 read at start plus the 4 of this round gives 154.
		Assert.Equal(154f, Records()[4]);
	}
}
