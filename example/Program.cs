// The host's part, as Unity would do it: builds the project's scenes in code (objects named after
// the scripts' fields), reports the platform as Android and runs the frame loop on typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the scene scripts from the console. Load builds a scene and runs its first frame, Run turns
/// one command into input flags and frames, and frame advances one step, so scene loads fall
/// between frames.
/// </summary>
public class Program {

	/// <summary>
	/// A fixed step. Engine.Frame scales it by Time.timeScale, so at a scale of zero, frames still
	/// run but level time stands still.
	/// </summary>
	const float frameTime = 1f / 60f;
	/// <summary>The scene's script, which the rest of the game sends its calls to.</summary>
	static MonoBehaviour script;

	static void Main(string[] args) {
		Load(args.Length > 0 ? args[0] : "Level Selection");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
		Engine.Broadcast("OnApplicationQuit");
	}

	/// <summary>Builds the scene and runs its first frame; a scene outside the project is only reported.</summary>
	public static void Load(string scene) {
		// Clear resets objects, started behaviours and timeSinceLevelLoad. PlayerPrefs,
		// Debug.lines and Time.timeScale keep their values, so preferences written in one scene
		// are read by the next.
		Engine.Clear();
		// Set on every load, so another platform must be chosen after Load returns.
		Application.platform = RuntimePlatform.Android;
		Application.loadedLevelName = scene;
		if (scene == "Level Selection") {
			buildLevelSelection();
		} else if (scene == "Level_1" || scene == "Level_0") {
			buildLevel();
		} else {
			// Other names leave an empty scene with no frame run, while script still refers to the
			// previous scene's component, which the send command checks for.
			Console.WriteLine("Scene \"" + scene + "\" is outside this project; prefs: " + prefs());
			return;
		}
		frame();
	}

	public static void Run(string line) {
		// Splitting into at most two parts keeps spaces in the argument: "click life and time"
		// looks up the object "life and time".
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		GameObject target = Named(arg);
		switch (words[0]) {
		case "click":
		case "touch":
		case "release":
			if (!target) {
				Console.WriteLine("No object named \"" + arg + "\"");
				return;
			}
			// Engine.Frame raycasts from here and takes the first active collider object within
			// 0.5 in x and y, so an inactive target is missed.
			Input.mousePosition = target.transform.position;
			// A click spans two frames: mouseDown delivers OnMouseDown in the first, then mouseUp
			// is read by GetMouseButtonUp in the second.
			if (words[0] == "click") {
				Input.mouseDown = true;
				frame();
				Input.mouseUp = true;
			} else {
				// A touch or release lasts one frame and is then cleared, so scripts see only the
				// Began or Ended edge.
				Input.touches.Add(new Touch { position = target.transform.position, phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Ended });
			}
			frame();
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, out key)) {
				Console.WriteLine("Unknown key \"" + arg + "\"");
				return;
			}
			Input.keyHeld = key;
			frame();
			break;
		case "wait":
			float seconds;
			if (!float.TryParse(arg, out seconds)) {
				Console.WriteLine("wait needs seconds");
				return;
			}
			// The count is rounded up, so any part of a frame runs a whole frame: wait 0.01 runs
			// one.
			for (int i = 0; i < seconds / frameTime; i++) {
				frame();
			}
			break;
		case "send":
			string[] parts = arg.Split(new[] { ' ' }, 2);
			if (!script || !Engine.objects.Contains(script.gameObject)) {
				Console.WriteLine("No script in scene \"" + Application.loadedLevelName + "\"");
				return;
			}
			// An optional second word names an object passed as the argument, or null if absent;
			// methods without parameters get no argument.
			script.gameObject.SendMessage(parts[0], parts.Length > 1 ? Named(parts[1]) : null);
			frame();
			break;
		case "focus":
			Engine.Broadcast("OnApplicationPause", arg == "off");
			break;
		case "show":
			foreach (GameObject o in Engine.objects) {
				SpriteRenderer r = o.GetComponent<SpriteRenderer>();
				TextMesh t = o.GetComponent<TextMesh>();
				Console.WriteLine(o.name + (o.activeSelf ? " on" : " off") + " at " + o.transform.position + " scale " + o.transform.localScale
					+ (r && r.sprite ? " sprite " + r.sprite.name : "") + (t ? " text \"" + t.text + "\"" : ""));
			}
			Console.WriteLine("scene \"" + Application.loadedLevelName + "\"; prefs: " + prefs());
			break;
		default:
			Console.WriteLine("Unknown command \"" + words[0] + "\"");
			break;
		}
	}

	/// <summary>Any object of the scene by name, active or not.</summary>
	public static GameObject Named(string name) {
		return Engine.objects.Find(o => o.name == name);
	}

	/// <summary>
	/// Inputs are cleared after each frame so a command's input lasts one frame. A requested scene
	/// loads only after the frame, and its own first frame may request another.
	/// </summary>
	static void frame() {
		Engine.Frame(frameTime);
		Input.touches.Clear();
		Input.mouseDown = Input.mouseUp = false;
		Input.keyHeld = KeyCode.None;
		string scene = Application.levelToLoad;
		if (scene != null) {
			Application.levelToLoad = null;
			Load(scene);
		}
	}

	static string prefs() {
		return string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
	}

	/// <summary>
	/// The constructor registers the object with the engine. Each component's Awake runs as it is
	/// added, before later components exist and before wire fills fields.
	/// </summary>
	static GameObject make(string name, float x, float y, GameObject parent, params Type[] components) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0f);
		if (parent) {
			o.transform.parent = parent.transform;
		}
		foreach (Type type in components) {
			o.AddComponent(type);
		}
		return o;
	}

	/// <summary>Fills the script's fields as the inspector would: objects by the field's name, a clip per clip field.</summary>
	static void wire(MonoBehaviour script) {
		foreach (FieldInfo field in script.GetType().GetFields()) {
			GameObject o = Named(field.Name);
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = field.Name });
			} else if (o && field.FieldType == typeof(GameObject)) {
				field.SetValue(script, o);
			} else if (o && field.FieldType.IsSubclassOf(typeof(Component))) {
				field.SetValue(script, o.GetComponent(field.FieldType));
			}
		}
	}

	/// <summary>
	/// Only the buttons carry a Collider and a DialogButton, and they stand apart so a raycast
	/// finds one. The script's object comes last so wire finds every name.
	/// </summary>
	static void buildLevelSelection() {
		Type sprite = typeof(SpriteRenderer), button = typeof(DialogButton), collider = typeof(Collider);
		make("levelNumber", 0f, 3f, null, sprite);
		make("levelImage", 0f, 0f, null, sprite);
		make("lockedImage", 0f, 0f, null, sprite);
		make("leftBtn", -4f, 0f, null, sprite, collider, button);
		make("rightBtn", 4f, 0f, null, sprite, collider, button);
		make("backBtn", -4f, 4f, null, sprite, collider, button);
		make("driveBtn", 0f, -3f, null, sprite, collider, button);
		make("lockDialog", 0f, -5f, null, sprite);
		make("lockDialogOkButton", 2f, -2f, null, sprite, collider, button);
		make("loadingImage", 0f, 0f, null, sprite).SetActive(false);
		script = make("LevelSelection", 0f, 0f, null, typeof(LevelSelectionScript)).GetComponent<LevelSelectionScript>();
		wire(script);
	}

	/// <summary>
	/// The HUD buttons sit at x = -5 to 5 in steps of 2 under hudObj; hiding hudObj hides them from
	/// raycasts.
	/// </summary>
	static void buildLevel() {
		Type sprite = typeof(SpriteRenderer), text = typeof(TextMesh), camera = typeof(Camera);
		GameObject hud = make("HudCamera", 0f, 0f, null, camera);
		GameObject hudObj = make("hudObj", 0f, 0f, null);
		string[] buttons = { "pauseButton", "lightButton", "raceButton", "breakButton", "gearButton", "nitroButton" };
		for (int i = 0; i < buttons.Length; i++) {
			make(buttons[i], 2f * i - 5f, -4f, hudObj, sprite, typeof(Collider));
		}
		GameObject lifeAndTime = make("life and time", 0f, 4f, hudObj);
		make("timeBar", 0f, 4f, lifeAndTime, sprite);
		make("lifesNumber", 3f, 4f, lifeAndTime, text);
		make("levelStrip", -8f, 2f, null, sprite);
		make("objectiveText", 0f, -5f, make("objectiveDialog", 0f, -5f, null, sprite), text);
		make("objectiveCheck", 0f, -5f, null, sprite).SetActive(false);
		make("checkListDialog", 0f, -5f, null, sprite);
		GameObject progressBar = make("progressBar", 0f, 1f, null, typeof(Animation), typeof(AnimationEventsScript));
		progressBar.GetComponent<Animation>().AddClip("ShowProgress", 3f, "progressBarFinished");
		progressBar.SetActive(false);
		GameObject pauseMenu = make("pauseMenu", 0f, 0f, null, sprite);
		foreach (string name in new[] { "pauseMainMenuButton", "pauseRestartButton", "pauseResumeButton" }) {
			make(name, 0f, 0f, pauseMenu, sprite);
		}
		pauseMenu.SetActive(false);
		make("insideView", 0f, 0f, null);
		make("outsideView", 0f, 0f, null).SetActive(false);
		make("mapCamera", 0f, 50f, null, camera);
		GameObject truck = make("Truck", 0f, 0f, null, typeof(VehiclesManager));
		VehiclesManager drive = truck.GetComponent<VehiclesManager>();
		drive.headLights = make("HeadLights", 0f, 0f, truck);
		drive.headLights.SetActive(false);
		GameObject outsideCamera = make("OutSideCamera", 0f, 0f, null, camera, typeof(SmoothFollowCSharp));
		outsideCamera.GetComponent<SmoothFollowCSharp>().target = truck.transform;
		outsideCamera.SetActive(false);
		string[] triggers = { "startPosition", "startPosition1", "gasStation", "repairShop", "sleepingPosition", "endPosition", "endPosition1", "endPosition2" };
		foreach (string tag in triggers) {
			make(tag, 0f, 0f, null).tag = tag;
		}
		HudCameraScript hudScript = hud.AddComponent<HudCameraScript>();
		wire(hudScript);
		// Set by hand because the truck's object is named Truck, not vehicleManager, so wire
		// leaves this field alone.
		hudScript.vehicleManager = drive;
		script = hudScript;
	}
}
