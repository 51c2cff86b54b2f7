/*
 * Each frame, unless ManualOverride is set, turns camHolder by the Rotation vector scaled by frame
 * time and speed, then forces its local roll to zero. Rotation is the direction in use right now,
 * Resting is the direction Release returns to, and Spin is the configured automatic spin. The
 * Rotate* methods set a unit direction that lasts until Release, ToggleSpin, StopSpinning or
 * SpinCamera replaces it.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoSpinCamera : MonoBehaviour
{
    public float RotateSpeedMultiplier = 5;
    public Transform camHolder;
    public Vector3 Rotation;
    public Vector3 Resting;
    public Vector3 Spin;
    public bool ManualOverride;
    public void Update()
    {
        if (!ManualOverride)
        {
            // Rotate takes degrees, so Rotation (0,1,0) with a multiplier of 5 turns 10 degrees
            // per second about y.
            camHolder.Rotate(Rotation * Time.deltaTime * RotateSpeedMultiplier * 2);
            // Clamping between 0 and 0 always gives 0, so the holder never keeps any roll about z.
            float clampedZ = Mathf.Clamp(camHolder.localEulerAngles.z, 0f, 0f);
            Vector3 angles = camHolder.localEulerAngles;
            angles.z = clampedZ;
            camHolder.localEulerAngles = angles;
        }
    }

    public void ToggleSpin()
    {
        print("ToggleSpin");
        // Resting acts as the on/off state: zero means stopped, so toggling starts Spin, and any
        // other value stops. Either way it also cancels a held Rotate* direction.
        if (Resting == Vector3.zero)
        {
            Resting = Spin;
            Rotation = Resting;
        }
        else
        {
            Resting = Vector3.zero;
            Rotation = Resting;
        }
    }

    public void RotateLeft()
    {
        print("RotateLeft");
        Rotation = new Vector3(0f, -1f, 0f);
    }

    public void RotateRight()
    {
        print("RotateRight");
        Rotation = new Vector3(0f, 1f, 0f);
    }

    public void RotateUp()
    {
        print("RotateUp");
        Rotation = new Vector3(1f, 0f, 0f);
    }

    public void RotateDown()
    {
        print("RotateDown");
        Rotation = new Vector3(-1f, 0f, 0f);
    }

    public void Release()
    {
        print("Release");
        Rotation = Resting;
    }

    public void StopSpinning()
    {
        print("StopSpinning");
        Resting = Vector3.zero;
        Rotation = Resting;
    }

    public void SpinCamera()
    {
        print("SpinCamera");
        Resting = Spin;
        Rotation = Resting;
    }
}
