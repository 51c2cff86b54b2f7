/*
 * Stretches each listed object horizontally every frame, so its x scale equals its y scale times
 * the screen aspect ratio.
 */
using UnityEngine;

[System.Serializable]
public class adjust_object_scale_to_screen_size : MonoBehaviour
{
	public GameObject[] Object_To_Adjust;
	public float[] aspect_ratio;
	
	public virtual void Start()
	{
		aspect_ratio = new float[Object_To_Adjust.Length];
	}
	
	public virtual void Update()
	{
		float screen_w = Screen.width;
		float screen_h = Screen.height;
		
		for(int i=0; i<Object_To_Adjust.Length; i++)
		{
			// Float division keeps the fraction: a 1920x1080 screen gives 1.78, so a y scale of 1
			// becomes an x scale of 1.78.
			aspect_ratio[i] = screen_w/screen_h;
			
			float l_s = Object_To_Adjust[i].transform.localScale.y * aspect_ratio[i];
			
			Vector3 l_scale = Object_To_Adjust[i].transform.localScale;
			l_scale.x = l_s;
			Object_To_Adjust[i].transform.localScale = l_scale;
			
		}
	}
	
	
}
