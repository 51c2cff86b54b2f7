/*
 * Edge-case tests built on the same command-driven Scene and User helpers as the job tests. They
 * check limits and refusals: device switches that must do nothing, scroll and zoom limits, the URL
 * word limit, the orbit's angle range, touch-same rules across buttons and tags, and every payload
 * kind reaching every target.
 */
using System;
using UnityEngine;
using Xunit;
using static User;

public class RuleTests
{
	[Fact]
	public void ADeviceSwitchIsIgnoredWhileAMorphPlaysAndForTheCurrentDevice()
	{
		Scene.Build(new string[0]);
		Run("frames 5");
		// After 5 frames the opening morph is still playing, so this switch is expected to be
		// ignored even after 80 more frames.
		Touch(300, 700);
		Run("frames 80");
		Assert.Equal(0, Scene.Controller.CurrentDeviceNumber);
		Assert.Equal(0, Scene.Zoom.ZoomMode);
		// Device 0 is already the current device, so touching its icon is expected to start no
		// morph and no zoom glide and to move no layers.
		Touch(100, 700);
		Assert.False(Scene.Controller.Morphing_Device.animation.isPlaying);
		Assert.False(Scene.Zoom.autoZooming);
		Assert.All(Scene.Controller.Static_Phone, o => Assert.Equal(0, o.layer));
	}

	[Fact]
	public void ScrollingStopsAtZeroAndAtTheMaximumBothWays()
	{
		Open(Url("tall.png"));
		// 100 frames is far more than the travel needs, so each scroll is expected to stop at its
		// limit: 0 going up, and 1 minus the scale going down.
		Run("mouse 960 415 down", "frames 100", "mouse 960 415 up");
		Assert.Equal(0, Offset(0).y);
		Run("mouse 960 340 down", "frames 100", "mouse 960 340 up");
		Assert.Equal(1 - ScreenMaterial(0).mainTextureScale.y, Offset(0).y, 5);
		// Opening again rebuilds the scene with a wide image, which shows the horizontal buttons;
		// its x scale of 0.25 gives a maximum x offset of 0.75.
		Open(Url("wide.png"));
		Assert.True(Scene.Controller.horizontal_scroll_buttons[0].activeSelf);
		Run("mouse 550 720 down", "frames 100", "mouse 550 720 up");
		Assert.Equal(1 - ScreenMaterial(0).mainTextureScale.x, Offset(0).x, 5);
		Run("mouse 450 720 down", "frames 100", "mouse 450 720 up");
		Assert.Equal(0, Offset(0).x);
	}

	[Fact]
	public void AUrlFieldIsCutAtTheWordLimitAndTheIconAgainReloads()
	{
		Open();
		Scene.Controller.URL_address_bar_word_limit = 8;
		Touch(400, 700);
		Run("mouse 500 96 down", "mouse 500 96 up", "type file:///nowhere");
		Assert.Equal("file:///", Scene.Controller.URL_addresses[0]);
		Run("key Backspace");
		// Touching the URL icon again is expected to hide the bar and pass the edited address on
		// to screen 0.
		Touch(400, 700);
		Assert.False(Scene.Controller.URL_address_bar_shown);
		Assert.Equal(new[] { "file://", "", "" }, Scene.Controller.URL_addresses);
		Assert.Equal("file://", Scene.Controller.device_screens[0].GetComponent<EmbedTexture>().imageURL);
	}

	[Fact]
	public void ZoomOutsideTheModeLimitsIsPulledBackAndTheGlideStaysAtTheTarget()
	{
		Open();
		Transform camera = Scene.Zoom.transform;
		float z = camera.localPosition.z;
		Run("frames 20");
		Assert.Equal(z, camera.localPosition.z);
		// After Open the camera is expected to sit at the target z of -6 (within 0.01) and stay
		// there for 20 more frames.
		Assert.InRange(-z, 6 - 0.01f, 6 + 0.01f);
		// Positions outside the limits are expected to be pulled back within one frame: -20 goes
		// to -8 and -1 goes to -4.
		camera.localPosition = new Vector3(0, 0, -20);
		Run("frames 1");
		Assert.Equal(-8, camera.localPosition.z);
		camera.localPosition = new Vector3(0, 0, -1);
		Run("frames 1");
		Assert.Equal(-4, camera.localPosition.z);
		// At -4 a zoom-in tap would add 0.016 and pass the limit, so z is expected to stay at -4.
		Touch(500, 100);
		Assert.Equal(-4, camera.localPosition.z);
	}

	[Fact]
	public void ADragKeepsTheOrbitBetween320And40DegreesWithNoRoll()
	{
		Open();
		Transform centre = Scene.Orbit.OrbitCentre;
		// A 100-point drag down is expected to give 320 degrees, and two drags up to stop at 40,
		// with no roll added either way.
		Run("touch 700 400 moved 0 100");
		Assert.Equal(new Vector3(320, 0, 0), centre.localEulerAngles);
		Run("touch 700 400 moved 0 -100", "touch 700 400 moved 0 -100");
		Assert.Equal(40, centre.localEulerAngles.x, 3);
		Assert.Equal(0, centre.localEulerAngles.z);
	}

	[Fact]
	public void ATouchEndingOnAnotherClickerSendsNoTouchSameObjectAndAnUntaggedObjectGetsNothing()
	{
		Scene.Build(new string[0]);
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		Touch_Up_Down_Send_Command first = Scene.Button("First", 800, 300, receiver.gameObject);
		Touch_Up_Down_Send_Command second = Scene.Button("Second", 900, 300, receiver.gameObject);
		foreach (Touch_Up_Down_Send_Command button in new[] { first, second })
		{
			button.Enable_Touch_End = button.Enable_Touch_Same = true;
			button.Touch_End_FunctionName = "Take";
			button.Touch_Same_FunctionName = "Ping";
			button.Send_Touch_End_String = true;
			button.Touch_End_StringMessage = button.gameObject.name;
		}
		// The touch begins on First and ends on Second, so only Second's end message is expected,
		// and no touch-same Ping is sent.
		Run("touch 800 300 began", "touch 900 300 ended");
		Assert.Equal(new object[] { "Second" }, receiver.Got);
		// With the tag removed, a full tap on First is expected to send nothing.
		first.gameObject.tag = "Untagged";
		Touch(800, 300);
		Assert.Equal(new object[] { "Second" }, receiver.Got);
	}

	[Fact]
	public void EachPayloadKindReachesEverySendToTarget()
	{
		(Action<Touch_Up_Down_Send_Command> set, object expected)[] kinds =
		{
			(b => { b.Enable_Touch_Begin = true; b.Touch_Start_FunctionName = "Ping"; }, "ping"),
			(b => { b.Enable_Touch_Begin = b.Send_Touch_Start_Integer = true; b.Touch_Start_Integer = 2; }, 2),
			(b => { b.Enable_Touch_Begin = b.Send_Touch_Start_Float = true; b.Touch_Start_Float = 0.5f; }, 0.5f),
			(b => { b.Enable_Touch_End = true; b.Touch_End_FunctionName = "Ping"; }, "ping"),
			(b => { b.Enable_Touch_End = b.Send_Touch_End_Integer = true; b.Touch_End_Integer = 3; }, 3),
			(b => { b.Enable_Touch_End = b.Send_Touch_End_Float = true; b.Touch_End_Float = 1.5f; }, 1.5f),
			(b => { b.Enable_Touch_Same = true; b.Touch_Same_FunctionName = "Ping"; }, "ping"),
			(b => { b.Enable_Touch_Same = b.Send_Touch_Same_Integer = true; b.Touch_Same_Integer = 4; }, 4),
			(b => { b.Enable_Touch_Same = b.Send_Touch_Same_Float = true; b.Touch_Same_Float = 2.5f; }, 2.5f),
			(b => { b.Enable_Touch_Same = b.Send_Touch_Same_Vector2 = true; b.Touch_Same_Vector2 = new Vector2(1, 2); }, new Vector2(1, 2)),
			(b => { b.Enable_Touch_Same = b.Send_Touch_Same_Boolean = true; b.Touch_Same_Boolean = true; }, true),
		};
		// Each payload kind gets a fresh scene with two target receivers, and each target is
		// expected to get exactly the one value.
		foreach ((Action<Touch_Up_Down_Send_Command> set, object expected) in kinds)
		{
			Scene.Build(new string[0]);
			Receiver[] receivers = { new GameObject("A").AddComponent<Receiver>(), new GameObject("B").AddComponent<Receiver>() };
			Touch_Up_Down_Send_Command button = Scene.Button("Button", 800, 300, receivers[0].gameObject, receivers[1].gameObject);
			// Take is set for all three phases first, so that kinds calling Ping can override it
			// and the others send their value to Take.
			button.Touch_Start_FunctionName = button.Touch_End_FunctionName = button.Touch_Same_FunctionName = "Take";
			set(button);
			Touch(800, 300);
			Assert.All(receivers, r => Assert.Equal(new[] { expected }, r.Got));
		}
	}
}
