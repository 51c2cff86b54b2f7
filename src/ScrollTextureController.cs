/*
 * Scrolls a screen's texture by moving its material's _MainTex offset along one axis, chosen by
 * comparing TextureAspectRatio with ScreenAspectRatio. Update copies the tiling and both ratios
 * from FitTextureToScreen each frame. It then sets the travel limit for the active axis, 1 minus
 * that axis's tiling, and zeroes the other offset. Each Scroll call moves by Time.deltaTime times
 * scrollSpeed.
 */
using UnityEngine;

[System.Serializable]
public class ScrollTextureController : MonoBehaviour
{

	// Declares
	public float scrollSpeed = 0.5f;
	public float scrollTime = 2;
	public float endScroll = 0;
	public float x_offset = 0;
	public float y_offset = 0;
	public float x_offset_max = 0;
	public float y_offset_max = 0;
	public FitTextureToScreen TextureScretchController;
	public float X_TilingScale;
	public float Y_TilingScale;
	
	public float TextureAspectRatio;
	public float ScreenAspectRatio;
	
	// Use this for initialization
	public virtual void Start()
	{
		TextureScretchController = (FitTextureToScreen)TextureScretchController.GetComponent("FitTextureToScreen");
	}
	
	// Update is called once per frame
	public virtual void Update () { 
	
		X_TilingScale = TextureScretchController.X_TilingScale;
		Y_TilingScale = TextureScretchController.Y_TilingScale;
		TextureAspectRatio = TextureScretchController.TextureAspectRatio;
		ScreenAspectRatio = TextureScretchController.ScreenAspectRatio;

		if (!(TextureAspectRatio > ScreenAspectRatio)) {
			x_offset = 0;
			// A y tiling of 0.6 gives a maximum of 0.4; at scrollSpeed 0.5 and 0.02 seconds per
			// frame each call moves 0.01, so 40 calls cover the range.
			y_offset_max = 1 - Y_TilingScale;
		} 
		else if (!(TextureAspectRatio <= ScreenAspectRatio)) {
			y_offset = 0;
			x_offset_max = 1 - X_TilingScale;
		}
	}
	
	public virtual void ScrollUp()
	{
		if (!(TextureAspectRatio > ScreenAspectRatio))
		{		
			// The limit is tested before the step, so y_offset can pass the maximum by up to one
			// step; the next call then shows exactly the maximum but leaves the field where it is.
			if (!(y_offset > y_offset_max)) {
				y_offset += (Time.deltaTime * scrollSpeed);
				this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, y_offset));
			}else{
				if (!(y_offset <= y_offset_max)) {
					this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, y_offset_max));
				}
			}
		}
	}
		
	public virtual void ScrollRight()
	{
		if (!(TextureAspectRatio <= ScreenAspectRatio))
		{		
			if (!(x_offset > x_offset_max)) {
				x_offset += (Time.deltaTime * scrollSpeed);
				this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (x_offset,0));
			}else{
				if (!(x_offset <= x_offset_max)) {
					this.renderer.material.SetTextureOffset("_MainTex", new Vector2(x_offset_max, 0));
				}
			}				
		}		
	}
	
	/// <summary>
	/// Besides moving down, this also moves left when the horizontal axis is active, just as
	/// ScrollLeft does.
	/// </summary>
	public virtual void ScrollDown()
	{
		if (!(TextureAspectRatio > ScreenAspectRatio))
		{	
			if (!(y_offset < 0)) {
				y_offset = y_offset - (Time.deltaTime * scrollSpeed);
				this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, y_offset));
			}else{
				if (!(y_offset >= 0)){
					this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
				}
			}
		}else if (!(TextureAspectRatio <= ScreenAspectRatio))
		{
			if (!(x_offset < 0)) {
				x_offset = x_offset - (Time.deltaTime * scrollSpeed);
				this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (x_offset, 0));
			}
			// Tested after the step in the same call, so dropping below zero shows offset 0 at
			// once, while the negative x_offset stops further steps.
			if (!(x_offset >= 0)) {
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			}
		}
	}
	
	public virtual void ScrollLeft()
	{
		if (!(TextureAspectRatio <= ScreenAspectRatio))
		{	
			if (!(x_offset < 0)) {
				x_offset = x_offset - (Time.deltaTime * scrollSpeed);
				this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (x_offset, 0));
			}
			if (!(x_offset >= 0)) {
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			}
		}
	}
	
	public virtual void ResetToTop()
	{
		// Top is the maximum y offset, so this jumps there; on the horizontal axis it returns x to
		// 0.
		if (!(TextureAspectRatio > ScreenAspectRatio))
		{
			y_offset = y_offset_max;
			this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, y_offset_max));
		}else if (!(TextureAspectRatio <= ScreenAspectRatio))
		{
			x_offset = 0;
			this.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		}
	}
}
