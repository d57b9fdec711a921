/*
 * Runs the game's scripts without the engine. The constructor clears the stub EngineLoop,
 * registers BuildScene as the scene builder, builds a persistent Services object, then loads
 * F_Menu. Do reads one text command and passes it on: to the current scene's UI handler, to the
 * selected vehicle as trigger or collision messages, or to Wait, which advances time in fixed
 * frames. Each scene is built from a short spec string that Ui turns into objects, filling the
 * handler's public fields by reflection. Show prints the shared StaticVariables, the track scene's
 * car and camera, and the visible canvas tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds each scene's objects when the game loads it, runs the frames, and
/// feeds in what a player and the physics would, one typed command at a time.
/// </summary>
public class Game {
	/// <summary>
	/// Length of one frame in seconds. Wait advances time in steps of this size.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// The caption for each index that the lang command gives. An index outside 0 to 2 throws when
	/// the caption is looked up.
	/// </summary>
	static readonly string[] languages = { "English", "Hindi", "Spanish" };
	/// <summary>
	/// Names of the collider children that BuildTrack puts on every track. The trigger and exit
	/// commands look these objects up by name.
	/// </summary>
	static readonly string[] triggers = { "RampEntryCamera", "RampExitCamera", "CircelEntry", "CircelExit", "JumpEntryCamera",
		"JumpExitCamera", "CameraGoAway_Speed_Max_300", "CameraGoAway_Speed_Max_400", "Boosters_on", "LevelFail" };
	/// <summary>
	/// The five cars of the current track scene. The list is emptied on every scene build, and
	/// vehicles[0] is the one selected at start.
	/// </summary>
	public readonly List<GameObject> vehicles = new List<GameObject>();
	/// <summary>
	/// Root of the current scene's UI. It stays null for a scene without a canvas (LoadingScene),
	/// so Show then prints no tree.
	/// </summary>
	GameObject canvas;

	/// <summary>The first scene's persistent objects, then F_Menu.</summary>
	public Game() {
		// Removes every object left by an earlier Game, persistent ones included, so a second Game
		// starts from an empty loop.
		EngineLoop.Reset();
		EngineLoop.sceneBuilder = BuildScene;
		// Build holds back Awake and OnEnable until the lambda returns, so SoundsHandler's sources
		// and clips are already set when its Awake runs.
		EngineLoop.Build(() => {
			GameObject services = new GameObject("Services");
			services.AddComponent<ExternalInterfaceHandler>();
			services.AddComponent<GameConfigs2018>();
			SoundsHandler sounds = services.AddComponent<SoundsHandler>();
			sounds._bgSource = services.AddComponent<AudioSource>();
			sounds._effectSource = services.AddComponent<AudioSource>();
			// One clip per enum name, in declaration order, so that (int)eBGSoundSource picks the
			// matching clip in OnChangeBGSound.
			sounds._bgClips = Enum.GetNames(typeof(eBGSoundSource)).Select(n => new AudioClip { name = n }).ToArray();
			sounds._effectClips = Enum.GetNames(typeof(eEffectSoundSource)).Select(n => new AudioClip { name = n }).ToArray();
		});
		// F_Menu is built and its objects are awake and enabled, but Start has not run yet: that
		// waits for the first Step.
		Load("F_Menu");
	}

	/// <summary>Loads a scene at once, as the engine does before the next frame: Awake and OnEnable run, Start not yet.</summary>
	public void Load(string scene) {
		// LoadScene only records the request.
		SceneManager.LoadScene(scene);
		// Carries out the load now instead of at the next frame, so the command that follows
		// already sees the new scene's objects.
		EngineLoop.LoadPending();
	}

	/// <summary>
	/// Null outside track scenes. The car commands then throw, and Program reports the exception.
	/// </summary>
	public GameObject Vehicle { get { return InGameCarHandler.instance ? InGameCarHandler.instance.GetCharSelected() : null; } }

	public void Run(params string[] commands) {
		foreach (string command in commands) Do(command);
	}

	public void Do(string line) {
		// A count of 2 keeps everything after the first word as a single argument. For example,
		// "call OnPlay" gives ["call", "OnPlay"].
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line does nothing.
		if (words.Length == 0) return;
		// Trimmed because the second piece can still carry spaces.
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
			case "click": Click(arg); break;
			// SendMessage runs a parameterless method of that name on every MonoBehaviour of the
			// handler's object, private methods included.
			case "call": Handler().gameObject.SendMessage(arg); break;
			case "lang":
				// Does what a dropdown selection does: sets the value and the caption, then calls
				// the handler's change method with the dropdown.
				UIHandler.Instance._langSelec.value = int.Parse(arg);
				UIHandler.Instance._langSelec.captionText.text = languages[int.Parse(arg)];
				UIHandler.Instance.OnLangchange(UIHandler.Instance._langSelec);
				break;
			// Sets only the carousel's index; no message is sent.
			case "swipe": UIHandler.Instance._ctrl.currentValue = int.Parse(arg); break;
			// Every behaviour on the vehicle gets OnTriggerEnter with the named object's Collider.
			case "trigger": Touch(Vehicle, "OnTriggerEnter", arg); break;
			case "exit": Touch(Vehicle, "OnTriggerExit", arg); break;
			// Takes the first active object with the tag. For example, "hit Finish" finds the
			// Finish child of whichever track is showing.
			case "hit": Vehicle.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag(arg))); break;
			// Parsed with the invariant culture, so "12.5" reads the same whatever the machine's
			// locale is.
			case "speed": Vehicle.GetComponent<RCC_CarControllerV3>().speed = float.Parse(arg, CultureInfo.InvariantCulture); break;
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Console.Write(Show()); break;
			// Any other first word prints the list of commands.
			default: Console.WriteLine("Commands: click NAME, call METHOD, lang N, swipe N, trigger NAME, exit NAME, hit TAG, speed V, wait S, show"); break;
		}
	}

	/// <summary>
	/// The menu scene has a UIHandler and the track scenes have an InGameUIHandler. An Instance
	/// left over from a destroyed scene tests false, so the other one is used.
	/// </summary>
	MonoBehaviour Handler() {
		return UIHandler.Instance ? UIHandler.Instance : InGameUIHandler.Instance;
	}

	/// <summary>A tap: a Button that is switched off or not interactable takes none, nor does a hidden button on a showing page.</summary>
	void Click(string name) {
		// The first active object with that name that has a Button. Names with no Button, such as
		// spr_SignIn, give null and still reach the handler.
		Button button = EngineLoop.Objects.Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if (button != null && !(button.enabled && button.interactable)) {
			Console.WriteLine(name + " is disabled");
		}
		else if (EngineLoop.Objects.SelectMany(g => g.transform.Cast<Transform>()).Any(t => t.name == name && !t.gameObject.activeSelf)) {
			Console.WriteLine(name + " is not on the screen");
		}
		else if (UIHandler.Instance) {
			// The tap reaches the handler by name, not through the Button component.
			UIHandler.Instance.OnButtonClick(name);
		}
		else if (InGameUIHandler.Instance) {
			InGameUIHandler.Instance.OnButtonClick(name);
		}
		else {
			Console.WriteLine("No buttons in " + EngineLoop.sceneName);
		}
	}

	/// <summary>The vehicle enters or leaves the active object of that name.</summary>
	public void Touch(GameObject vehicle, string message, string name) {
		// Objects lists only objects that are active in the hierarchy. Every track has children
		// with the same names, so only the showing track's child is found.
		GameObject other = EngineLoop.Objects.FirstOrDefault(g => g.name == name);
		if (other == null) Console.WriteLine(name + " is not there");
		else vehicle.SendMessage(message, other.GetComponent<Collider>());
	}

	public void Wait(float seconds) {
		// The half-frame margin absorbs float drift. For example, 1.5 s runs while t < 1.49, which
		// gives 75 frames of 0.02 s.
		for (float t = 0f; t < seconds - FrameTime / 2; t += FrameTime) EngineLoop.Step(FrameTime);
	}

	public string Show() {
		string text = "scene " + EngineLoop.sceneName + ", state " + StaticVariables.mGameState + ", coins " + StaticVariables.iTotalCoins
			+ ", levels unlocked " + StaticVariables.iUnlockLevels + "/" + StaticVariables.iTotalLevels
			+ ", vehicles unlocked " + StaticVariables.strUnlockedVehicles + ", music " + SoundsHandler.Instance._bgSource.clip + "\n";
		InGameUIHandler ui = InGameUIHandler.Instance;
		if (ui) {
			// The first shown track among the 15 levels, then the free-mode track; "none" if no
			// track is showing.
			GameObject track = ui._Levels.Append(ui.freemode).FirstOrDefault(t => t.activeSelf);
			GameObject vehicle = Vehicle;
			// BuildVehicle gives every car both of these components.
			RCC_CarControllerV3 car = vehicle.GetComponent<RCC_CarControllerV3>();
			VehicleController vc = vehicle.GetComponent<VehicleController>();
			CameraSmoothFollow cam = ui._camScript;
			text += "level " + StaticVariables.iCurrentLevel + ", track " + (track ? track.name : "none") + "\n"
				+ vehicle.name + ": maxspeed " + car.maxspeed + ", minEngineRPM " + car.minEngineRPM + ", maxEngineRPM " + car.maxEngineRPM
				+ ", engineTorque " + car.engineTorque + ", canControl " + car.canControl + ", boosters " + (vc.mpart_Booster.Any(p => p.isPlaying) ? "playing" : "off")
				+ ", fire " + (vc.obj_Fire.activeSelf ? "shown" : "hidden") + ", damageVal " + vc.damageVal + "\n"
				+ "camera: target " + (cam.target ? cam.target.name : "none") + ", distance " + cam.distance + ", height " + cam.height + ", mode " + cam.mCameraMode + "\n";
		}
		if (canvas) text += Show(canvas.transform, string.Empty);
		return text;
	}

	/// <summary>
	/// Prints only children that are switched on, indented two spaces per level, each with its Text
	/// if it has one. Example: "CoinBar: …" followed by "  obj_PlusButton".
	/// </summary>
	string Show(Transform t, string indent) {
		string text = string.Empty;
		foreach (Transform child in t.Cast<Transform>().Where(c => c.gameObject.activeSelf)) {
			Text label = child.GetComponent<Text>();
			text += indent + child.name + (label != null ? ": " + label.text : string.Empty) + "\n" + Show(child, indent + "  ");
		}
		return text;
	}

	//============= SCENES ==============

	void BuildScene(string scene) {
		// Runs inside EngineLoop.Build, so components added here get Awake and OnEnable only after
		// the builder returns.
		vehicles.Clear();
		canvas = null;
		// An unknown scene name builds nothing. Levels and Game both build the track scene, and
		// only Game shows the free-roam track.
		if (scene == "F_Menu") BuildMenu();
		else if (scene == "LoadingScene") new GameObject("Loading").AddComponent<LoadingScene>();
		else if (scene == "Levels" || scene == "Game") BuildTrackScene(scene == "Game");
	}

	void BuildMenu() {
		UIHandler ui = BuildCanvas<UIHandler>("Language:_langSelec "
			+ "*!obj_Menu ( spr_SignIn !spr_SignOut Rate:btn_Rate btn_UnlockAll ) *!obj_Settings ( !txt_SoundOn !txt_SoundOff ) "
			+ "*!obj_Store ( Levels:btn_UnlockLevels_Store Vehicles:btn_UnlockVehicles_Store ) *!obj_Shop *!obj_DailyBonus "
			+ "*!obj_LevelSelect ( Play:obj_PlayBtn UnlockLevels:btn_UnlockLevels LevelCarousel:_ctrl ) *!obj_FreeCash "
			+ "*!obj_Discount ( txt_DiscountDes txt_DiscountOldCost txt_DiscountNewCost ) *!obj_Rate1 *!obj_Rate2 *!obj_Modes");
		// The spec gives _langSelec only a component of the field's type, so the caption Text is
		// added here.
		ui._langSelec.captionText = ui._langSelec.gameObject.AddComponent<Text>();
		ui._langSelec.captionText.text = languages[0];
		// obj_DailyBonus starts hidden, so the OnEnable of DailyBonusScript runs only when that
		// page is shown.
		ui.obj_DailyBonus.AddComponent<DailyBonusScript>();
		ui.obj_PlayBtn.AddComponent<Image>();
		ui.obj_PlayBtn.AddComponent<Button>();
		ui.obj_PlayBtn.AddComponent<ButtonClickAnimation>();
		// Fifteen child images named "Level 1" to "Level 15", one per level.
		ui._ctrl.gameObject.AddComponent<Example3DObjectCharacter>()._items =
			Enumerable.Range(1, 15).Select(i => Obj("Level " + i, ui._ctrl.transform).AddComponent<Image>()).ToArray();
	}

	void BuildTrackScene(bool freeRoam) {
		InGameUIHandler ui = BuildCanvas<InGameUIHandler>("!obj_InGame ( Controls:mImg_btnControl img_DamageVal _GasImg ) "
			+ "!Airtime_val ( txt_AirTimeVal ) *!obj_VS ( UnlockVehicles:btn_UnlockVehicles_VS !obj_Locked !obj_Unlocked !Buy:obj_BuyBtn ( txt_BuyVal ) "
			+ "!VideoUnlock:obj_VideoUnlockBtn ( txt_VideoVal ) !ShareUnlock:obj_ShareUnlockBtn ) !obj_CC *!obj_Shop "
			+ "*!obj_FreeCash ( FreeCashLike:btn_FC_FB FreeCashInsta:btn_FC_INSTA FreeCashTweet:btn_FC_TWEET FreeCashYoutube:btn_FC_YOUTUBE ) !obj_CoinShop !obj_Free500 !obj_Pause "
			+ "*!obj_LC ( txt_AirTimeLC txt_AirTimeRewards txt_LevelsRewards txt_DestructionRewards txt_Rewards 2X:_2XButton "
			+ "!obj_bestScore UnlockVehicles:btn_UnlockVehicles_LC ) !preLCScoreDoublePopup ( doubleCoinsTxt ) "
			+ "*!obj_LF ( txt_AirTimeLF txt_AirTimeRewards_LF txt_LevelsRewards_LF txt_DestructionRewards_LF txt_Rewards_LF UnlockLevels:btn_UnlockLevels_LF ) "
			+ "*!obj_Rate ( txt_Rate ) *!obj_Share ( txt_Share ) !mg_HelpObj !mg_TaskObj");
		// The steering and button controls are both children of obj_InGame, so they show only
		// while that page does.
		RCC_MobileButtons controls = ui.mImg_btnControl.gameObject.AddComponent<RCC_MobileButtons>();
		controls.obj_Steering = Obj("Steering", ui.obj_InGame.transform);
		controls.obj_Buttons = Obj("Buttons", ui.obj_InGame.transform);
		ui.script_RCC_Mobile = controls;
		ui.msprite_Steering = new Sprite { name = "Steering icon" };
		ui.msprite_Button = new Sprite { name = "Buttons icon" };
		ui._mat = new Material { name = "Track" };
		ui._textures = Enumerable.Range(1, 3).Select(i => new Texture { name = "Track texture " + i }).ToArray();

		// The tags let FindGameObjectWithTag find the two cameras.
		GameObject camera = new GameObject("GameCamera") { tag = "GameCamera" };
		ui._camScript = camera.AddComponent<CameraSmoothFollow>();
		// OnCameraButtonChangeCameraPoint advances its index before reading, so the first press
		// selects (6, 3), then (15, 8), then (10, 5).
		ui._camScript._cameraPoints = new[] { View(10f, 5f), View(6f, 3f), View(15f, 8f) };
		GameObject finishCam = new GameObject("FinishCam") { tag = "FinishCam" };
		finishCam.AddComponent<FinishCameraHandler>().mpart_Effects = new[] { finishCam.AddComponent<ParticleSystem>() };
		ui._Player = new GameObject("MyChar");
		ui._Player.AddComponent<Animator>();
		ui._Player.AddComponent<Collider>();
		new GameObject("Ground").AddComponent<Collider>();
		// "Vehicle 1" to "Vehicle 5"; the first one is selected.
		for (int i = 1; i <= 5; i++) vehicles.Add(BuildVehicle(i));
		new GameObject("Cars").AddComponent<InGameCarHandler>().obj_SelectedVehicle = vehicles[0];

		// The free-roam track: Game's own, and the one that UIHandler.freemode puts in place of a level.
		ui.freemode = BuildTrack("FreeMode", freeRoam);
		// All 15 level tracks start hidden.
		ui._Levels = Enumerable.Range(1, 15).Select(i => BuildTrack("Level " + i, false)).ToArray();
	}

	/// <summary>The scene handler on the canvas, with the fade and the pulsing coin bar and its label that both scenes have, then the spec.</summary>
	T BuildCanvas<T>(string spec) where T : MonoBehaviour, new() {
		// Set before the spec is laid out, so Show can walk this tree.
		canvas = new GameObject("Canvas");
		T ui = canvas.AddComponent<T>();
		// Both scenes share the same prefix: Fade, and CoinBar with its plus button.
		Ui(ui, canvas.transform, "Fade:_img CoinBar ( obj_PlusButton ) " + spec);
		// CoinBar always exists because the prefix creates it.
		GameObject coinBar = canvas.transform.Cast<Transform>().First(t => t.name == "CoinBar").gameObject;
		coinBar.AddComponent<ButtonClickAnimation>();
		coinBar.AddComponent<UpdateCoinCount>()._CoinText = coinBar.AddComponent<Text>();
		return ui;
	}

	static GameObject Obj(string name, Transform parent) {
		GameObject g = new GameObject(name);
		// Setting the parent adds the object to the parent's children, which both enumerations
		// over transforms walk.
		g.transform.parent = parent;
		return g;
	}

	static CameraValues View(float distance, float height) {
		return new CameraValues { _fDistance = distance, _fHeight = height };
	}

	static GameObject BuildVehicle(int no) {
		GameObject car = new GameObject("Vehicle " + no);
		// Starts disabled, so the controller gets no OnEnable and no Update until something
		// enables it.
		car.AddComponent<RCC_CarControllerV3>().enabled = false;
		VehicleController vc = car.AddComponent<VehicleController>();
		vc.iVehicleNo = no;
		vc._cameraVal = new[] { View(12f, 6f), View(8f, 4f), View(10f, 5f), View(5f, 2f), View(20f, 10f) };
		vc._carOpenPos = Obj("DoorPos", car.transform).transform;
		vc._carDOOR = Obj("Door", car.transform);
		vc.obj_Fire = Obj("Fire", car.transform);
		// The fire starts hidden.
		vc.obj_Fire.SetActive(false);
		GameObject boosters = Obj("Boosters", car.transform);
		// Two booster systems, both stopped. Show reports "playing" if either one is playing.
		vc.mpart_Booster = new[] { boosters.AddComponent<ParticleSystem>(), boosters.AddComponent<ParticleSystem>() };
		return car;
	}

	static GameObject BuildTrack(string name, bool active) {
		GameObject track = new GameObject(name);
		// Each trigger child gets a Collider, because Touch passes that Collider on.
		foreach (string trigger in triggers) Obj(trigger, track.transform).AddComponent<Collider>();
		GameObject finish = Obj("Finish", track.transform);
		// The Finish tag is what the "hit Finish" command looks for.
		finish.tag = "Finish";
		finish.AddComponent<Collider>();
		// Set after the children are built, so hiding a track hides its triggers as well.
		track.SetActive(active);
		return track;
	}

	/// <summary>
	/// Lays out UI objects from a spec: "name" or "name:field", "!" for hidden at first, "*" for a
	/// page with its pop-up animation, "( ... )" for children. A field of the handler with that name
	/// takes the object, or a new component of the field's type on it.
	/// </summary>
	static void Ui(MonoBehaviour handler, Transform root, string spec) {
		// The top of the stack is the parent for new objects: "(" pushes the last object made and
		// ")" pops it.
		Stack<Transform> parents = new Stack<Transform>();
		parents.Push(root);
		GameObject last = null;
		foreach (string token in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (token == "(") { parents.Push(last.transform); continue; }
			if (token == ")") { parents.Pop(); continue; }
			// For example, "*!obj_Menu" makes a hidden page named obj_Menu. "Rate:btn_Rate" makes
			// an object named Rate that fills the field btn_Rate.
			string[] parts = token.TrimStart('*', '!').Split(':');
			last = Obj(parts[0], parents.Peek());
			// Checks the whole token, so object names must not contain "*" or "!".
			if (token.Contains('*')) last.AddComponent<PopUpAnimationHandler>();
			if (token.Contains('!')) last.SetActive(false);
			// Without a colon, the object's name is also the field name. Only public instance
			// fields of the handler match.
			FieldInfo field = handler.GetType().GetField(parts[parts.Length - 1]);
			if (field == null) continue;
			// A GameObject field takes the object itself. Any other field type gets a new
			// component of that type added to the object.
			if (field.FieldType == typeof(GameObject)) field.SetValue(handler, last);
			else field.SetValue(handler, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(last, null));
		}
	}
}
