/*
 * Adapts a sprite laid out for an 800x480 design to the current screen aspect by stretching its
 * horizontal scale and x position. Both use the factor (480/800)·(width/height). The static helper
 * moves a given object's x position by the same factor.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {

	public float x;
	public float y;
	
	SpriteRenderer render;

	// Use this for initialization
	void Start () {
		x = 800f;
		y = 480f;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = gameObject.GetComponent<SpriteRenderer>();
		float width = Screen.width;
		float height = Screen.height;

		float scaleX, newScaleX, newX;
		scaleX = transform.localScale.x;
		
		// At 1280x720 the factor is 0.6·1.778≈1.067, so a scale of 1 becomes about 1.067. At
		// 800x480 the factor is exactly 1.
		newScaleX = (scaleX * 480f / 800f) * (width / height);
		
		transform.localScale = new Vector3( newScaleX, transform.localScale.y, transform.localScale.z);
		
		newX = transform.localPosition.x * (480f / 800f) * (width / height);
		
		transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);
	}

	public static void MultiScaleX(GameObject obj)
	{
		// Adjusts the position only, leaving the scale unchanged.
		float x = (obj.transform.localPosition.x * 480f / 800f) * Screen.width/Screen.height;
		obj.transform.localPosition = new Vector3(x,obj.transform.localPosition.y ,obj.transform.localPosition.z);
	}
}
