/*
 * Builds the intro, main menu and game scenes in code. Build picks a builder by name, and each
 * builder creates named GameObjects, adds components and sets the fields and button listeners the
 * scripts expect. Helpers make a plain object, a text label, a button with a label child, or a
 * held button with down and up events. Panels are filled while active and switched off at the end,
 * so their buttons exist but stay hidden until opened. Boxes, pickups and the poof are also
 * registered with EngineHost as prefabs.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The three scenes the scripts name, built in code as a scene file would hold them, with every
/// reference wired as the inspector would.
/// </summary>
public static class Scenes {

	public const string Intro = "sceIntro";
	public const string MainMenu = "sceMainMenu";
	public const string Game = "sceGameAlphabackup";

	// name, seconds, type: a clip for every sound name the scripts play
	const string Clips = "Wind 30 Music,Crickets 30 Music,BGMusic 120 Music,MusicTest 10 Music,ChairSqueek 4 SFX,Snore 4 SFX,"
		+ "Fly 4 SFX,Slap 1 SFX,PaperSlap 1 SFX,SFXTest 2 SFX,Born 2 SFX,Explosion 2 SFX,Ugh 1 SFX,Poof 1 SFX,Water 3 SFX,"
		+ "PickupCollect 1 SFX,Coin 1 SFX,Earthquake 10 SFX,Click 0.2 Default";

	public static void Build(string name){
		switch (name) {
		case Intro: BuildIntro(); break;
		case MainMenu: BuildMainMenu(); break;
		case Game: BuildGame(); break;
		// An unknown name throws instead of building an empty scene.
		default: throw new ArgumentException("no scene " + name);
		}
	}

	static void BuildIntro(){
		GameObject audio = Obj("AudioManager");
		ManagedAudioPrefab prefab = audio.AddComponent<ManagedAudioPrefab>();
		foreach (string clip in Clips.Split(',')) {
			string[] spec = clip.Split(' ');
			// Each entry reads "name seconds type", so "Slap 1 SFX" gives a mono clip of 1 × 44100
			// = 44100 samples and "Click 0.2 Default" one of 8820. Seconds parse with the
			// invariant culture, so the dot works under any locale.
			float seconds = float.Parse(spec[1], System.Globalization.CultureInfo.InvariantCulture);
			// The type word must name a member of ManagedAudioClip.AudioType or Enum.Parse throws;
			// each clip is registered under its own name.
			prefab.audioList.Add(new ManagedAudioClip(AudioClip.Create(spec[0], (int)(seconds * 44100), 1, 44100, false), spec[0],
				(ManagedAudioClip.AudioType)Enum.Parse(typeof(ManagedAudioClip.AudioType), spec[2]), 1f));
		}
		// AudioManager is added after the clip list is complete, on the same object as its
		// ManagedAudioPrefab.
		audio.AddComponent<AudioManager>();
		Obj("GameSettings").AddComponent<GameSettings>();
		Obj("IntroSceneController").AddComponent<IntroSceneController>();
	}

	static void BuildMainMenu(){
		GameObject scene = Obj("Scene");
		scene.AddComponent<Animator>();
		MainMenuController menu = scene.AddComponent<MainMenuController>();
		Obj("SecurityGuard").AddComponent<Animator>();
		GameObject hero = Obj("modBoxMan", null, 0, 5);
		hero.AddComponent<Animation>();
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<Collider>();
		Obj("ScreenBounds").AddComponent<Collider>().isTrigger = true;

		// The rig sits at (0, 2, -10), equal to the offset handed to CameraMovement from the Scene
		// object at the origin.
		GameObject rig = Obj("CameraRig", null, 0, 2, -10);
		CameraMovement movement = rig.AddComponent<CameraMovement>();
		movement.target = scene.transform;
		movement.offset = new Vector3(0, 2, -10);
		// Children are placed relative to their parent, so MainCamera at local (0, 0, 0) is at the
		// rig's (0, 2, -10).
		GameObject camera = Obj("MainCamera", rig.transform);
		camera.AddComponent<CameraShake>();
		CheckRender check = hero.AddComponent<CheckRender>();
		check.camera = camera;
		// HeroSpawn is at y 5, the spot where the hero starts.
		check.position = Obj("HeroSpawn", null, 0, 5);

		Obj("ObstacleCollider").AddComponent<Collider>();
		menu.groundCollider = Obj("GroundCollider");
		menu.groundCollider.AddComponent<Collider>();
		// The ground collider is built and then switched off, so it takes no contacts until
		// something activates it.
		menu.groundCollider.SetActive(false);

		PlayServices playServices = Obj("PlayServices").AddComponent<PlayServices>();
		GUIElements gui = Obj("EventSystem").AddComponent<GUIElements>();
		gui.menuController = menu;
		gui.playServices = playServices;

		Transform canvas = Obj("Canvas").transform;
		Text totalCoins = Label("txtTotalCoins", canvas);
		// Each clickable is a child of Scene with a collider and its own GUIElements sharing the
		// menu, play services and coin label, so a "click" command sends OnMouseDown to it.
		foreach (string name in new[] { "ExitDoor", "PC", "Callendar", "Toolbox", "Panel" }) {
			GameObject clickable = Obj(name, scene.transform);
			clickable.AddComponent<Collider>();
			GUIElements element = clickable.AddComponent<GUIElements>();
			element.menuController = menu;
			element.playServices = playServices;
			element.txttotalCoins = totalCoins;
		}
		menu.hintPanel = Hint(gui, canvas);
		GameObject settings = Settings(gui, canvas);
		// The lambda captures the settings panel built just above, so that panel must exist before
		// this button.
		Btn("btnSettings", canvas, () => gui.ShowSettings(settings));
		Btn("btnBack", canvas, gui.BackToMain);
		Btn("btnQuit", canvas, gui.QuitGame);
	}

	static void BuildGame(){
		Transform canvas = Obj("Canvas").transform;
		GUIElements gui = Obj("EventSystem").AddComponent<GUIElements>();
		Obj("Scene").AddComponent<Animator>();
		Label("txtTimer", canvas);
		Label("txtCoins", canvas);
		Label("txtHeight", canvas);
		Obj("LevelTimer").AddComponent<LevelTimer>();
		GameObject fire = Obj("FloorFire", null, 0, -2.5f);
		fire.AddComponent<Collider>().isTrigger = true;
		fire.AddComponent<FloorFire>();

		GameObject player = Obj("Player");
		// The tag lets FindGameObjectWithTag("Player") find this object, as the host's "land"
		// command does.
		player.tag = "Player";
		player.AddComponent<Collider>();
		SimpleHealth playerHealth = player.AddComponent<SimpleHealth>();
		Inventory inventory = player.AddComponent<Inventory>();
		Scorer scorer = player.AddComponent<Scorer>();
		TouchController touch = player.AddComponent<TouchController>();
		touch.controller = player.AddComponent<RaycastCharacterController>();

		GameObject rig = Obj("CameraRig", null, 0, 6, -10);
		rig.tag = "MainCamera";
		rig.AddComponent<CameraFollowPlayer>().player = player;
		CameraShake shake = Obj("Camera", rig.transform).AddComponent<CameraShake>();
		Obj("BackCamera").AddComponent<Camera>().player = player;
		Obj("FPS").AddComponent<FPSDisplay>();

		GameObject spawner = Obj("SpawnManager", null, 0, 26);
		SpawnManager spawnManager = spawner.AddComponent<SpawnManager>();
		spawnManager.boxPrefab = spawner.AddComponent<BoxesPrefab>();
		spawnManager.levelLeftBound = -8f;
		spawnManager.levelRightBound = 8f;
		GameObject poof = Obj("Poof");
		poof.AddComponent<PoofDestruct>();
		EngineHost.Prefab(poof);
		for (int i = 0; i < 7; i++) {
			// Indexes 0–2 make cardboard boxes, 3–5 wood and 6 the exploding one. The first six
			// names add i % 3 + 1, so i = 4 gives "WoodBox2" and i = 6 gives plain "ExplodingBox".
			BoxElement.BoxTypes type = i < 3 ? BoxElement.BoxTypes.Cardboard : i < 6 ? BoxElement.BoxTypes.Wood : BoxElement.BoxTypes.Exploding;
			GameObject box = Obj(type + "Box" + (i < 6 ? (i % 3 + 1).ToString() : ""));
			box.tag = "Box";
			// Each box gets two children, a "Fire" particle system and a "Box" object, before its
			// own components.
			Obj("Fire", box.transform).AddComponent<ParticleSystem>();
			Obj("Box", box.transform);
			box.AddComponent<Rigidbody>();
			box.AddComponent<Collider>();
			BoxElement element = box.AddComponent<BoxElement>();
			element.boxType = type;
			element.poof = poof;
			// Only wood boxes override health, fall damage and weight; the others keep
			// BoxElement's defaults.
			if (type == BoxElement.BoxTypes.Wood) {
				element.boxHealth = 50f;
				element.boxFallDamage = 10f;
				element.boxWeight = 20f;
			}
			box.AddComponent<BoxHitDetector>();
			// Each box is both registered as a prefab and put in the boxList of the BoxesPrefab
			// that SpawnManager holds.
			EngineHost.Prefab(box);
			spawnManager.boxPrefab.boxList.Add(box);
		}
		foreach (Pickup.PickupTypes type in new[] { Pickup.PickupTypes.HPRegen, Pickup.PickupTypes.FireAlarm, Pickup.PickupTypes.Coin }) {
			// The HPRegen pickup is named "FirstAid"; the others take their enum names,
			// "FireAlarm" and "Coin".
			GameObject item = Obj(type == Pickup.PickupTypes.HPRegen ? "FirstAid" : type.ToString());
			item.AddComponent<Rigidbody>();
			item.AddComponent<Collider>();
			Pickup pickup = item.AddComponent<Pickup>();
			pickup.pickupType = type;
			pickup.durration = 10f;
			EngineHost.Prefab(item);
			spawnManager.boxPrefab.pickupList.Add(item);
		}

		GameObject finish = Obj("panFinish", canvas);
		Btn("btnFinishEnd", finish.transform, gui.ShowEndGame);
		Btn("btnFinishMenu", finish.transform, gui.NavigateToMainMenu);
		GameObject crane = Obj("Crane", null, 0, 20);
		crane.AddComponent<Collider>().isTrigger = true;
		crane.AddComponent<Crane>().panelFinish = finish;

		GameObject arrows = Obj("ArrowControls", canvas);
		// Left and right are held buttons bound to the touch controller's down and up methods;
		// jump is a plain button.
		Hold("btnLeft", arrows.transform, touch.LeftMoveDown, touch.LeftMoveUp);
		Hold("btnRight", arrows.transform, touch.RightMoveDown, touch.RightMoveUp);
		Btn("btnJump", arrows.transform, touch.Jump);
		GameObject joystick = Obj("JoystickControl", canvas);
		touch.joystick = Obj("Joystick", joystick.transform).AddComponent<Joystick>();
		GameController controller = Obj("GameController").AddComponent<GameController>();
		controller.arrowControl = arrows;
		controller.touchControl = joystick;
		controller.gui = gui;
		// SwithJoystick sits on the GameController's object and gets the same two control groups.
		SwithJoystick swith = controller.gameObject.AddComponent<SwithJoystick>();
		swith.arrows = arrows;
		swith.joystick = joystick;
		Btn("btnShowJoystick", canvas, swith.ShowJoystick);
		Btn("btnShowArrows", canvas, swith.ShowArrows);

		inventory.btnFirstAid = Btn("btnFirstAid", canvas, () => gui.ActivateHealth(inventory));
		inventory.btnFireAlarm = Btn("btnFireAlarm", canvas, () => gui.ActivateFireAlarm(inventory));
		inventory.rainParticles = Obj("RainParticles").AddComponent<ParticleSystem>();
		inventory.smokeParticles = Obj("SmokeParticles").AddComponent<ParticleSystem>();
		// The button is built with no listener because its listener needs the Earthquake
		// component, which is added to this button first. The listener is attached once that
		// component is wired.
		Button quake = Btn("btnEarthquake", canvas, null);
		Earthquake earthquake = quake.gameObject.AddComponent<Earthquake>();
		earthquake.btnEarthquake = quake;
		earthquake.cameraShake = shake;
		earthquake.guiImage = Obj("imgEarthquake", quake.transform).AddComponent<Image>();
		quake.onClick.AddListener(() => gui.ActivateEarthQuake(earthquake));
		Slider health = Obj("sldHealth", canvas).AddComponent<Slider>();
		playerHealth.healthSlider = health;
		Label("lblHealth", health.transform);
		// The listener ignores the new value and passes the slider itself, the same pattern
		// Settings uses.
		health.onValueChanged.AddListener(value => gui.HealthSliderChanged(health));

		controller.hintPanel = Hint(gui, canvas);
		GameObject settings = Settings(gui, canvas);
		GameObject pause = Obj("panPause", canvas);
		GameObject exit = Obj("panExit", canvas);
		Btn("btnPause", canvas, () => gui.OpenPauseMenu(pause));
		Btn("btnResume", pause.transform, () => gui.ClosePauseMenu(pause));
		Btn("btnRestart", pause.transform, gui.RestartGame);
		Btn("btnSettings", pause.transform, () => gui.ShowSettings(settings));
		Btn("btnExit", pause.transform, () => gui.ShowExitPanel(exit));
		Btn("btnExitYes", exit.transform, gui.NavigateToMainMenu);
		Btn("btnExitNo", exit.transform, () => gui.HideExitPanel(exit));
		// The pause and exit panels are switched off only after their buttons are made, so the
		// buttons exist, hidden, inside them.
		pause.SetActive(false);
		exit.SetActive(false);

		GameObject end = Obj("panEndGame", canvas);
		// The same end panel serves GameController and Scorer; Scorer's labels are its children.
		controller.endGamePanel = end;
		scorer.guiPanel = end;
		scorer.guiElement = gui;
		scorer.guiElapsedTime = Label("txtElapsedTime", end.transform);
		scorer.guiTimeScore = Label("txtTimeScore", end.transform);
		scorer.guiCoin = Label("txtCoin", end.transform);
		scorer.guiCoinScore = Label("txtCoinScore", end.transform);
		scorer.guiHeight = Label("txtHeightTotal", end.transform);
		scorer.guiHeightScore = Label("txtHeightScore", end.transform);
		scorer.guiTotal = Label("txtTotal", end.transform);
		scorer.guiHighestScore = Label("txtHighestScore", end.transform);
		Btn("btnPlayAgain", end.transform, gui.RestartGame);
		Btn("btnMainMenu", end.transform, gui.NavigateToMainMenu);
		end.SetActive(false);
	}

	/// <summary>The hint's two pages and its buttons; closed until a script opens it.</summary>
	static GameObject Hint(GUIElements gui, Transform canvas){
		GameObject hint = Obj("panHint", canvas);
		GameObject next = Obj("panHint2", hint.transform);
		// The second hint page starts hidden inside the first, and the whole panel is hidden
		// before it is returned.
		next.SetActive(false);
		Btn("btnNextHint", hint.transform, () => gui.ShowNextHint(next));
		Btn("btnCloseHint", hint.transform, () => gui.HideHint(hint));
		Btn("btnHintWatched", hint.transform, () => { gui.HintWatched(); gui.HideHint(hint); });
		hint.SetActive(false);
		return hint;
	}

	static GameObject Settings(GUIElements gui, Transform canvas){
		GameObject panel = Obj("panSettings", canvas);
		Toggle input = Obj("togInput", panel.transform).AddComponent<Toggle>();
		// The toggle is set before any listener is attached, so the starting value calls nothing
		// in gui.
		input.isOn = true;
		Label("lblInput", input.transform).text = "Buttons";
		input.onValueChanged.AddListener(on => gui.ToggleInputChanged(input));
		Slider music = Obj("sldMusic", panel.transform).AddComponent<Slider>();
		Label("lblMusic", music.transform);
		music.onValueChanged.AddListener(value => gui.OnSoundChanged(music));
		Slider sfx = Obj("sldSFX", panel.transform).AddComponent<Slider>();
		Label("lblSFX", sfx.transform);
		sfx.onValueChanged.AddListener(value => gui.OnSFXChanged(sfx));
		Toggle mute = Obj("togMute", panel.transform).AddComponent<Toggle>();
		Label("lblMute", mute.transform).text = "Mute";
		mute.onValueChanged.AddListener(on => gui.MuteToggle(mute));
		Btn("btnSaveSettings", panel.transform, () => gui.SaveSettings(panel));
		Btn("btnCloseSettings", panel.transform, () => gui.CloseSettings(panel));
		panel.SetActive(false);
		return panel;
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0){
		GameObject go = new GameObject(name);
		// The parent is set first, then the local position. The parent setter keeps the world
		// position, and the coordinates given then replace it relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text Label(string name, Transform parent){
		return Obj(name, parent).AddComponent<Text>();
	}

	static Button Btn(string name, Transform parent, UnityAction onClick){
		Button button = Obj(name, parent).AddComponent<Button>();
		// Each button carries a child Text named after it plus "Label", e.g. "btnJumpLabel".
		Label(name + "Label", button.transform);
		// A null action leaves the button without a listener, for callers that add one later.
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static void Hold(string name, Transform parent, UnityAction down, UnityAction up){
		Hold hold = Obj(name, parent).AddComponent<Hold>();
		hold.down.AddListener(down);
		hold.up.AddListener(up);
	}
}

/// <summary>
/// What a scene's event trigger does for a button that is held: a pointer-down and a pointer-up event.
/// </summary>
public class Hold : MonoBehaviour {
	/// <summary>
	/// Both events are created with the field, so listeners can be added at once; the host's hold
	/// and release commands invoke them.
	/// </summary>
	public UnityEvent down = new UnityEvent();
	public UnityEvent up = new UnityEvent();
}
