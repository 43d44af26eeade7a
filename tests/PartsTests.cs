/*
 * Tests single components on their own: the camera follow and shake, the audio manager's create,
 * play, delete, mute and volume calls, the FPS label, CheckRender, the health label,
 * UnsupportedAppStateClient and the spawn area gizmo. Positions are compared as strings where
 * frame-by-frame smoothing leaves small float errors, because Vector3.ToString rounds to one
 * decimal.
 */
using System;
using System.Linq;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest {

	[Fact]
	public void Cameras_follow_their_targets_and_the_shake_snaps_back(){
		Start(Scenes.Game);
		Run("place Player 3 10", "wait 0.02");
		// BackCamera keeps x at 0 and sits 2 above the player at y 10.
		Assert.Equal(new Vector3(0, 12, -10), Go("BackCamera").transform.position);
		// After one frame the rig has moved only part of the way. After 2 s it has reached the
		// player's x and 6 above the player's y.
		Assert.Equal(new Vector3(0.6f, 8f, -10f).ToString(), Go("CameraRig").transform.position.ToString());
		Run("wait 2");
		Assert.Equal(new Vector3(3, 16, -10).ToString(), Go("CameraRig").transform.position.ToString());
		CameraShake shake = Get<CameraShake>("Camera");
		shake.shake = 0.5f;
		Run("wait 0.1");
		Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
		Run("wait 0.5");
		// About 0.6 s after the shake was set to 0.5 it has died out and the camera snaps back to
		// zero.
		Assert.Equal(Vector3.zero, shake.transform.localPosition);
		Application.LoadLevel(Scenes.MainMenu);
		Run("wait 0.02");
		Go("Scene").transform.position = new Vector3(4, 0, 0);
		Run("wait 3");
		Transform rig = Go("CameraRig").transform;
		// In the menu the rig follows the Scene object's x of 4 and tilts about 11.3 degrees down.
		Assert.Equal(new Vector3(4, 2, -10).ToString(), rig.position.ToString());
		Assert.Equal(11.3f, rig.rotation.eulerAngles.x, 1);
	}

	[Fact]
	public void Audio_manager_creates_plays_pauses_removes_mutes_and_sets_volumes_by_type(){
		Start();
		AudioManager audio = AudioManager.instance;
		int count = audio.activeAudio.Count;
		audio.CreateFileByName("Unknown", audio.transform, true, false, true);
		audio.CreateFileByName("Snore", audio.transform, true, false, false);
		// The unknown name adds nothing, so the count grows only by Snore. That makes Snore's ID
		// the old count.
		Assert.Equal(count + 1, audio.activeAudio.Count);
		AudioSource snore = Go("Snore").audio;
		Assert.False(snore.isPlaying);
		audio.PlaySoundByID(count);
		Assert.True(snore.isPlaying);
		audio.PauseAll();
		Assert.False(snore.isPlaying);
		audio.PlayAll();
		audio.StopSoundByID(count);
		Assert.False(snore.isPlaying);
		audio.MuteAllSounds();
		Assert.True(snore.mute && Go("Wind").audio.mute);
		audio.UnMuteAllSounds();
		Assert.False(snore.mute);
		audio.CreateFileByName("Slap", audio.transform, false, false, true);
		Time.timeScale = 0f;
		Run("wait 2");
		// Slap survives 2 s at time scale 0, so its lifetime runs on scaled time. It is gone once
		// about a second of normal time has passed.
		Assert.True(Sound("Slap"));
		Time.timeScale = 1f;
		Run("wait 1.02");
		Assert.False(Sound("Slap"));
		audio.DeleteSoundsByName("Snore");
		audio.DeleteSoundByNameNow("Wind");
		Assert.False(Sound("Snore") || Sound("Wind"));
		audio.DeleteSoundByID(0);
		Run("wait 29.9");
		// After DeleteSoundByID(0), Crickets still exists at 29.9 s and is gone by 30.1 s.
		Assert.True(Sound("Crickets"));
		Run("wait 0.2");
		Assert.False(Sound("Crickets"));
		audio.CreateFileByName("Fly", audio.transform, true, false, true);
		audio.StopAndDeleteAll();
		// StopAndDeleteAll stops Fly at once, while Go can still find the object in the same
		// frame.
		Assert.False(Go("Fly").audio.isPlaying);
		GameSettings.instance.sfxVolume = 0.25f;
		GameSettings.instance.gameVolume = 0.5f;
		// Ugh follows the SFX volume, BGMusic follows the game volume, and Click gets 1 from
		// neither setting.
		Assert.Equal(0.25f, audio.GetVolumeByType(audio.GetPrefabAudio("Ugh")));
		Assert.Equal(0.5f, audio.GetVolumeByType(audio.GetPrefabAudio("BGMusic")));
		Assert.Equal(1f, audio.GetVolumeByType(audio.GetPrefabAudio("Click")));
	}

	[Fact]
	public void FPS_display_draws_milliseconds_and_frames_across_the_top(){
		Start(Scenes.Game);
		Run("wait 3");
		string label = EngineHost.Labels.Single(drawn => drawn.Key.name == "FPS").Value;
		// The frame time of 20.0 ms matches 50 fps (1000 / 20). The label is drawn as an 800 by 9
		// strip at the top-left.
		Assert.Equal("20.0 ms (50 fps) at (0, 0) 800x9, size 14", label);
	}

	[Fact]
	public void CheckRender_sends_the_object_back_when_it_leaves_a_trigger(){
		Start(Scenes.MainMenu);
		Run("place modBoxMan 9 9", "leave modBoxMan ScreenBounds");
		// Leaving the ScreenBounds trigger puts the object back at (0, 5, 0), whatever its earlier
		// position.
		Assert.Equal(new Vector3(0, 5, 0), Go("modBoxMan").transform.position);
	}

	[Fact]
	public void Health_slider_label_shows_the_slider_value(){
		Start(Scenes.Game);
		Run("set sldHealth 42");
		Text label = Get<Text>("lblHealth");
		Assert.Equal("42", label.text);
		label.text = "";
		// The handler is called with a null argument and still shows 42, so the label is read from
		// the slider.
		Get<GUIElements>("EventSystem").HealthSliderChanged(null);
		Assert.Equal("42", label.text);
	}

	[Fact]
	public void Unsupported_app_state_client_refuses_null_and_throws_its_message(){
		Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
		var client = new UnsupportedAppStateClient("no saved state here");
		Assert.Equal("no saved state here", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
		// Both methods throw NotImplementedException carrying the message given to the
		// constructor.
		Assert.Equal("no saved state here", Assert.Throws<NotImplementedException>(() => client.UpdateState(0, new byte[1], null)).Message);
	}

	[Fact]
	public void Spawn_area_gizmo_is_a_red_wire_box_as_wide_as_the_level(){
		Start(Scenes.Game);
		SpawnManager.instance.OnDrawGizmos();
		// The box is centred on the spawner at y 26 and is 16 wide, the same as the -8 to 8 spawn
		// range.
		Assert.Equal("wire cube RGBA(1.000, 0.000, 0.000, 1.000) at (0.0, 26.0, 0.0) size (16.0, 1.0, 10.0)", EngineHost.Gizmos.Single());
	}
}
