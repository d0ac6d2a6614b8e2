/*
 * Flashes a box drawn at a fixed design position between two textures. Animate spawns a timer from
 * a prefab with a 0.2 s duration and resets the counters. Update then flips the texture each time
 * the timer's Toggle returns true. Every flip to the second texture counts one round. When the
 * count exceeds the requested rounds, the first texture is restored and the timer object is
 * destroyed. getX and getY map 800x480 design coordinates to the screen.
 */
using UnityEngine;

public class SpritesheetAnimation : MonoBehaviour
{
	private Texture2D texture1;
	private Texture2D texture2;

	private Texture2D mainTexture;

	private Timer time;

	private GameObject timeGameObject;

	private int index;
	private int totalAnimationRounds;
	private int currentAnimationRound = 0;

	private bool start;

	private bool isActive = true;

	// Use this for initialization
	void Start()
	{
		texture1 = (Texture2D)Resources.Load ("GamePlay/life box", typeof(Texture2D));
		texture2 = (Texture2D)Resources.Load ("GamePlay/life box2", typeof(Texture2D));
		mainTexture = texture1;
		start = false;
	}

	/// <summary>
	/// Turning this off halts both the flipping and the drawing, without resetting the counters.
	/// </summary>
	public void SetActive(bool isActive_)
	{
		isActive = isActive_;
	}

	public bool IsActive()
	{
		return isActive;
	}

	public void Animate(int animation_round, GameObject prefab_timer)
	{
		totalAnimationRounds = animation_round;

		timeGameObject = (GameObject)Instantiate (prefab_timer, new Vector3 (0, 0, 0), Quaternion.identity);
		time = (Timer)timeGameObject.GetComponent ("Timer");
		time.SetTimeDuration (0.2f);

		index = 0;
		currentAnimationRound = 0;
		start = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		// After the timer object is destroyed, Unity's equality makes time compare equal to null,
		// so flipping stops.
		if (time != null && isActive == true && time.Toggle()) 
		{
			if(index == 0)
			{
				index = 1;
				mainTexture = texture2;
				currentAnimationRound = currentAnimationRound + 1;
			}
			else
			{
				index = 0;
				mainTexture = texture1;
			}

			// With Animate(2), the rounds reach 1, then 2, then 3 on the third switch to texture2.
			// At 3 the check passes, so the second texture is shown twice.
			if(currentAnimationRound > totalAnimationRounds)
			{
				start = false;
				mainTexture = texture1;
				Destroy(timeGameObject);
			}
		}
	}

	void OnGUI()
	{
		if (isActive == true)
		{
			GUI.depth = 2;
			GUI.DrawTexture (new Rect (getX(555), getY(75), getX (101), getY (37)), mainTexture);
		}
	}

	private float getX(float valX)
	{
		// For 555 at width 1600: 555/800 = 69.375%, which gives x = 1110.
		float percentage = (valX / 800f) * 100;
		float newValX = (percentage / 100) * Screen.width;

		return newValX;
	}

	private float getY(float valY)
	{
		float percentage = (valY / 480f) * 100;
		float newValY = (percentage / 100) * Screen.height;
		
		return newValY;
	}
}
