/*
 * Builds a fixed scene of game objects and components: three device screens, icon, rotate, spin,
 * zoom and URL buttons, and the camera rigs. It then drives the scene from text commands. Build
 * must run first, because it resets the engine and fills the static fields that State reads for
 * the "state" command. Do turns each other command into engine input (touches, mouse pointer, key
 * events or screen size), advances exactly one frame of FrameStep seconds, then clears the touches
 * again. The "frames" command only advances time. State prints the controller's device, icons,
 * layers, URLs, screen textures, scroll buttons and camera angles.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Seconds per simulated frame. Every input command costs one frame, and "frames 50" moves
	/// Time.time on by about 1 second, which is the length Animated gives every clip.
	/// </summary>
	public const float FrameStep = 0.02f;
	/// <summary>
	/// Build fills these and State reads all of them, so Build has to run before any "state"
	/// command.
	/// </summary>
	public static Layout_Vis_Controller Controller;
	public static Camera_Zoom Zoom;
	public static Orbit_Camera_Controller Orbit;
	public static AutoSpinCamera AutoSpin;
	public static ArtworkGUI Artwork;
	public static GameObject Adjusted;

	public static void Build(string[] urls)
	{
		// Empties the scene list, coroutines, clock, touches, event and GUI focus, so a second
		// Build keeps nothing from the first.
		Engine.Clear();
		// The "screen" command can change this size later.
		Screen.width = 1024;
		Screen.height = 768;
		Controller = new GameObject("Layout_Vis_Controller").AddComponent<Layout_Vis_Controller>();
		// There are always three addresses: missing arguments become empty strings and extra ones
		// are dropped, so one argument gives [arg, "", ""].
		Controller.URL_addresses = Enumerable.Range(0, 3).Select(i => i < urls.Length ? urls[i] : "").ToArray();
		Controller.URL_address_icon_box = new GameObject("URL_address_icon_box");
		Controller.URL_address_bar = new[] { new Rect(0.1f, 0.1f, 0.8f, 0.05f), new Rect(0.1f, 0.2f, 0.8f, 0.05f), new Rect(0.1f, 0.3f, 0.8f, 0.05f) };
		Controller.URL_address_bar_word_limit = 200;

		// A single 1x1 texture is shared as the blank image of all three screens.
		Texture blank = new Texture2D(1, 1);
		// These scales follow the order of device_screens below: iPhone, iPad, iMac.
		Vector3[] screenShapes = { new Vector3(0.64f, 1, 1.136f), new Vector3(1.536f, 1, 2.048f), new Vector3(2.56f, 1, 1.44f) };
		Controller.device_screens = new[] { new GameObject("iPhone_Screen"), new GameObject("iPad_Screen"), new GameObject("iMac_Screen") };
		Controller.device_screens_scroll_controllers = new ScrollTextureController[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject screen = Controller.device_screens[i];
			screen.transform.localScale = screenShapes[i];
			// The Renderer supplies the material whose texture, tiling and offset State prints for
			// this screen.
			screen.AddComponent<Renderer>();
			FitTextureToScreen fit = screen.AddComponent<FitTextureToScreen>();
			// The scroll component is stored in the controller's array and is given this same
			// object's fit component, as the embed component is below.
			ScrollTextureController scroll = Controller.device_screens_scroll_controllers[i] = screen.AddComponent<ScrollTextureController>();
			scroll.TextureScretchController = fit;
			EmbedTexture embed = screen.AddComponent<EmbedTexture>();
			embed.blankimage = blank;
			embed.FitTextureController = fit;
			embed.ScrollController = scroll;
		}

		// Each icon gets its own texture instance, so State can tell active from inactive by
		// reference: Texture does not override Equals, so Contains matches only the same object.
		Controller.ActiveDeviceIcons = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Controller.InactiveDeviceIcons = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Controller.Device_Icon_Buttons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Icon i sits at x = 100 + 100i (100, 200, 300), y 700, and sends ChangeDevice with
			// the integer i to the controller.
			Touch_Up_Down_Send_Command icon = Button("Device_Icon" + i, 100 + 100 * i, 700, Controller.gameObject);
			icon.Enable_Touch_Same = icon.Send_Touch_Same_Integer = true;
			icon.Touch_Same_FunctionName = "ChangeDevice";
			icon.Touch_Same_Integer = i;
			Controller.Device_Icon_Buttons[i] = icon.gameObject;
		}

		// Every clip gets length 1, so at FrameStep a morph lasts 50 frames.
		Controller.Morphing_Device = Animated("Morphing_Device", "Device", "iphone_ipad", "iphone_imac", "ipad_iphone", "ipad_imac", "imac_iphone", "imac_ipad");
		Controller.Morphing_Stand = Animated("Morphing_Stand", "Stand", "imac_stand", "imac_stand_reverse");
		Controller.Morphing_iPad_Buttons = Animated("Morphing_iPad_Buttons", "PadButtons", "ipad_button_show", "ipad_button_hide");
		Controller.Morphing_iPhone_Buttons = Animated("Morphing_iPhone_Buttons", "PhoneButtons", "iphone_button_show", "iphone_button_hide");
		// No field keeps this object; only its name and its Screen tag identify it.
		Animated("Morphing_Screen", "Screen", "ipad_imac_screen", "imac_ipad_screen", "ipad_iphone_screen", "iphone_ipad_screen", "imac_iphone_screen", "iphone_imac_screen");
		Controller.Static_Phone_Tag_Name = "Static_Phone";
		Controller.Static_Tablet_Tag_Name = "Static_Tablet";
		Controller.Static_Monitor_Tag_Name = "Static_Monitor";
		// The inner assignment yields part, so both the _Body and _Buttons objects get the tag,
		// and State's layer list prints two values per tag while both are active.
		foreach (string part in new[] { "Static_Phone", "Static_Tablet", "Static_Monitor" })
			new GameObject(part + "_Body").tag = new GameObject(part + "_Buttons").tag = part;

		Controller.vertical_scroll_button_position = new[] { new Rect(0.9f, 0.4f, 0.08f, 0.08f), new Rect(0.9f, 0.5f, 0.08f, 0.08f) };
		Controller.vertical_scroll_buttons = new[] { new GameObject("Scroll_Up"), new GameObject("Scroll_Down") };
		Controller.horizontal_scroll_button_position = new[] { new Rect(0.4f, 0.9f, 0.08f, 0.08f), new Rect(0.5f, 0.9f, 0.08f, 0.08f) };
		Controller.horizontal_scroll_buttons = new[] { new GameObject("Scroll_Left"), new GameObject("Scroll_Right") };
		// Of these four cameras, only index 0 is moved and handed to the raycaster below.
		Controller.GUI_Cameras = Enumerable.Range(0, 4).Select(i => new GameObject("GUI_Camera" + i).AddComponent<Camera>()).ToArray();
		// ScreenPointToRay adds the screen point to this position, so a touch at (100, 700) has
		// ray origin (100, 700, -10). That origin lies inside the first icon's box, which spans 60
		// to 140 and 660 to 740, at distance 9.5.
		Controller.GUI_Cameras[0].transform.localPosition = new Vector3(0, 0, -10);

		Zoom = new GameObject("Main_Camera").AddComponent<Camera_Zoom>();
		// Camera_Zoom and its camera share one object, so State reads the zoom z from that
		// object's transform.
		Zoom.MainCamera = Zoom.gameObject.AddComponent<Camera>();
		Zoom.startZoom = 7;
		Zoom.targetZoom = new float[] { 6, 7, 8 };
		Zoom.minZoom = new float[] { 4, 5, 6 };
		Zoom.maxZoom = new float[] { 8, 9, 10 };
		Zoom.ZoomSpeed = 0.4f;
		Controller.ZoomController = Zoom.gameObject;

		AutoSpin = new GameObject("CamHolder").AddComponent<AutoSpinCamera>();
		// camHolder is the spinner's own transform, which State prints as camHolder.
		AutoSpin.camHolder = AutoSpin.transform;
		AutoSpin.Spin = new Vector3(0, 1, 0);
		Orbit = new GameObject("OrbitCentre").AddComponent<Orbit_Camera_Controller>();
		Orbit.OrbitCentre = Orbit.transform;
		Orbit.Spin = new Vector3(0, 1, 0);
		// Orbit holds the single AutoSpinCamera in a one-element array.
		Orbit.AutoSpinCamera_Script = new[] { AutoSpin };
		new GameObject("Raycaster").AddComponent<RaycastDetectHitObject>().MainCamera = Controller.GUI_Cameras[0];
		// The four rotate buttons form a cross around (200, 100), where the Spin button sits.
		// Pressing one sends its own name, and lifting sends Release, to both the orbit and spin
		// objects.
		foreach ((string name, int x, int y) in new[] { ("RotateLeft", 100, 100), ("RotateRight", 300, 100), ("RotateUp", 200, 160), ("RotateDown", 200, 40) })
		{
			Touch_Up_Down_Send_Command rotate = Button(name, x, y, Orbit.gameObject, AutoSpin.gameObject);
			rotate.Enable_Touch_Begin = rotate.Enable_Touch_End = true;
			rotate.Touch_Start_FunctionName = name;
			rotate.Touch_End_FunctionName = "Release";
		}
		Touch_Up_Down_Send_Command spin = Button("Spin", 200, 100, Orbit.gameObject, AutoSpin.gameObject);
		spin.Enable_Touch_Same = true;
		spin.Touch_Same_FunctionName = "ToggleSpin";
		Touch_Up_Down_Send_Command url = Button("URL_Icon", 400, 700, Controller.gameObject);
		url.Enable_Touch_Same = true;
		url.Touch_Same_FunctionName = "ToggleURLAddressBar";
		foreach ((string name, int x) in new[] { ("ZoomIn", 500), ("ZoomOut", 600) })
		{
			// Zoom buttons react only to touch begin and send nothing on release.
			Touch_Up_Down_Send_Command zoom = Button(name, x, 100, Zoom.gameObject);
			zoom.Enable_Touch_Begin = true;
			zoom.Touch_Start_FunctionName = name;
		}

		Adjusted = new GameObject("Backdrop");
		// Adjusted is the only object handed to the scaler; State prints its scale.
		new GameObject("Scaler").AddComponent<adjust_object_scale_to_screen_size>().Object_To_Adjust = new[] { Adjusted };

		Artwork = new GameObject("ArtworkGUI").AddComponent<ArtworkGUI>();
		Artwork.ipadButton = new Rect(0, 0, 0.1f, 0.05f);
		Artwork.imacButton = new Rect(0.1f, 0, 0.1f, 0.05f);
		Artwork.iphoneButton = new Rect(0.2f, 0, 0.1f, 0.05f);
		Artwork.upButton = new Rect(0, 0.5f, 0.05f, 0.05f);
		Artwork.downButton = new Rect(0, 0.6f, 0.05f, 0.05f);
		// ArtworkGUI gets its own AnimationController and the iPad screen (index 1) as its
		// scrolling target.
		Artwork.deviceAnimation = Artwork.gameObject.AddComponent<AnimationController>();
		Artwork.ScrollingControl = Controller.device_screens[1];
		Artwork.ZoomController = Zoom;
	}

	/// <summary>
	/// Makes a Clicker-tagged object centred on screen point (x, y), 80 by 80 with depth 1, with a
	/// renderer and a collider, sending to the given objects. Callers then switch on the touch
	/// events it should fire.
	/// </summary>
	public static Touch_Up_Down_Send_Command Button(string name, float x, float y, params GameObject[] sendTo)
	{
		GameObject button = new GameObject(name) { tag = "Clicker" };
		button.transform.localPosition = new Vector3(x, y, 0);
		button.transform.localScale = new Vector3(80, 80, 1);
		button.AddComponent<Renderer>();
		button.AddComponent<Collider>();
		Touch_Up_Down_Send_Command command = button.AddComponent<Touch_Up_Down_Send_Command>();
		command.SendTo = sendTo;
		return command;
	}

	/// <summary>
	/// Creates a tagged object whose Animation holds each named clip with length 1.
	/// </summary>
	static GameObject Animated(string name, string tag, params string[] clips)
	{
		GameObject animated = new GameObject(name) { tag = tag };
		Animation animation = animated.AddComponent<Animation>();
		foreach (string clip in clips)
			animation.AddClip(clip, 1);
		return animated;
	}

	public static void Do(string line)
	{
		// Splits on spaces with empty words removed; blank lines and lines starting with # are
		// skipped.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		switch (w[0])
		{
			// "frames" and "state" return before the shared frame step at the end, so they add no
			// extra frame; "frames 10" advances 0.2 seconds.
			case "frames":
				for (int i = 0; i < int.Parse(w[1]); i++)
					Engine.Frame(FrameStep);
				return;
			case "state":
				Console.Write(State());
				return;
			case "touch":
				// The format is touch x y phase [dx dy]. A second touch always starts at word 6,
				// so a two-touch line must give the first touch's delta, as in "touch 10 20 moved
				// 1 0 30 40 moved".
				Input.touches = w.Length > 6 ? new[] { ParseTouch(w, 1), ParseTouch(w, 6) } : new[] { ParseTouch(w, 1) };
				break;
			case "mouse":
				// The format is mouse x y down|up; any word other than down counts as up.
				Event.pointer = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
				Event.pointerHeld = w[3] == "down";
				// This changes the current event, which Engine.Frame replaces after OnGUI.
				Event.current.type = Event.pointerHeld ? "MouseDown" : "MouseUp";
				break;
			case "type":
				// Keeps the raw text after "type" with inner spaces, so "type  a b" types "a b",
				// and a bare "type" types nothing.
				Event.current = new Event { type = "KeyDown", characters = line.Trim().Substring(4).Trim() };
				break;
			case "key":
				// This gives a named key; the text field deletes one character on Backspace.
				Event.current = Event.KeyboardEvent(w[1]);
				break;
			case "screen":
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		// Each input command gets exactly one frame, then touches are cleared, so a touch lasts
		// one frame and a held finger must be sent again.
		Engine.Frame(FrameStep);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Words i and i+1 are the position, word i+2 is the phase in any case, and words i+3 and i+4
	/// are an optional delta that defaults to zero.
	/// </summary>
	static Touch ParseTouch(string[] w, int i) => new Touch(Enum.Parse<TouchPhase>(w[i + 2], true), new Vector2(float.Parse(w[i]), float.Parse(w[i + 1])),
		w.Length > i + 4 ? new Vector2(float.Parse(w[i + 3]), float.Parse(w[i + 4])) : default);

	static string State()
	{
		Layout_Vis_Controller c = Controller;
		// Only active objects carry their layer into this list, because FindGameObjectsWithTag
		// skips inactive ones, so a deactivated part drops out.
		string Layers(string tag) => string.Join(",", GameObject.FindGameObjectsWithTag(tag).Select(o => o.layer));
		// An icon counts as active when its material's _MainTex is one of the ActiveDeviceIcons
		// instances.
		string text = $"device {c.CurrentDeviceNumber}; icons {string.Join(",", c.Device_Icon_Buttons.Select(b => c.ActiveDeviceIcons.Contains(b.renderer.material.GetTexture("_MainTex")) ? "active" : "inactive"))}\n"
			+ $"layers: phone {Layers(c.Static_Phone_Tag_Name)} tablet {Layers(c.Static_Tablet_Tag_Name)} monitor {Layers(c.Static_Monitor_Tag_Name)}; morphing device {c.Morphing_Device.layer} stand {c.Morphing_Stand.layer} ipad buttons {c.Morphing_iPad_Buttons.layer} iphone buttons {c.Morphing_iPhone_Buttons.layer}\n"
			+ $"url box {(c.URL_address_bar_shown ? "shown" : "hidden")}: {string.Join(" | ", c.URL_addresses)}\n";
		foreach (GameObject screen in c.device_screens)
		{
			Material m = screen.renderer.material;
			// With no texture, ?. yields null, which interpolates as empty text and gives "texture
			// x".
			text += $"{screen.name}: texture {m.mainTexture?.width}x{m.mainTexture?.height} tiling {m.mainTextureScale} offset {m.GetTextureOffset("_MainTex")}\n";
		}
		// Only the first button of each scroll pair is checked. Artwork reads iPad if iPadState is
		// set, else iMac if iMacState is set, else iPhone.
		return text + $"scroll buttons: vertical {(c.vertical_scroll_buttons[0].activeSelf ? "on" : "off")} horizontal {(c.horizontal_scroll_buttons[0].activeSelf ? "on" : "off")}\n"
			+ $"zoom z {Zoom.transform.localPosition.z:F2} mode {Zoom.ZoomMode}; orbit {Orbit.OrbitCentre.localEulerAngles} override {Orbit.ManualOverride}; camHolder {AutoSpin.camHolder.localEulerAngles}\n"
			+ $"artwork {(Artwork.iPadState ? "iPad" : Artwork.iMacState ? "iMac" : "iPhone")}; adjusted scale {Adjusted.transform.localScale}\n";
	}
}
