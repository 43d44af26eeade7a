/*
 * Tests the game scene through the host. They cover the hint and the controls shown for the input
 * type, the level timer, what the spawner makes as elapsed time grows, the earthquake and floor
 * fire, boxes, health, pickups and inventory. They also cover the scoring and saved records at
 * round end, the crane, the pause and exit menus, restarting, and movement. Tests reach a state by
 * setting LevelTimer or component fields directly, then run frames and check the scene, sounds and
 * save files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest {

	/// <summary>
	/// Index 0 is used as a plain crate, index 3 as a box to push and index 6 as a box that
	/// explodes at zero health.
	/// </summary>
	static List<GameObject> BoxPrefabs { get { return SpawnManager.instance.boxPrefab.boxList; } }
	/// <summary>
	/// Index 0 raises firstAidCount, index 1 raises fireAlarmCount and index 2 is a coin.
	/// </summary>
	static List<GameObject> PickupPrefabs { get { return SpawnManager.instance.boxPrefab.pickupList; } }
	static SimpleHealth Health { get { return Get<SimpleHealth>("Player"); } }

	[Fact]
	public void Game_start_plays_music_shows_the_hint_and_the_controls_for_the_input_type(){
		Start(Scenes.Game, showHint: true);
		Assert.NotNull(Go("panHint"));
		Assert.True(Sound("BGMusic"));
		Assert.NotNull(Go("ArrowControls"));
		Assert.Null(Go("JoystickControl"));
		// Changing the input type takes effect within one frame, with no scene reload.
		GameSettings.instance.inputType = GameSettings.InputType.Touchpad;
		Run("wait 0.02");
		Assert.Null(Go("ArrowControls"));
		Assert.NotNull(Go("JoystickControl"));
	}

	[Fact]
	public void Level_timer_counts_unpaused_scaled_time_and_shows_minutes_or_hours(){
		Start(Scenes.Game);
		LevelTimer timer = LevelTimer.instance;
		timer.elapsedTime = 74.9f;
		timer.gameTime = 10f;
		Run("wait 0.2");
		// Elapsed time of 74.9 + 0.2 = 75.1 s shows as minutes and whole seconds with a leading
		// minus: "-01:15".
		Assert.Equal("-01:15", Get<Text>("txtTimer").text);
		Assert.Equal(10.2f, timer.gameTime, 3);
		// Resetting clears gameTime only; elapsedTime keeps counting at 75.1.
		timer.ResetGameTimer();
		Assert.Equal(0f, timer.gameTime);
		Assert.Equal(75.1f, timer.elapsedTime, 3);
		timer.elapsedTime = 3700f;
		Time.timeScale = 0f;
		// At time scale 0 the timer adds nothing, and PauseTimer also stops it for the next
		// second, so 3700 stays exact.
		Run("wait 1");
		Time.timeScale = 1f;
		timer.PauseTimer();
		Run("wait 1");
		Assert.Equal(3700f, timer.elapsedTime);
		timer.ResumeTimer();
		Run("wait 0.02");
		// Past an hour an hours field appears: 3700.02 s is 1 h 1 min 40 s.
		Assert.Equal("-01:01:40", Get<Text>("txtTimer").text);
	}

	[Fact]
	public void Spawner_keeps_above_the_camera_and_spawns_coins_and_cardboard_first(){
		Start(Scenes.Game);
		// For the first 5 s only cardboard boxes and coins spawn.
		List<string> spawned = Spawned(5f);
		Assert.InRange(spawned.Count, 20, 500);
		Assert.All(spawned, name => Assert.Contains(name, new[] { "CardboardBox1(Clone)", "CardboardBox2(Clone)", "Coin(Clone)" }));
		Assert.Contains("Coin(Clone)", spawned);
		Transform spawner = SpawnManager.instance.transform;
		// The spawner stays exactly 20 above the camera rig.
		Assert.Equal(Go("CameraRig").transform.position.y + 20f, spawner.position.y);
		foreach (GameObject go in EngineHost.Objects.Where(o => o.name.EndsWith("Box1(Clone)"))) {
			Assert.InRange(go.transform.position.x, -8f, 8f);
			// Boxes spawn within 8 of x 0 and within 10 above or below the spawner.
			Assert.InRange(go.transform.position.y, spawner.position.y - 10f, spawner.position.y + 10f);
		}
		// The wood rate ramps from 25 by 0.025 a second, so about a quarter of the boxes are wood.
		LevelTimer.instance.elapsedTime = 21f;
		List<string> boxes = Spawned(40f).FindAll(name => name.Contains("Box"));
		Assert.InRange(boxes.Count(name => name.StartsWith("Wood")) / (float)boxes.Count, 0.15f, 0.4f);
	}

	[Theory]
	[InlineData(21f, "WoodBox", "ExplodingBox FirstAid FireAlarm Poof")]
	[InlineData(90f, "WoodBox ExplodingBox FirstAid FireAlarm Poof", "")]
	public void What_spawns_follows_the_elapsed_time(float elapsed, string present, string absent){
		Start(Scenes.Game);
		LevelTimer.instance.elapsedTime = elapsed;
		string spawned = string.Join(" ", Spawned(15f));
		foreach (string name in present.Split(' ')) Assert.Contains(name, spawned);
		// RemoveEmptyEntries turns the empty string into no names, so the 90 s case checks nothing
		// here.
		foreach (string name in absent.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Assert.DoesNotContain(name, spawned);
	}

	[Fact]
	public void Earthquake_fills_over_60_seconds_then_shakes_and_doubles_spawning_for_10_seconds(){
		Start(Scenes.Game);
		LevelTimer.instance.elapsedTime = 58.9f;
		// At 58.92 s the charge isn't full, so the button is disabled and pressing it starts
		// nothing.
		Run("wait 0.02", "press btnEarthquake");
		Assert.False(Get<Button>("btnEarthquake").interactable);
		Assert.False(Sound("Earthquake"));
		LevelTimer.instance.elapsedTime = 60f;
		// The calm count covers 4 s of normal spawning, and the button is enabled once elapsed
		// time reaches 60.
		int calm = Spawned(4f).Count;
		Assert.True(Get<Button>("btnEarthquake").interactable);
		Run("press btnEarthquake");
		Assert.True(Sound("Earthquake"));
		Assert.Equal(1.5f, Get<CameraShake>("Camera").shake);
		// The quake shakes the camera by 1.5 and spawns more than 1.5 times as much as the calm
		// count.
		Assert.True(Spawned(4f).Count > calm * 1.5);
		Run("wait 5.9");
		Assert.Equal(0f, Get<Image>("imgEarthquake").fillAmount);
		Run("wait 0.5");
		// At 9.9 s after the press the gauge is empty; at 10.4 s it holds about 0.4 of the 60 s
		// refill, about 0.007.
		Assert.InRange(Get<Image>("imgEarthquake").fillAmount, 0.001f, 0.02f);
	}

	[Fact]
	public void Floor_fire_grows_with_game_time_and_burns_whatever_enters_it(){
		Start(Scenes.Game);
		FloorFire fire = FloorFire.instance;
		// At gameTime 0 the fire does 0.1 damage at y -2.5. At 4 s it does 0.2 at y -0.833, and at
		// 10 s 0.25 at y 0.
		Assert.Equal(0.1f, fire.currentDamage, 4);
		Assert.Equal(-2.5f, fire.transform.position.y, 3);
		LevelTimer.instance.gameTime = 3.98f;
		Run("wait 0.02");
		Assert.Equal(0.2f, fire.currentDamage, 4);
		Assert.Equal(-0.833f, fire.transform.position.y, 3);
		LevelTimer.instance.gameTime = 10f;
		Run("wait 0.02");
		Assert.Equal(0.25f, fire.currentDamage, 4);
		Assert.Equal(0f, fire.transform.position.y, 3);
		BoxElement box = Clone(BoxPrefabs[0], "Crate").GetComponent<BoxElement>();
		Run("touch Crate FloorFire", "touch Player FloorFire");
		// A box touching the fire catches fire, and the player burns only while still touching it.
		Assert.True(box.isBoxBurning && Health.isBurning);
		Run("leave Player FloorFire");
		Assert.False(Health.isBurning);
	}

	[Fact]
	public void A_burning_box_shows_its_fire_burns_down_and_goes_in_a_poof(){
		Start(Scenes.Game);
		LevelTimer.instance.gameTime = 100f;
		// Setting the flag on the prefab makes the clone start burning. Every later clone of index
		// 0 in this test also starts burning.
		BoxPrefabs[0].GetComponent<BoxElement>().boxOnFire = true;
		GameObject box = Clone(BoxPrefabs[0], "Burning");
		Run("wait 0.02");
		Assert.Equal(0.7f, box.rigidbody.drag, 3);
		Assert.True(box.transform.FindChild("Fire").gameObject.activeSelf);
		// In its first frame a burning box gets drag 0.7, turns on its Fire child and loses health
		// to 24.5.
		Assert.Equal(24.5f, box.GetComponent<BoxElement>().boxHealth, 3);
		Run("wait 1");
		// Within a second the box has burned away and a Poof is left, which is gone within 3 s
		// more.
		Assert.True(box == null);
		Assert.NotNull(Go("Poof(Clone)"));
		Run("wait 3");
		Assert.Null(Go("Poof(Clone)"));
	}

	[Fact]
	public void An_exploding_box_pushes_bodies_and_hurts_the_player_and_a_burning_box_burns_while_touching(){
		Start(Scenes.Game);
		GameObject near = Clone(BoxPrefabs[3], "Near", 2f, 3f);
		GameObject far = Clone(BoxPrefabs[3], "Far", 0f, 30f);
		// With zero health the bomb explodes on the next frame. It pushes Near at (2, 3) in +x,
		// leaves Far at (0, 30) out of reach, and costs the player 5.
		Clone(BoxPrefabs[6], "Bomb", 0f, 3f).GetComponent<BoxElement>().boxHealth = 0f;
		Run("wait 0.02");
		Assert.True(near.rigidbody.velocity.x > 0);
		Assert.Equal(0f, far.rigidbody.velocity.magnitude);
		Assert.Equal(95f, Health.health);
		Assert.True(Sound("Explosion") && Sound("Ugh"));
		far.GetComponent<BoxElement>().boxOnFire = true;
		far.GetComponent<BoxElement>().boxFireDamage = 3f;
		Run("touch Far Player", "wait 0.1");
		// Touching a burning box for 0.1 s costs 10. Leaving stops the burn, so the next 0.1 s
		// costs nothing.
		Assert.Equal(85f, Health.health, 3);
		Run("leave Far Player", "wait 0.1");
		Assert.Equal(85f, Health.health, 3);
		Run("touch Far Player");
		far.GetComponent<BoxElement>().boxHealth = 0f;
		Run("wait 0.1");
		// With the box at zero health only 2 is lost in 0.1 s, so the burning stops once the box
		// is gone.
		Assert.Equal(83f, Health.health, 3);
	}

	[Fact]
	public void A_box_landing_on_the_head_hurts_pops_and_cannot_hit_again_for_a_second(){
		Start(Scenes.Game);
		GameObject crate = Clone(BoxPrefabs[0], "Crate");
		Run("land Crate");
		// A crate landing on the head costs 5, plays Poof and destroys the crate.
		Assert.Equal(95f, Health.health);
		Assert.True(Sound("Poof"));
		Clone(BoxPrefabs[0], "Hot").GetComponent<BoxElement>().boxOnFire = true;
		Run("land Hot", "wait 0.02");
		// A burning box costs 15 in all, from 95 to 80.
		Assert.Equal(80f, Health.health);
		Assert.True(crate == null);
		GameObject bomb = Clone(BoxPrefabs[6], "Bomb");
		Run("land Bomb", "land Bomb");
		// The second landing right after the first is ignored, so only 5 is lost.
		Assert.Equal(75f, Health.health);
		Run("wait 1.02", "land Bomb");
		// After the one-second cooldown the bomb hurts again. Landing never destroys it.
		Assert.Equal(70f, Health.health);
		Assert.True(bomb != null);
	}

	[Fact]
	public void Health_heals_to_the_maximum_burns_each_step_and_the_round_ends_once_at_zero(){
		Start(Scenes.Game);
		SimpleHealth health = Health;
		health.Damage(30f);
		// 100 - 30 shows "70", and healing 50 stops at 100 instead of reaching 120.
		Assert.Equal("70", Get<Text>("lblHealth").text);
		health.Heal(50f);
		Assert.Equal(100f, Get<Slider>("sldHealth").value);
		Run("touch Player FloorFire", "wait 1");
		// One second in the floor fire at the starting damage of 0.1 costs 5.
		Assert.Equal(95f, health.health, 3);
		Run("leave Player FloorFire");
		health.isBurningBox = true;
		health.boxDamage = 2f;
		Run("wait 1");
		// The burning-box damage takes health past zero to -1. The slider shows 0, the end panel
		// appears and time stops.
		Assert.Equal(-1f, health.health, 3);
		Assert.Equal(0f, Get<Slider>("sldHealth").value);
		Assert.NotNull(Go("panEndGame"));
		Assert.Equal(0f, Time.timeScale);
		float survived = PlayServices.instance.totalDurration;
		health.Damage(10f);
		// Damage after the end adds no duration again, so the round ends only once.
		Assert.Equal(survived, PlayServices.instance.totalDurration);
	}

	[Fact]
	public void Pickups_are_flung_once_collected_on_touch_and_gone_after_their_lifetime(){
		Start(Scenes.Game);
		GameObject aid = Clone(PickupPrefabs[0], "Aid");
		Clone(PickupPrefabs[1], "Alarm");
		Clone(PickupPrefabs[2], "Gold");
		GameObject left = Clone(PickupPrefabs[2], "Left");
		Run("wait 0.02");
		Vector3 flung = aid.rigidbody.velocity;
		Assert.InRange(Math.Abs(flung.x), 2.5f, 3f);
		// Each pickup is flung on its first frame, between 2.5 and 3 sideways and between 3 and 8
		// upward.
		Assert.InRange(flung.y, 3f, 8f);
		Run("wait 0.1", "touch Aid Player", "touch Alarm Player", "touch Gold Player");
		// Touching later leaves the velocity unchanged, so a pickup is flung only once.
		Assert.Equal(flung, aid.rigidbody.velocity);
		Inventory inventory = Get<Inventory>("Player");
		Assert.Equal(1, inventory.firstAidCount);
		Assert.Equal(1, inventory.fireAlarmCount);
		Assert.Equal(1, Get<Scorer>("Player").coinCount);
		Assert.True(Sound("PickupCollect") && Sound("Coin"));
		Run("wait 9.7");
		// By 9.82 s the first-aid pickup is gone while the untouched coin still exists; the coin
		// is gone by 10.12 s.
		Assert.True(aid == null && left != null);
		Run("wait 0.3");
		Assert.True(left == null);
	}

	[Fact]
	public void Inventory_buttons_show_the_counts_and_work_only_when_they_help(){
		Start(Scenes.Game);
		Inventory inventory = Get<Inventory>("Player");
		inventory.firstAidCount = 1;
		inventory.fireAlarmCount = 1;
		Run("wait 0.02", "press btnFirstAid", "press btnFireAlarm");
		Assert.Equal("1", Get<Text>("btnFirstAidLabel").text);
		// At full health and gameTime 0 neither button helps, so both are disabled and the presses
		// use nothing.
		Assert.False(Get<Button>("btnFirstAid").interactable || Get<Button>("btnFireAlarm").interactable);
		Assert.Equal(2, inventory.firstAidCount + inventory.fireAlarmCount);
		Health.Damage(20f);
		LevelTimer.instance.gameTime = 10f;
		Run("wait 0.02");
		Assert.True(Get<Button>("btnFirstAid").interactable && Get<Button>("btnFireAlarm").interactable);
		Run("press btnFirstAid", "press btnFireAlarm");
		// First aid heals 10 (80 to 90), and the fire alarm puts gameTime back to 0 and starts
		// rain, smoke and the water sound.
		Assert.Equal(90f, Health.health);
		Assert.Equal(0f, LevelTimer.instance.gameTime);
		Assert.True(Get<ParticleSystem>("RainParticles").isPlaying && Get<ParticleSystem>("SmokeParticles").isPlaying);
		Assert.True(Sound("Water"));
		Run("wait 0.02");
		// One frame later the fire damage is back to the starting 0.1, and the alarm count shows
		// 0.
		Assert.Equal(0.1f, FloorFire.instance.currentDamage);
		Assert.Equal("0", Get<Text>("btnFireAlarmLabel").text);
	}

	[Fact]
	public void Round_end_shows_the_scores_saves_a_new_high_score_the_totals_and_achievements(){
		WriteRecords(maxScore: 100, totalDurration: 1190, totalCoins: 290);
		Start(Scenes.Game);
		Scorer scorer = Get<Scorer>("Player");
		scorer.coinCount = 10;
		Run("place Player 0 12.34", "wait 0.02");
		// The height shows one decimal, so 12.34 becomes "12.3".
		Assert.Equal("12.3", Get<Text>("txtHeight").text);
		Assert.Equal("10", Get<Text>("txtCoins").text);
		LevelTimer.instance.elapsedTime = 30.5f;
		Health.Damage(1000f);
		Assert.Equal("30.5 sec x -10", Get<Text>("txtElapsedTime").text);
		Assert.Equal("-305", Get<Text>("txtTimeScore").text);
		Assert.Equal("2500", Get<Text>("txtCoinScore").text);
		Assert.Equal("6150", Get<Text>("txtHeightScore").text);
		// 30.5 s × -10 = -305; 10 coins make 2500 (250 each); 12.3 × 500 = 6150. The total is -305
		// + 2500 + 6150 = 8345.
		Assert.Equal("8345", Get<Text>("txtTotal").text);
		Assert.Equal("NEW HIGH SCORE: 8345", Get<Text>("txtHighestScore").text);
		Assert.NotNull(Go("panEndGame"));
		// 8345 beats 100 and replaces it. The duration grows by 30 to 1220 and the coins by 10 to
		// 300.
		Assert.Equal(new[] { 0f, 8345f, 0f, 1220f, 300f, 0f, 0f }, Records());
		PlayServices records = PlayServices.instance;
		// At 300 total coins the first two coin achievements are earned, but the third and fourth
		// are not.
		Assert.True(records.coinAchievements1 && records.coinAchievements2 && records.timeAchievements5);
		Assert.False(records.coinAchievements3 || records.coinAchievements4);
	}

	[Fact]
	public void A_round_below_the_high_score_shows_the_highest_and_keeps_it(){
		WriteRecords(maxScore: 10000);
		Start(Scenes.Game);
		Health.Damage(1000f);
		Text highest = Get<Text>("txtHighestScore");
		Assert.Equal("Highest Score: 10000", highest.text);
		Assert.Equal(35, highest.fontSize);
		// 10000 beats this round's score, so it is shown in size 35 and stays in the file.
		Assert.Equal(10000f, Records()[1]);
	}

	[Fact]
	public void The_crane_moves_one_axis_at_a_time_and_touching_it_finishes_the_level(){
		Start(Scenes.Game);
		Transform crane = Go("Crane").transform;
		Vector3 start = crane.position, last = start;
		for (int i = 0; i < 200; i++) {
			Run("wait 0.02");
			Vector3 now = crane.position;
			// Each frame the crane moves along x or y, never both, and stays within x ±14 and y 18
			// to 22.
			Assert.True(now.x == last.x || now.y == last.y);
			Assert.InRange(now.x, -14f, 14f);
			Assert.InRange(now.y, 18f, 22f);
			last = now;
		}
		Assert.NotEqual(start, last);
		Run("touch Player Crane");
		// Touching the crane freezes time and shows the finish panel; btnFinishEnd stops the
		// music.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Go("panFinish"));
		Run("press btnFinishEnd");
		Assert.False(Go("BGMusic").audio.isPlaying);
	}

	[Fact]
	public void Pause_menu_pauses_resumes_opens_the_exit_panel_restarts_and_goes_back_to_the_menu(){
		Start(Scenes.Game);
		Run("press btnPause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Go("BGMusic").audio.isPlaying);
		Run("press btnResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Go("BGMusic").audio.isPlaying);
		Assert.Null(Go("panPause"));
		Run("press btnPause", "press btnExit", "press btnExitNo");
		Assert.Null(Go("panExit"));
		GameObject player = Go("Player");
		Run("press btnRestart", "wait 0.02");
		// Restart replaces the Player, so the old reference reads as destroyed, and time runs
		// again.
		Assert.True(player == null && Go("Player") != null);
		Assert.Equal(1f, Time.timeScale);
		Run("wait 3");
		Assert.InRange(LevelTimer.instance.elapsedTime, 2.9f, 3f);
		// After 3 s the timer, fire and spawner have restarted from their beginning values.
		Assert.Equal(-1.7f, Go("FloorFire").transform.position.y, 1);
		Assert.Contains(EngineHost.Objects, o => o.name.EndsWith("(Clone)"));
		Run("press btnPause", "press btnExit", "press btnExitYes", "wait 0.02");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		// Leaving through the exit panel loads the menu with time running again.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void A_second_run_from_the_menu_starts_fresh_and_nothing_of_a_run_goes_on_in_the_menu(){
		Start(Scenes.Game);
		Run("press btnPause", "press btnExit", "press btnExitYes", "wait 0.02");
		// No run object follows the player into the menu.
		Assert.DoesNotContain(EngineHost.Objects, o => o.name == "LevelTimer" || o.name == "SpawnManager" || o.name == "FloorFire");
		Run("click Panel", "wait 8.1");
		// The new run's timer starts near 0 instead of going on from the last run.
		Assert.InRange(LevelTimer.instance.elapsedTime, 0f, 0.2f);
	}

	[Fact]
	public void Arrows_and_joystick_move_and_jump_the_player_and_only_one_set_shows(){
		Start(Scenes.Game);
		Transform player = Go("Player").transform;
		Run("hold btnRight", "wait 1", "release btnRight", "hold btnLeft", "wait 0.4", "release btnLeft", "press btnJump", "wait 0.1");
		// 1 s right and 0.4 s left leave x at 3, matching a speed of 5 per second, and the jump
		// reaches y 2 in 0.1 s.
		Assert.Equal(3f, player.position.x, 3);
		Assert.Equal(2f, player.position.y, 3);
		GameSettings.instance.inputType = GameSettings.InputType.Touchpad;
		Run("wait 0.02", "drag Joystick 0.2 0", "wait 1");
		// A 0.2 joystick push leaves x at 3, so the player doesn't move.
		Assert.Equal(3f, player.position.x, 3);
		Run("drag Joystick 0.5 0.5", "wait 1");
		// A 0.5 push for 1 s adds 2.5 to x and also lifts the player to y 4.
		Assert.Equal(5.5f, player.position.x, 3);
		Assert.Equal(4f, player.position.y, 3);
		Run("release Joystick", "drag Joystick 0 0.5", "wait 0.1", "release Joystick");
		// Releasing and then pushing up alone for 0.1 s raises y to 6.
		Assert.Equal(6f, player.position.y, 3);
		Run("press btnShowArrows");
		// The two buttons switch between arrow and joystick controls, and only one set exists at a
		// time.
		Assert.True(Go("ArrowControls") != null && Go("JoystickControl") == null);
		Run("press btnShowJoystick");
		Assert.True(Go("ArrowControls") == null && Go("JoystickControl") != null);
	}
}
