/*
 * Draws an immediate-mode menu of three device buttons plus held up/down scroll buttons, sized as
 * fractions of the screen. Three flags record the current device. A device button plays the
 * AnimationController transition from that device to the chosen one, then sets the flags and calls
 * Camera_Zoom.SetZoomMode with 0 for iPad, 1 for iMac and 2 for iPhone, which starts an automatic
 * zoom to that mode's target distance. Pressing the button of the current device plays no
 * animation but still restarts the automatic zoom.
 */
using System;
using UnityEngine;

[Serializable]
public class ArtworkGUI : MonoBehaviour
{
    /// <summary>
    /// Rects hold fractions of the screen, not pixels: x = 0.1 and width = 0.2 on a 1024-pixel-wide
    /// screen give a button starting at 102.4 px that is 204.8 px wide.
    /// </summary>
    public Rect ipadButton;
    public Rect imacButton;
    public Rect iphoneButton;
    public Rect upButton;
    public Rect downButton;
    /// <summary>
    /// Exactly one flag is meant to be true at a time. The three *TrueState methods keep that, and
    /// the initial values start in the iPad state.
    /// </summary>
    public bool iPadState = true;
    public bool iMacState = false;
    public bool iPhoneState = false;
    public AnimationController deviceAnimation;
    public GameObject ScrollingControl;
    public Camera_Zoom ZoomController;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        bool on = true;
        int deviceWidth = Screen.width;
        int deviceHeight = Screen.height;
        // These are separate ifs rather than else-ifs, so after a click changes the flags, the
        // block for the new state also runs in the same OnGUI pass.
        if (iPadState == on)
        {
            // Already in the iPad state, so no transition is played. Only the flags and zoom mode
            // are reset.
            if (GUI.Button(new Rect(deviceWidth * ipadButton.x, deviceHeight * ipadButton.y, deviceWidth * ipadButton.width, deviceHeight * ipadButton.height), "iPad"))
            {
                padTrueState();
                Debug.Log("ipad button pushed");
                ZoomController.SetZoomMode(0);
            }
            if (GUI.Button(new Rect(deviceWidth * imacButton.x, deviceHeight * imacButton.y, deviceWidth * imacButton.width, deviceHeight * imacButton.height), "iMac"))
            {
                deviceAnimation.IpadImacAnimation();
                macTrueState();
                Debug.Log("iMac button pushed");
                ZoomController.SetZoomMode(1);
            }
            if (GUI.Button(new Rect(deviceWidth * iphoneButton.x, deviceHeight * iphoneButton.y, deviceWidth * iphoneButton.width, deviceHeight * iphoneButton.height), "iPhone"))
            {
                deviceAnimation.IpadIphoneAnimation();
                phoneTrueState();
                Debug.Log("iPhone button pushed");
                ZoomController.SetZoomMode(2);
            }
        }
        if (iMacState == on)
        {
            if (GUI.Button(new Rect(deviceWidth * ipadButton.x, deviceHeight * ipadButton.y, deviceWidth * ipadButton.width, deviceHeight * ipadButton.height), "iPad"))
            {
                deviceAnimation.ImacIpadAnimation();
                padTrueState();
                Debug.Log("ipad button pushed");
                ZoomController.SetZoomMode(0);
            }
            if (GUI.Button(new Rect(deviceWidth * imacButton.x, deviceHeight * imacButton.y, deviceWidth * imacButton.width, deviceHeight * imacButton.height), "iMac"))
            {
                macTrueState();
                Debug.Log("iMac button pushed");
                ZoomController.SetZoomMode(1);
            }
            if (GUI.Button(new Rect(deviceWidth * iphoneButton.x, deviceHeight * iphoneButton.y, deviceWidth * iphoneButton.width, deviceHeight * iphoneButton.height), "iPhone"))
            {
                deviceAnimation.ImacIphoneAnimation();
                phoneTrueState();
                Debug.Log("iPhone button pushed");
                ZoomController.SetZoomMode(2);
            }
        }
        if (iPhoneState == on)
        {
            if (GUI.Button(new Rect(deviceWidth * ipadButton.x, deviceHeight * ipadButton.y, deviceWidth * ipadButton.width, deviceHeight * ipadButton.height), "iPad"))
            {
                deviceAnimation.IphoneIpadAnimation();
                padTrueState();
                Debug.Log("ipad button pushed");
                ZoomController.SetZoomMode(0);
            }
            if (GUI.Button(new Rect(deviceWidth * imacButton.x, deviceHeight * imacButton.y, deviceWidth * imacButton.width, deviceHeight * imacButton.height), "iMac"))
            {
                deviceAnimation.IphoneImacAnimation();
                macTrueState();
                Debug.Log("iMac button pushed");
                ZoomController.SetZoomMode(1);
            }
            if (GUI.Button(new Rect(deviceWidth * iphoneButton.x, deviceHeight * iphoneButton.y, deviceWidth * iphoneButton.width, deviceHeight * iphoneButton.height), "iPhone"))
            {
                phoneTrueState();
                Debug.Log("iPhone button pushed");
                ZoomController.SetZoomMode(2);
            }
        }
        // RepeatButton returns true on each OnGUI call while held, so ScrollUp is sent repeatedly.
        // SendMessage invokes a method of that name on any component of ScrollingControl.
        if (GUI.RepeatButton(new Rect(deviceWidth * upButton.x, deviceHeight * upButton.y, deviceWidth * upButton.width, deviceHeight * upButton.height), "up"))
        {
            ScrollingControl.SendMessage("ScrollUp");
            Debug.Log("Up button pushed");
        }
        if (GUI.RepeatButton(new Rect(deviceWidth * downButton.x, deviceHeight * downButton.y, deviceWidth * downButton.width, deviceHeight * downButton.height), "down"))
        {
            ScrollingControl.SendMessage("ScrollDown");
            Debug.Log("Down button pushed");
        }
    }

    /// <summary>
    /// The three setters are the only code here that writes the flags. OnGUI calls each one after
    /// starting the matching animation.
    /// </summary>
    public virtual void padTrueState()
    {
        iPadState = true;
        iMacState = false;
        iPhoneState = false;
    }

    public virtual void macTrueState()
    {
        iPadState = false;
        iMacState = true;
        iPhoneState = false;
    }

    public virtual void phoneTrueState()
    {
        iPadState = false;
        iMacState = false;
        iPhoneState = true;
    }
}
