/*
 * Pairs the start and end of a touch on objects tagged Clicker, looking only at the first touch.
 * When a touch begins, a ray from MainCamera through the touch point, up to 1,000,000 units long,
 * that hits a Clicker sends it TouchBegan and stores its instance id. When the touch ends, a hit
 * Clicker gets TouchEnd, plus TouchSameObject if its id matches the stored one, and the stored id
 * resets to 0. An end that misses every Clicker leaves the stored id in place.
 */
using UnityEngine;

[System.Serializable]
public class RaycastDetectHitObject : MonoBehaviour
{
	public Camera MainCamera;
	public int ObjectID;
	
	public virtual void Update ()
	{
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Began)
			{		
		        Ray ray = MainCamera.ScreenPointToRay(Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit();
				int layerMask = 1 << 13;
				
				
				if (Physics.Raycast(ray, out hit, 1000000f))
				{
					if (hit.collider.gameObject.tag == "Clicker") {
						hit.collider.gameObject.SendMessage("TouchBegan", SendMessageOptions.DontRequireReceiver);
			    		ObjectID = hit.collider.gameObject.GetInstanceID();
					}
				}				
					
			}
		}
		
		
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Ended)
			{
		        Ray ray = MainCamera.ScreenPointToRay(Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit();
				int layerMask = 1 << 13;
			
				if (Physics.Raycast(ray, out hit, 1000000f))
				{
					if (hit.collider.gameObject.tag == "Clicker") {
						hit.collider.gameObject.SendMessage("TouchEnd", SendMessageOptions.DontRequireReceiver);
	
			    		if (hit.collider.gameObject.GetInstanceID() == ObjectID) 
						{
				    		hit.collider.gameObject.SendMessage("TouchSameObject", SendMessageOptions.DontRequireReceiver);
							print("same object as before");
							ObjectID = 0;
				    	}
						else
						{
							print("not same object");
							ObjectID = 0;
						}
					}
				}	
							
			}
		}
	}
}
