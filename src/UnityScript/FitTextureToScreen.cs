/*
 * Each frame that the material has a texture, compares the texture's aspect with the aspect of the
 * object's local x/z scale. It then sets mainTextureScale so one axis is 1 and the other is a
 * fraction. The surface then shows a slice of the texture at its own proportions instead of
 * stretching it.
 */
using System;
using UnityEngine;

[Serializable]
public class FitTextureToScreen : MonoBehaviour
{
    public Texture TextureImage;
    public float TextureWidth;
    public float TextureHeight;
    public float TextureAspectRatio;
    public float ScreenWidth;
    public float ScreenHeight;
    public float ScreenAspectRatio;
    public float ScreenHeightDividedByWidth;
    public float ScaledScreenHeight;
    public float Y_TilingScale = 1;
    public float ScaledScreenWidth;
    public float X_TilingScale = 1;
    public virtual void Start()
    {
        Y_TilingScale = 1;
        X_TilingScale = 1;
    }

    public virtual void Update()
    {
        if (this.renderer.material.mainTexture != null)
        {
            TextureWidth = this.renderer.material.mainTexture.width;
            TextureHeight = this.renderer.material.mainTexture.height;
            TextureImage = this.renderer.material.mainTexture;
            ScreenWidth = this.transform.localScale.x;
            ScreenHeight = this.transform.localScale.z;
            ScreenAspectRatio = ScreenWidth / ScreenHeight;
            TextureAspectRatio = TextureWidth / TextureHeight;
            // Example: a 2000×1000 texture (aspect 2) on a 4×4 surface (aspect 1) is wider than
            // the surface, so FitToHeight keeps the full height and shows only part of the width.
            if (TextureAspectRatio > ScreenAspectRatio)
                FitToHeight();
            else
                FitToWidth();
        }
    }

    public virtual void FitToWidth()
    {
        // Example: a 1000×2000 texture on a 4×2 surface gives 0.5 × 1000 = 500 texture pixels of
        // height. The Y scale is then 500 / 2000 = 0.25, showing the full width and a quarter of
        // the height.
        ScreenHeightDividedByWidth = ScreenHeight / ScreenWidth;
        ScaledScreenHeight = ScreenHeightDividedByWidth * TextureWidth;
        Y_TilingScale = ScaledScreenHeight / TextureHeight;
        this.renderer.material.mainTextureScale = new Vector2(1f, Y_TilingScale);
    }

    public virtual void FitToHeight()
    {
        // Continuing the 2000×1000 texture on a 4×4 surface: width needed = 1 × 1000 = 1000, so
        // the X scale is 1000 / 2000 = 0.5.
        ScaledScreenWidth = ScreenAspectRatio * TextureHeight;
        X_TilingScale = ScaledScreenWidth / TextureWidth;
        this.renderer.material.mainTextureScale = new Vector2(X_TilingScale, 1f);
    }
}
