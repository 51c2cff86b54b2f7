/*
 * Switches a Unity scene between three device forms (phone, tablet and monitor, numbered 0 to 2).
 * It swaps them with a morph animation, draws the address fields and scroll buttons, and forwards
 * addresses and scroll commands to the screen objects. Start collects the static device objects by
 * tag, shows only the phones, and starts ChangeDevice(0). ChangeDevice, RefreshMenu and OnGUI all
 * read CurrentDeviceNumber, which ChangeDevice updates only after its transition finishes. Screens
 * get their work through SendMessage: LoadImage from UpdateScreens and the Scroll messages from
 * OnGUI, so every screen in device_screens receives the same command.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Layout_Vis_Controller : MonoBehaviour
{	
	// Declares
	public string[] URL_addresses;
	public GameObject URL_address_icon_box;
	/// <summary>
	/// Each Rect holds fractions of the screen that OnGUI scales; for example (0.1, 0.05, 0.8,
	/// 0.05) on a 1024 by 768 screen gives a field at (102.4, 38.4) sized 819.2 by 38.4.
	/// </summary>
	public Rect[] URL_address_bar;
	/// <summary>
	/// Passed to GUI.TextField as its maximum length, so it caps the characters typed into each
	/// field.
	/// </summary>
	public int URL_address_bar_word_limit;
	/// <summary>
	/// While true, OnGUI draws the three address fields; only ToggleURLAddressBar flips it.
	/// </summary>
	public bool URL_address_bar_shown;

	public GameObject[] device_screens;
	/// <summary>
	/// Indexed by CurrentDeviceNumber in OnGUI to choose between vertical and horizontal scroll
	/// buttons, so it needs an entry for each device number in use.
	/// </summary>
	public ScrollTextureController[] device_screens_scroll_controllers;

	/// <summary>
	/// Starts at 1, so the ChangeDevice(0) call in Start plays the transition from device 1 to
	/// device 0; if it is set to 0 in the inspector, no transition plays.
	/// </summary>
	public int CurrentDeviceNumber = 1;

	/// <summary>
	/// Icon objects for devices 0 to 2; RefreshMenu swaps their textures between the Active and
	/// Inactive sets at the same index.
	/// </summary>
	public GameObject[] Device_Icon_Buttons;

	public Texture[] ActiveDeviceIcons;
	public Texture[] InactiveDeviceIcons;

	public GameObject Morphing_Device;
	public GameObject Morphing_Stand;
	public GameObject Morphing_iPad_Buttons;
	public GameObject Morphing_iPhone_Buttons;

	/// <summary>
	/// The three Static arrays are refilled by tag search in Start, replacing anything set in the
	/// inspector; each holds the fixed objects shown for one device form.
	/// </summary>
	public GameObject[] Static_Phone;
	public string Static_Phone_Tag_Name;
	public GameObject[] Static_Tablet;
	public string Static_Tablet_Tag_Name;
	public GameObject[] Static_Monitor;
	public string Static_Monitor_Tag_Name;

	/// <summary>
	/// Entry 0 is the up button and entry 1 the down button, given as screen fractions like
	/// URL_address_bar; the horizontal pair is left, then right.
	/// </summary>
	public Rect[] vertical_scroll_button_position;
	public GameObject[] vertical_scroll_buttons;

	public Rect[] horizontal_scroll_button_position;
	public GameObject[] horizontal_scroll_buttons;
		
	public Camera[] GUI_Cameras;

	/// <summary>
	/// Receives SetZoomMode with the new device number at the start of each transition in
	/// ChangeDevice.
	/// </summary>
	public GameObject ZoomController;

	public int list;

	// Use this for initialization
	public virtual void Start()
	{
		// Hides url address icon box
		this.URL_address_icon_box.SetActive(false);
		
		// Gets all static device
		this.Static_Phone = GameObject.FindGameObjectsWithTag(Static_Phone_Tag_Name);
		this.Static_Tablet = GameObject.FindGameObjectsWithTag(Static_Tablet_Tag_Name);
		this.Static_Monitor = GameObject.FindGameObjectsWithTag(Static_Monitor_Tag_Name);
		
		// Layers them out correctly when vis first loads (has to be done again to override play on awake animations)
		int i = 0; for (i=0; i<this.Static_Phone.Length; i++) { this.Static_Phone[i].layer = 0; } // Phone
		i = 0; for (i=0; i<this.Static_Tablet.Length; i++) { this.Static_Tablet[i].layer = 8; } // Tablet
		i = 0; for (i=0; i<this.Static_Monitor.Length; i++) { this.Static_Monitor[i].layer = 8; } // Monitor
		this.Morphing_Device.layer = 8;	// morphing device disappears
		this.Morphing_Stand.layer = 8; // morphing monitor stand disappears
		this.Morphing_iPad_Buttons.layer = 8; // ipad buttons disappear
		this.Morphing_iPhone_Buttons.layer = 8; // iphone buttons disappear

		// Sets the icons for the starting CurrentDeviceNumber right away; ChangeDevice refreshes
		// them again once its transition ends.
		this.RefreshMenu();
		// Runs as a coroutine because the transition waits for the morph clip; Start carries on
		// without waiting for it.
		this.StartCoroutine(this.ChangeDevice(0));
		
		// Every GUI camera is turned off, then entries 0 to 2 are turned back on, so the array
		// needs at least three entries and any beyond them stay off.
		for (i=0; i<this.GUI_Cameras.Length; i++) { this.GUI_Cameras[i].enabled = false; }
		this.GUI_Cameras[0].enabled = true;
		this.GUI_Cameras[1].enabled = true;
		this.GUI_Cameras[2].enabled = true;
		// Sends the starting addresses to the screens so they load before the address bar is first
		// opened.
		this.UpdateScreens();
	}

	// Update is called once per frame
	public virtual void Update()
	{
		 
	}
	
	/// <summary>
	/// Runs for each GUI event, so the fields and buttons below are rebuilt, and their SetActive
	/// calls repeated, every time.
	/// </summary>
	public virtual void OnGUI()
	{
		float screen_width = Screen.width;
		float screen_height = Screen.height;
		
		
		if (URL_address_bar_shown) {
			if (GUI.GetNameOfFocusedControl () == "URL_textfield1" || GUI.GetNameOfFocusedControl () == "URL_textfield2" || GUI.GetNameOfFocusedControl () == "URL_textfield3") {
				// Return pressed while one of the three named fields has focus closes the bar,
				// which also reloads the screens with the edited addresses; the names must match
				// the SetNextControlName calls below.
				if (Event.current.Equals (Event.KeyboardEvent("Return"))) {
					ToggleURLAddressBar ();
				}
			}
	        // Each field's value is written back into URL_addresses at once, so edits persist
	        // across GUI events before the bar closes.
	        GUI.SetNextControlName("URL_textfield1");
			this.URL_addresses[0] = GUI.TextField(new Rect(screen_width*(this.URL_address_bar[0].x), screen_height*(this.URL_address_bar[0].y), screen_width*(this.URL_address_bar[0].width), screen_height*(this.URL_address_bar[0].height)), this.URL_addresses[0], this.URL_address_bar_word_limit);
			GUI.SetNextControlName("URL_textfield2");
			this.URL_addresses[1] = GUI.TextField(new Rect(screen_width*(this.URL_address_bar[1].x), screen_height*(this.URL_address_bar[1].y), screen_width*(this.URL_address_bar[1].width), screen_height*(this.URL_address_bar[1].height)), this.URL_addresses[1], this.URL_address_bar_word_limit);
			GUI.SetNextControlName("URL_textfield3");
			this.URL_addresses[2] = GUI.TextField(new Rect(screen_width*(this.URL_address_bar[2].x), screen_height*(this.URL_address_bar[2].y), screen_width*(this.URL_address_bar[2].width), screen_height*(this.URL_address_bar[2].height)), this.URL_addresses[2], this.URL_address_bar_word_limit);
		}
		
		
		// Exactly one branch runs, because the else-if test is the complement of this one. For
		// example, a texture ratio of 0.5 against a screen ratio of 0.75 picks the vertical
		// buttons, and 1.2 against 0.75 picks the horizontal ones. The ratios come from the
		// current device's controller, but the scroll messages go to every screen.
		if (!(device_screens_scroll_controllers[CurrentDeviceNumber].TextureAspectRatio > device_screens_scroll_controllers[CurrentDeviceNumber].ScreenAspectRatio)) {
			
			int i =0;
			for (i=0; i<vertical_scroll_buttons.Length;i++) {
				vertical_scroll_buttons[i].SetActive(true);
			}
			i = 0;
			for (i=0; i<horizontal_scroll_buttons.Length;i++) {
				horizontal_scroll_buttons[i].SetActive(false);
			}	
			// RepeatButton reports true for as long as it is held, so ScrollUp is sent repeatedly
			// and each screen moves by its own per-call step.
			if (GUI.RepeatButton (new Rect (screen_width * vertical_scroll_button_position [0].x, screen_height * vertical_scroll_button_position [0].y, screen_width * vertical_scroll_button_position [0].width, screen_height * vertical_scroll_button_position [0].height), string.Empty, string.Empty)) {
				i=0;
				for (i=0; i<device_screens.Length; i++) {
					device_screens[i].SendMessage("ScrollUp");
				}
			}
			if (GUI.RepeatButton (new Rect (screen_width * vertical_scroll_button_position [1].x, screen_height * vertical_scroll_button_position [1].y, screen_width * vertical_scroll_button_position [1].width, screen_height * vertical_scroll_button_position [1].height), string.Empty, string.Empty)) {
				i=0;
				for (i=0; i<device_screens.Length; i++) {
					device_screens[i].SendMessage("ScrollDown");
				}
			}
		} else if (!(device_screens_scroll_controllers[CurrentDeviceNumber].TextureAspectRatio <= device_screens_scroll_controllers[CurrentDeviceNumber].ScreenAspectRatio)) {
				
			int i =0;
			for (i=0; i<vertical_scroll_buttons.Length;i++) {
				vertical_scroll_buttons[i].SetActive(false);
			}
			i = 0;
			for (i=0; i<horizontal_scroll_buttons.Length;i++) {
				horizontal_scroll_buttons[i].SetActive(true);
			}
			// Left and right follow the same held-button pattern as the vertical pair.
			if (GUI.RepeatButton (new Rect (screen_width * horizontal_scroll_button_position [0].x, screen_height * horizontal_scroll_button_position [0].y, screen_width * horizontal_scroll_button_position [0].width, screen_height * horizontal_scroll_button_position [0].height), string.Empty, string.Empty)) {
				i=0;
				for (i=0; i<device_screens.Length; i++) {
					device_screens[i].SendMessage("ScrollLeft");
				}
			}
			if (GUI.RepeatButton (new Rect (screen_width * horizontal_scroll_button_position [1].x, screen_height * horizontal_scroll_button_position [1].y, screen_width * horizontal_scroll_button_position [1].width, screen_height * horizontal_scroll_button_position [1].height), string.Empty, string.Empty)) {
				i=0;
				for (i=0; i<device_screens.Length; i++) {
					device_screens[i].SendMessage("ScrollRight");
				}
			}		
		}
	}
		
	/// <summary>
	/// Gives the icon for CurrentDeviceNumber its active texture and the other two their inactive
	/// ones; a value outside 0 to 2 leaves every icon as it was. Each icon array needs at least
	/// three entries.
	/// </summary>
	public virtual void RefreshMenu()
	{					
		if (CurrentDeviceNumber == 0) // iPhone
		{
			this.Device_Icon_Buttons[0].renderer.material.SetTexture("_MainTex", this.ActiveDeviceIcons[0]);
			this.Device_Icon_Buttons[1].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[1]);
			this.Device_Icon_Buttons[2].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[2]);
		}
		if (CurrentDeviceNumber == 1) // iPad
		{
			this.Device_Icon_Buttons[0].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[0]);
			this.Device_Icon_Buttons[1].renderer.material.SetTexture("_MainTex", this.ActiveDeviceIcons[1]);
			this.Device_Icon_Buttons[2].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[2]);
		}
		if (CurrentDeviceNumber == 2) // iMac
		{
			this.Device_Icon_Buttons[0].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[0]);
			this.Device_Icon_Buttons[1].renderer.material.SetTexture("_MainTex", this.InactiveDeviceIcons[1]);
			this.Device_Icon_Buttons[2].renderer.material.SetTexture("_MainTex", this.ActiveDeviceIcons[2]);
		}
	}
	
	/// <summary>
	/// Each transition follows the same order: tell ZoomController, hide the old static set, show
	/// the morph objects, play their clips, wait for the device clip's length, hide the morph
	/// objects, then show the new static set. Choosing the current device runs no branch and only
	/// refreshes the icons.
	/// </summary>
	public virtual IEnumerator ChangeDevice(int NewChoice)
	{
		// While the morph clip plays, a new request does nothing, so a tap during a transition is
		// dropped rather than queued.
		if (!(this.Morphing_Device.animation.isPlaying))
		{
		
			// Explanatory Note:
			// To get round the lack of a "morphing button" the current device buttons are hidden and the new device buttons are displayed.
			
			if (this.CurrentDeviceNumber == 0) // iPhone
			{
				if (NewChoice == 1) // iPad
				{
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Phone.Length; i++) { this.Static_Phone[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_iPhone_Buttons.layer = 0;
					this.Morphing_iPad_Buttons.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("iphone_ipad");
					this.Morphing_iPhone_Buttons.animation.Play("iphone_button_hide");
					this.Morphing_iPad_Buttons.animation.Play("ipad_button_show");

					// Only the device clip's length is waited on; the button and stand clips are
					// not tracked separately.
					yield return new WaitForSeconds(this.Morphing_Device.animation["iphone_ipad"].length);					
					
					// Return Morphing layers 
					this.Morphing_Device.layer = 8;		
					this.Morphing_iPhone_Buttons.layer = 8;		
					this.Morphing_iPad_Buttons.layer = 8;		
					
					// Set static layers
					for (int i=0; i<this.Static_Tablet.Length; i++) { this.Static_Tablet[i].layer = 0; }						
				}
				if (NewChoice == 2) // iMac
				{
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Phone.Length; i++) { this.Static_Phone[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_iPhone_Buttons.layer = 0;
					// The stand is shown here and is not returned to layer 8 after the wait, so it
					// stays visible with the monitor; the transitions away from the monitor hide
					// it again.
					this.Morphing_Stand.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("iphone_imac");
					this.Morphing_iPhone_Buttons.animation.Play("iphone_button_hide");
					this.Morphing_Stand.animation.Play("imac_stand");
					
					yield return new WaitForSeconds(this.Morphing_Device.animation["iphone_imac"].length);					
					
					// Return Morphing layers 		
					this.Morphing_Device.layer = 8;
					this.Morphing_iPhone_Buttons.layer = 8;
					
					// Set static layers
					for (int i=0; i<this.Static_Monitor.Length; i++) { this.Static_Monitor[i].layer = 0; }							
				}
			}
			
			if (this.CurrentDeviceNumber == 1) // iPad
			{
				if (NewChoice == 0) // iPhone
				{
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Tablet.Length; i++) { this.Static_Tablet[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_iPad_Buttons.layer = 0;
					this.Morphing_iPhone_Buttons.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("ipad_iphone");
					this.Morphing_iPad_Buttons.animation.Play("ipad_button_hide");
					this.Morphing_iPhone_Buttons.animation.Play("iphone_button_show");
					
					yield return new WaitForSeconds(this.Morphing_Device.animation["ipad_iphone"].length);					
					
					// Return Morphing layers 	
					this.Morphing_Device.layer = 8;
					this.Morphing_iPad_Buttons.layer = 8;
					this.Morphing_iPhone_Buttons.layer = 8;
					
					// Set static layers
					for (int i=0; i<this.Static_Phone.Length; i++) { this.Static_Phone[i].layer = 0; }
				}
				
				if (NewChoice == 2) // iMac
				{			
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Tablet.Length; i++) { this.Static_Tablet[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_iPad_Buttons.layer = 0;
					this.Morphing_Stand.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("ipad_imac");
					this.Morphing_iPad_Buttons.animation.Play("ipad_button_hide");
					this.Morphing_Stand.animation.Play("imac_stand");
					
					yield return new WaitForSeconds(this.Morphing_Device.animation["ipad_imac"].length);					
					
					// Return Morphing layers 	
					this.Morphing_Device.layer = 8;
					this.Morphing_iPad_Buttons.layer = 8;
					
					// Set static layers
					for (int i=0; i<this.Static_Monitor.Length; i++) { this.Static_Monitor[i].layer = 0; }						
				}
			}	

			if (this.CurrentDeviceNumber == 2) // iMac
			{
				if (NewChoice == 0) // iPhone
				{			
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Monitor.Length; i++) { this.Static_Monitor[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_Stand.layer = 0;
					this.Morphing_iPhone_Buttons.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("imac_iphone");
					// The stand gets its own clip here and, unlike in the transitions into the
					// monitor, goes back to layer 8 with the other morph objects after the wait.
					this.Morphing_Stand.animation.Play("imac_stand_reverse");
					this.Morphing_iPhone_Buttons.animation.Play("iphone_button_show");
					
					yield return new WaitForSeconds(this.Morphing_Device.animation["imac_iphone"].length);					
					
					// Return Morphing layers 	
					this.Morphing_Device.layer = 8;
					this.Morphing_Stand.layer = 8;
					this.Morphing_iPhone_Buttons.layer = 8;
					
					// Set static layers
					for (int i=0; i<this.Static_Phone.Length; i++) { this.Static_Phone[i].layer = 0; }
				}
				if (NewChoice == 1) // iPad
				{			
					this.ZoomController.SendMessage("SetZoomMode",NewChoice);
					
					// Set static layers
					for (int i=0; i<this.Static_Monitor.Length; i++) { this.Static_Monitor[i].layer = 8; }
					
					// Set morphing layers
					this.Morphing_Device.layer = 0;
					this.Morphing_Stand.layer = 0;
					this.Morphing_iPad_Buttons.layer = 0;
					
					// Play animation
				    this.Morphing_Device.animation.Play("imac_ipad");
					this.Morphing_Stand.animation.Play("imac_stand_reverse");
					this.Morphing_iPad_Buttons.animation.Play("ipad_button_show");
					
					yield return new WaitForSeconds(this.Morphing_Device.animation["imac_ipad"].length);					
					
					// Return Morphing layers 
					this.Morphing_Device.layer = 8;			
					this.Morphing_Stand.layer = 8;
					this.Morphing_iPad_Buttons.layer = 8;
					
					// Set static layers
					for (int i=0; i<this.Static_Tablet.Length; i++) { this.Static_Tablet[i].layer = 0; }	
				}
			}
			// Set only after any wait, so OnGUI keeps using the old device's scroll controller for
			// the whole transition.
			this.CurrentDeviceNumber = NewChoice;	
			this.RefreshMenu();
		}

	}

	/// <summary>
	/// Sends LoadImage with the matching address to each screen by index; the receiver on the
	/// screen object does the loading.
	/// </summary>
	public virtual void  UpdateScreens(){
		print("update screens");
		for (int i=0; i<device_screens.Length; i++) {
			device_screens[i].SendMessage("LoadImage", this.URL_addresses[i]);
		}
	}
	
	/// <summary>
	/// Closing reloads every screen from the edited addresses before hiding the bar and icon box;
	/// opening only shows them, without a reload.
	/// </summary>
	public virtual void  ToggleURLAddressBar(){
		
		if (this.URL_address_bar_shown){
			this.UpdateScreens();
			this.URL_address_bar_shown = false;
			this.URL_address_icon_box.SetActive(false);
		}else{
			this.URL_address_bar_shown = true;
			this.URL_address_icon_box.SetActive(true);
		}
	}	
	}
