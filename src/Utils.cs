/*
 * Static helpers scale 800x480 layout values to the screen; an instance method checks for the
 * Escape key.
 */
using UnityEngine;

//utilities
public class Utils {

	public static float getX(float valX){
		float per = ((valX/800)*100);
		
		//percentile to display 
		return ((per/100) * Screen.width);
	}
	public static float getY(float valY){
		
		float per = ((valY/480)*100);
		
		return ((per/100) * Screen.height);
	}
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
