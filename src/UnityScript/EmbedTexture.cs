/*
 * Downloads an image from a URL with WWW and shows it as this object's material texture. LoadImage
 * is an IEnumerator, so it runs only when started as a coroutine. On success it waits 0.1 s and
 * calls ScrollController.ResetToTop. On an error it shows blankimage instead. Start replaces
 * FitTextureController with the FitTextureToScreen component found on the object it already
 * references, so that field must be assigned beforehand.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EmbedTexture : MonoBehaviour
{
    public FitTextureToScreen FitTextureController;
    public ScrollTextureController ScrollController;
    public string imageURL;
    public Texture blankimage;
    public WWW webImage;
    public virtual void Start()
    {
        FitTextureController = (FitTextureToScreen)FitTextureController.GetComponent("FitTextureToScreen");
    }

    public virtual IEnumerator LoadImage(string url)
    {
        print("heard load " + url);
        imageURL = url;
        webImage = new WWW(imageURL);
        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return webImage;
        if (string.IsNullOrEmpty(webImage.error))
        {
            print("found content");
            this.gameObject.renderer.material.mainTexture = webImage.texture;
            // ResetToTop is called only on success, 0.1 s after the new texture is assigned.
            yield return new WaitForSeconds(0.1f);
            ScrollController.ResetToTop();
        }
        else 
        {
            print("no content");
            this.gameObject.renderer.material.mainTexture = blankimage;
        }
    }
}
