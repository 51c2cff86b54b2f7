/*
 * Moves the scene between three device views by playing named clips on the Animation components of
 * objects found by tag. Start looks up every target object once, so the transition methods only
 * work after Start has run and only if each tagged object exists and owns a clip with the
 * requested name. Each transition method plays a clip on the device object and a screen clip, plus
 * whichever of the stand, pad-button and phone-button clips that change applies. ArtworkGUI
 * chooses which transition to call from the current device state and the pressed button.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationController : MonoBehaviour
{
    public GameObject padMacAnimation;
    public GameObject macPadAnimation;
    public GameObject padPhoneAnimation;
    public GameObject phonePadAnimation;
    public GameObject macPhoneAnimation;
    public GameObject phoneMacAnimation;
    public GameObject standAnimation;
    public GameObject padButtonAnimation;
    public GameObject phoneButtonAnimation;
    public GameObject screenAnimation;

    /// <summary>
    /// All six device fields use the same "Device" tag, so the directional names only choose which
    /// clip is played, not which object plays it. Values set in the inspector are overwritten here.
    /// </summary>
    public virtual void Start()
    {
        padMacAnimation = GameObject.FindWithTag("Device");
        macPadAnimation = GameObject.FindWithTag("Device");
        padPhoneAnimation = GameObject.FindWithTag("Device");
        phonePadAnimation = GameObject.FindWithTag("Device");
        macPhoneAnimation = GameObject.FindWithTag("Device");
        phoneMacAnimation = GameObject.FindWithTag("Device");
        standAnimation = GameObject.FindWithTag("Stand");
        padButtonAnimation = GameObject.FindWithTag("PadButtons");
        phoneButtonAnimation = GameObject.FindWithTag("PhoneButtons");
        screenAnimation = GameObject.FindWithTag("Screen");
    }

    /// <summary>
    /// Transitions into the iMac view play "imac_stand" and transitions out of it play
    /// "imac_stand_reverse". The iPad and iPhone button sets are hidden when leaving that device
    /// and shown when arriving.
    /// </summary>
    public virtual void IpadImacAnimation()
    {
        print("heard IpadImacAnimation");
        padMacAnimation.animation.Play("ipad_imac");
        standAnimation.animation.Play("imac_stand");
        padButtonAnimation.animation.Play("ipad_button_hide");
        screenAnimation.animation.Play("ipad_imac_screen");
    }

    public virtual void ImacIpadAnimation()
    {
        macPadAnimation.animation.Play("imac_ipad");
        standAnimation.animation.Play("imac_stand_reverse");
        padButtonAnimation.animation.Play("ipad_button_show");
        screenAnimation.animation.Play("imac_ipad_screen");
    }

    /// <summary>
    /// The iPad and iPhone swaps leave the stand untouched, because neither end of the transition
    /// is the iMac.
    /// </summary>
    public virtual void IpadIphoneAnimation()
    {
        padPhoneAnimation.animation.Play("ipad_iphone");
        padButtonAnimation.animation.Play("ipad_button_hide");
        phoneButtonAnimation.animation.Play("iphone_button_show");
        screenAnimation.animation.Play("ipad_iphone_screen");
    }

    public virtual void IphoneIpadAnimation()
    {
        phonePadAnimation.animation.Play("iphone_ipad");
        phoneButtonAnimation.animation.Play("iphone_button_hide");
        padButtonAnimation.animation.Play("ipad_button_show");
        screenAnimation.animation.Play("iphone_ipad_screen");
    }

    public virtual void ImacIphoneAnimation()
    {
        macPhoneAnimation.animation.Play("imac_iphone");
        standAnimation.animation.Play("imac_stand_reverse");
        phoneButtonAnimation.animation.Play("iphone_button_show");
        screenAnimation.animation.Play("imac_iphone_screen");
    }

    public virtual void IphoneImacAnimation()
    {
        phoneMacAnimation.animation.Play("iphone_imac");
        standAnimation.animation.Play("imac_stand");
        phoneButtonAnimation.animation.Play("iphone_button_hide");
        screenAnimation.animation.Play("iphone_imac_screen");
    }
}
