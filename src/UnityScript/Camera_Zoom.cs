/*
 * Zooms by moving this object along local z, where the viewing distance is -localPosition.z. The
 * per-mode arrays are indexed by ZoomMode and must be longer than any mode passed to SetZoomMode.
 * SetZoomMode turns on autoZooming, and Update then moves the distance toward targetZoom at
 * 2×ZoomSpeed per second and clears the flag on arrival. Otherwise Update pulls the distance back
 * inside minZoom..maxZoom. ZoomIn, ZoomOut and two-finger pinch adjust the distance manually,
 * clamp it to that range, and are ignored while an automatic zoom runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera_Zoom : MonoBehaviour
{
    /// <summary>
    /// Distance applied in Awake and again in Reset, which Unity also calls when the component is
    /// reset in the editor.
    /// </summary>
    public float startZoom;
    public float[] targetZoom;
    public float[] minZoom;
    public float[] maxZoom;
    public int ZoomMode = 0;
    public float ZoomSpeed;
    public Camera MainCamera;
    public float moveFactor = 0.05f;
    public bool autoZooming = false;
    public virtual void Awake()
    {
        Vector3 position = this.gameObject.transform.localPosition;
        position.z = -startZoom;
        this.gameObject.transform.localPosition = position;
    }

    public virtual void Reset()
    {
        Vector3 position = this.gameObject.transform.localPosition;
        position.z = -startZoom;
        this.gameObject.transform.localPosition = position;
    }

    public virtual void Update()
    {
        if (autoZooming)
        {
            // If the distance is below target minus 0.01, z falls (the distance grows). Max caps
            // it at -target so it cannot overshoot: with target 10, the distance goes 8 → 10 and
            // stops exactly there.
            if (!(-this.gameObject.transform.localPosition.z >= targetZoom[ZoomMode] - 0.01f))
            {
                Vector3 position = this.gameObject.transform.localPosition;
                position.z -= Time.deltaTime * ZoomSpeed * 2;
                position.z = Mathf.Max(position.z, -targetZoom[ZoomMode]);
                this.gameObject.transform.localPosition = position;
            }
            // The mirror case for a distance above target plus 0.01. The else-if only clears
            // autoZooming once the distance is inside the ±0.01 band, which the snapping above
            // reaches exactly.
            if (!(-this.gameObject.transform.localPosition.z <= targetZoom[ZoomMode] + 0.01f))
            {
                Vector3 position = this.gameObject.transform.localPosition;
                position.z += Time.deltaTime * ZoomSpeed * 2;
                position.z = Mathf.Min(position.z, -targetZoom[ZoomMode]);
                this.gameObject.transform.localPosition = position;
            }
            else if (!(-this.gameObject.transform.localPosition.z <= targetZoom[ZoomMode] - 0.01f))
            {
                if (!(-this.gameObject.transform.localPosition.z >= targetZoom[ZoomMode] + 0.01f))
                    autoZooming = false;
            }
        }
        else
        {
            // Below minZoom, the step plus clamp lands z inside -maxZoom..-minZoom in this same
            // frame, so the distance jumps to the bound rather than easing.
            if (!(-this.gameObject.transform.localPosition.z >= minZoom[ZoomMode]))
            {
                Vector3 position = this.gameObject.transform.localPosition;
                position.z -= Time.deltaTime * ZoomSpeed * 2;
                position.z = Mathf.Clamp(position.z, -maxZoom[ZoomMode], -minZoom[ZoomMode]);
                this.gameObject.transform.localPosition = position;
            }
            if (!(-this.gameObject.transform.localPosition.z <= maxZoom[ZoomMode]))
            {
                Vector3 position = this.gameObject.transform.localPosition;
                position.z += Time.deltaTime * ZoomSpeed * 2;
                position.z = Mathf.Clamp(position.z, -maxZoom[ZoomMode], -minZoom[ZoomMode]);
                this.gameObject.transform.localPosition = position;
            }
        }
        // Pinch is read only with exactly two touches and only when the first finger has moved
        // this frame.
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                HandlePinchZoom();
        }
    }

    /// <summary>
    /// Adds to z, which shortens the distance. The step depends on frame time, so a caller must
    /// invoke it every frame while the input is held.
    /// </summary>
    public virtual void ZoomIn()
    {
        if (!autoZooming)
        {
            Vector3 position = this.gameObject.transform.localPosition;
            position.z += Time.deltaTime * ZoomSpeed * 2;
            position.z = Mathf.Clamp(position.z, -maxZoom[ZoomMode], -minZoom[ZoomMode]);
            this.gameObject.transform.localPosition = position;
            print(this.gameObject.transform.localPosition.z);
        }
    }

    public virtual void ZoomOut()
    {
        if (!autoZooming)
        {
            Vector3 position = this.gameObject.transform.localPosition;
            position.z -= Time.deltaTime * ZoomSpeed * 2;
            position.z = Mathf.Clamp(position.z, -maxZoom[ZoomMode], -minZoom[ZoomMode]);
            this.gameObject.transform.localPosition = position;
            print(this.gameObject.transform.localPosition.z);
        }
    }

    public virtual void HandlePinchZoom()
    {
        if (!autoZooming)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            Vector2 touchDistance = touch0.position - touch1.position;
            // Subtracting each touch's deltaPosition gives its previous position, so this is the
            // finger separation one frame earlier.
            Vector2 previousTouchDistance = (touch0.position - touch0.deltaPosition) - (touch1.position - touch1.deltaPosition);
            // Positive when the fingers close: from 300 to 280 px apart with moveFactor 0.05 gives
            // 1. With ZoomSpeed 2, z then drops by 2 and the distance grows by 2.
            float moveDistance = moveFactor * (previousTouchDistance.magnitude - touchDistance.magnitude);
            Vector3 position = this.gameObject.transform.localPosition;
            position.z -= moveDistance * ZoomSpeed * 1;
            position.z = Mathf.Clamp(position.z, -maxZoom[ZoomMode], -minZoom[ZoomMode]);
            this.gameObject.transform.localPosition = position;
        }
    }

    /// <summary>
    /// The mode is not range-checked. Update indexes all the zoom arrays with it on the next frame.
    /// </summary>
    public virtual void SetZoomMode(int mode)
    {
        ZoomMode = mode;
        autoZooming = true;
    }
}
