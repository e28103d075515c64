/*
 * Raycasts at the tapped world point and sends Find to any 2D collider hit, which may ignore it.
 */
using UnityEngine;

public class TouchHand : MonoBehaviour {
	public void CastRay()
	{
	    Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	    RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0);
		
	    if (hit.collider != null)
	    {
	    	hit.collider.gameObject.SendMessage("Find", SendMessageOptions.DontRequireReceiver);
		}
	}
}
