/*
 * Acceptance tests that build a scene through the static Scene with a list of page URLs, drive it
 * with text commands passed to Scene.Do ("frames", "touch", "mouse", "type", "key", "screen"), and
 * then check the controller, zoom, orbit, spin and button components that Scene exposes. The User
 * helpers turn taps, opens and screen lookups into those commands, so each test is a short script.
 * Parallel runs are turned off because every test rebuilds and reads the same static Scene, and
 * two tests running at once would overwrite each other's scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static User;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class User
{
	public static string Url(string file) => new Uri(Path.Combine(AppContext.BaseDirectory, "data", file)).AbsoluteUri;

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Scene.Do(command);
	}

	/// <summary>
	/// A tap sends began and then ended at the same point, with no frames run in between.
	/// </summary>
	public static void Touch(float x, float y) => Run($"touch {x} {y} began", $"touch {x} {y} ended");

	/// <summary>
	/// With no arguments this builds the scene from an empty URL array; the 80 frames let the
	/// opening morph and zoom glide settle before a test starts.
	/// </summary>
	public static void Open(params string[] urls)
	{
		Scene.Build(urls);
		Run("frames 80");
	}

	public static Material ScreenMaterial(int i) => Scene.Controller.device_screens[i].renderer.material;
	/// <summary>
	/// The tests read this offset as the scroll position; for example, a page shown at the top has
	/// y equal to 1 minus the texture scale's y.
	/// </summary>
	public static Vector2 Offset(int i) => ScreenMaterial(i).GetTextureOffset("_MainTex");
	/// <summary>
	/// Gives the icon's current texture so that tests can compare it by reference with the
	/// controller's active and inactive icon textures.
	/// </summary>
	public static Texture Icon(int i) => Scene.Controller.Device_Icon_Buttons[i].renderer.material.GetTexture("_MainTex");
}

public class JobTests
{
	[Fact]
	public void OpeningHidesTheUrlBoxLayersThePartsAndLoadsEveryScreen()
	{
		// Only one frame runs, so the checks below see the state just after opening; the empty
		// third URL is still passed through to its screen.
		Scene.Build(new[] { Url("tall.png"), Url("wide.png"), "" });
		Run("frames 1");
		Layout_Vis_Controller c = Scene.Controller;
		Assert.False(c.URL_address_icon_box.activeSelf);
		// The phone's parts are expected to stay on layer 0, while the tablet, monitor and stand
		// go to layer 8.
		Assert.All(c.Static_Phone, o => Assert.Equal(0, o.layer));
		Assert.All(c.Static_Tablet.Concat(c.Static_Monitor).Append(c.Morphing_Stand), o => Assert.Equal(8, o.layer));
		Assert.Same(c.ActiveDeviceIcons[1], Icon(1));
		Assert.Equal(new[] { true, true, true, false }, c.GUI_Cameras.Select(camera => camera.enabled));
		Assert.True(c.Morphing_Device.animation.IsPlaying("ipad_iphone"));
		Assert.Equal(c.URL_addresses, c.device_screens.Select(s => s.GetComponent<EmbedTexture>().imageURL));
	}

	[Fact]
	public void TouchingADeviceIconMorphsToThatDevice()
	{
		Open();
		Layout_Vis_Controller c = Scene.Controller;
		// After this tap the zoom mode changes at once, but CurrentDeviceNumber stays 0 until the
		// morph has run for 60 frames.
		Touch(300, 700);
		Assert.Equal(2, Scene.Zoom.ZoomMode);
		Assert.True(c.Morphing_Device.animation.IsPlaying("iphone_imac"));
		Assert.True(c.Morphing_Stand.animation.IsPlaying("imac_stand"));
		Assert.True(c.Morphing_iPhone_Buttons.animation.IsPlaying("iphone_button_hide"));
		Assert.Equal(0, c.CurrentDeviceNumber);
		Run("frames 60");
		Assert.Equal(2, c.CurrentDeviceNumber);
		Assert.Equal(new[] { 8, 8 }, new[] { c.Morphing_Device.layer, c.Morphing_iPhone_Buttons.layer });
		Assert.All(c.Static_Phone, o => Assert.Equal(8, o.layer));
		Assert.All(c.Static_Monitor, o => Assert.Equal(0, o.layer));
		Assert.Same(c.ActiveDeviceIcons[2], Icon(2));
		Assert.Same(c.InactiveDeviceIcons[0], Icon(0));
	}

	[Fact]
	public void TheUrlIconOpensTheBoxWhereATypedUrlReloadsTheScreensOnReturn()
	{
		Open();
		Touch(400, 700);
		Assert.True(Scene.Controller.URL_address_icon_box.activeSelf);
		// The click at y 173 selects the second URL field, which is why only URL_addresses[1]
		// changes; Return closes the box and reloads the screens.
		Run("mouse 500 173 down", "mouse 500 173 up", "type " + Url("wide.png"), "key Return", "frames 3");
		Assert.False(Scene.Controller.URL_address_icon_box.activeSelf);
		Assert.Equal(new[] { "", Url("wide.png"), "" }, Scene.Controller.URL_addresses);
		// A width of 60 is the width of wide.png, so screen 1 now shows the new image.
		Assert.Equal(60, ScreenMaterial(1).mainTexture.width);
	}

	[Fact]
	public void ALoadedImageIsShownAtTheTopAndAFailedLoadShowsTheBlankImage()
	{
		// The temporary file holds text, so it exists but cannot be read as an image; together
		// with the missing path this covers both kinds of failed load.
		string notAnImage = Path.GetTempFileName();
		File.WriteAllText(notAnImage, "no image here");
		Open(Url("tall.png"), "file:///no/such/page.png", new Uri(notAnImage).AbsoluteUri);
		Assert.Equal((20, 60), (ScreenMaterial(0).mainTexture.width, ScreenMaterial(0).mainTexture.height));
		// An offset of 1 minus the scale puts the visible window at the top of the tall image.
		Assert.Equal(1 - ScreenMaterial(0).mainTextureScale.y, Offset(0).y, 4);
		Texture blank = Scene.Controller.device_screens[0].GetComponent<EmbedTexture>().blankimage;
		Assert.Same(blank, ScreenMaterial(1).mainTexture);
		Assert.Same(blank, ScreenMaterial(2).mainTexture);
	}

	[Fact]
	public void ATallPageFitsTheWidthAndAWidePageFitsTheHeight()
	{
		Open(Url("tall.png"), Url("wide.png"));
		Assert.Equal(1, ScreenMaterial(0).mainTextureScale.x);
		// tall.png is 20 by 60, so the expected scale is 0.3333 / (0.64 / 1.136) = 0.3333 /
		// 0.5634, which is about 0.5917, while x stays at 1.
		Assert.Equal(20f / 60 / (0.64f / 1.136f), ScreenMaterial(0).mainTextureScale.y, 4);
		// The expected value is 0.75 / 3 = 0.25.
		Assert.Equal(0.75f / 3, ScreenMaterial(1).mainTextureScale.x, 4);
		Assert.Equal(1, ScreenMaterial(1).mainTextureScale.y);
	}

	[Fact]
	public void HoldingAScrollButtonScrollsEveryScreen()
	{
		Open(Url("tall.png"), Url("tall.png"), Url("tall.png"));
		float[] tops = Enumerable.Range(0, 3).Select(i => Offset(i).y).ToArray();
		// All three screens hold the same tall image, so one button is expected to move every
		// offset by the same amount.
		Run("mouse 960 415 down", "frames 9", "mouse 960 415 up");
		Assert.True(Scene.Controller.vertical_scroll_buttons[0].activeSelf);
		Assert.False(Scene.Controller.horizontal_scroll_buttons[0].activeSelf);
		for (int i = 0; i < 3; i++)
			Assert.Equal(tops[i] - 10 * 0.02f * 0.5f, Offset(i).y, 4);
	}

	[Fact]
	public void RotateButtonsSpinAndADragTurnTheOrbitCentre()
	{
		Open();
		Orbit_Camera_Controller orbit = Scene.Orbit;
		// The touch is left open, so the rotate button stays held; the rotation is expected to be
		// (0, -1, 0) only while it is held, and it goes back to zero on release.
		Run("touch 100 100 began", "frames 10");
		Assert.Equal(new Vector3(0, -1, 0), orbit.Rotation);
		Assert.InRange(orbit.OrbitCentre.localEulerAngles.y, 330, 345);
		Run("touch 100 100 ended");
		Assert.Equal(Vector3.zero, orbit.Rotation);
		Touch(200, 100);
		Assert.Equal(orbit.Spin, orbit.Rotation);
		// Two drags set ManualOverride on both the orbit and the auto spin; after one frame the
		// orbit's flag is expected to be clear again.
		Run("touch 700 400 moved 20 0", "touch 700 400 moved 20 0");
		Assert.True(orbit.ManualOverride);
		Assert.True(Scene.AutoSpin.ManualOverride);
		Run("frames 1");
		Assert.False(orbit.ManualOverride);
		Run("touch 200 160 began", "frames 40");
		// Holding the button at 200,160 for 40 frames is expected to reach 40 degrees, the same
		// upper limit that RuleTests checks for drags.
		Assert.Equal(40, orbit.OrbitCentre.localEulerAngles.x, 3);
	}

	[Fact]
	public void AutoSpinTurnsTheCamHolderUnlessManuallyOverridden()
	{
		Open();
		AutoSpinCamera spin = Scene.AutoSpin;
		Touch(200, 100);
		Assert.Equal(spin.Spin, spin.Rotation);
		float y = spin.camHolder.localEulerAngles.y;
		Run("frames 10");
		// The expected turn is 10 × 0.02 × 5 × 2 = 2 degrees over ten frames.
		Assert.Equal(y + 10 * 0.02f * 5 * 2, spin.camHolder.localEulerAngles.y, 3);
		// Two drags set the override, so a third drag is expected to leave the cam holder's yaw
		// unchanged.
		Run("touch 700 400 moved 20 0", "touch 700 400 moved 20 0");
		y = spin.camHolder.localEulerAngles.y;
		Run("touch 700 400 moved 20 0");
		Assert.Equal(y, spin.camHolder.localEulerAngles.y);
		Run("touch 200 160 began");
		Assert.Equal(new Vector3(1, 0, 0), spin.Rotation);
		Run("touch 200 160 ended");
		Assert.Equal(spin.Spin, spin.Rotation);
	}

	[Fact]
	public void ZoomStartsAtStartZoomGlidesToTheTargetAndFollowsButtonsAndPinches()
	{
		Scene.Build(new string[0]);
		Run("frames 1");
		Transform camera = Scene.Zoom.transform;
		// After one frame the camera is expected at -7 + 0.016 = -6.984.
		Assert.Equal(-7 + 0.02f * 0.4f * 2, camera.localPosition.z, 4);
		Run("frames 80");
		Assert.False(Scene.Zoom.autoZooming);
		float z = camera.localPosition.z;
		// Each tap at 500,100 is expected to add 0.016 to z, and each tap at 600,100 to subtract
		// 0.016, so one tap at 500 and two at 600 end 0.016 below the start.
		Touch(500, 100);
		Assert.Equal(z + 0.016f, camera.localPosition.z, 4);
		Touch(600, 100);
		Touch(600, 100);
		Assert.Equal(z - 0.016f, camera.localPosition.z, 4);
		// Two touches that each move 10 apart in a single command count as a pinch; the test
		// expects z to rise by 0.4.
		Run("touch 600 400 moved 10 0 400 400 moved -10 0");
		Assert.Equal(z - 0.016f + 0.4f, camera.localPosition.z, 4);
		// With the faster speed, the glide after the device switch is expected to end exactly at
		// -8 within 60 frames.
		Scene.Zoom.ZoomSpeed = 1.25f;
		Touch(300, 700);
		Run("frames 60");
		Assert.False(Scene.Zoom.autoZooming);
		Assert.Equal(-8, camera.localPosition.z, 4);
	}

	[Fact]
	public void ATouchThatBeginsAndEndsOnAClickerSendsItsThreeCommands()
	{
		Scene.Build(new string[0]);
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		// The button sits at 800,300 and sends to the receiver; all three phases are set to call
		// Take with a string.
		Touch_Up_Down_Send_Command button = Scene.Button("Button", 800, 300, receiver.gameObject);
		button.Enable_Touch_Begin = button.Enable_Touch_End = button.Enable_Touch_Same = true;
		button.Touch_Start_FunctionName = button.Touch_End_FunctionName = button.Touch_Same_FunctionName = "Take";
		button.Send_Touch_Start_String = button.Send_Touch_End_String = button.Send_Touch_Same_String = true;
		(button.Touch_Start_StringMessage, button.Touch_End_StringMessage, button.Touch_Same_StringMessage) = ("began", "ended", "same");
		Touch(800, 300);
		// The order of the messages is expected to be: the begin message, then the end message,
		// then the touch-same message, all from one tap.
		Assert.Equal(new object[] { "began", "ended", "same" }, receiver.Got);
	}

	[Fact]
	public void TheAdjustedObjectTakesTheScreensShape()
	{
		Open();
		// For an 800 by 400 screen the x scale becomes 800 / 400 = 2; after y is set to 3, one
		// frame brings x to 2 × 3 = 6.
		Run("screen 800 400");
		Assert.Equal(2, Scene.Adjusted.transform.localScale.x);
		Scene.Adjusted.transform.localScale = new Vector3(1, 3, 1);
		Run("frames 1");
		Assert.Equal(6, Scene.Adjusted.transform.localScale.x);
	}

	[Fact]
	public void ArtworkGuiButtonsMorphBetweenStatesAndScroll()
	{
		Open(Url("tall.png"), Url("tall.png"));
		// The clicks at y 20 hit the artwork GUI buttons, which are expected to play the same
		// morph clips as the device icons.
		Run("mouse 150 20 down", "mouse 150 20 up");
		Assert.True(Scene.Artwork.iMacState);
		Assert.Equal(1, Scene.Zoom.ZoomMode);
		Assert.True(GameObject.FindWithTag("Device").animation.IsPlaying("ipad_imac"));
		Assert.True(GameObject.FindWithTag("Stand").animation.IsPlaying("imac_stand"));
		Assert.True(GameObject.FindWithTag("PadButtons").animation.IsPlaying("ipad_button_hide"));
		Assert.True(GameObject.FindWithTag("Screen").animation.IsPlaying("ipad_imac_screen"));
		Run("mouse 250 20 down", "mouse 250 20 up");
		Assert.True(Scene.Artwork.iPhoneState);
		Assert.Equal(2, Scene.Zoom.ZoomMode);
		Assert.True(GameObject.FindWithTag("Device").animation.IsPlaying("imac_iphone"));
		float top = Offset(1).y;
		// Holding for 9 frames is expected to move the offset by 0.1, and holding for 4 frames by
		// 0.05.
		Run("mouse 25 480 down", "frames 9", "mouse 25 480 up");
		Assert.Equal(top - 0.1f, Offset(1).y, 4);
		Run("mouse 25 400 down", "frames 4", "mouse 25 400 up");
		Assert.Equal(top - 0.05f, Offset(1).y, 4);
	}
}

/// <summary>
/// Collects every value it is sent, in the order received; the private Ping and Take are reached
/// only by the method names that the tests put into the button's FunctionName fields.
/// </summary>
public class Receiver : MonoBehaviour
{
	public readonly System.Collections.Generic.List<object> Got = new System.Collections.Generic.List<object>();
	void Ping() => Got.Add("ping");
	void Take(object value) => Got.Add(value);
}
