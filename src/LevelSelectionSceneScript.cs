/*
 * Builds a scrollable list of level rows with a highlighted selection, a preview image, a stats
 * panel and Back and Play buttons, laid out in an 800x480 reference space scaled to the screen.
 * Start loads textures from Resources, reads the unlocked count from PlayerPrefs and sets each
 * row's base y into py. Update turns a drag into the shared offset_y, commits it into py on
 * release, and treats a release with almost no movement as a tap that selects a row. OnGUI draws
 * rows at py plus offset_y and rewrites rect_array with those positions, so the tap test in Update
 * uses the layout from the last drawn frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionSceneScript : MonoBehaviour
{
	private Texture2D background1;

	private Texture2D background2;

	private Texture2D selected;

	private Texture2D texture_stats;

	private Texture2D selectedLevelbg;

	private Texture2D texture_star;

	private Rect starRect;

	private Rect selectedLevelbgRect;

	/// <summary>
	/// Base top y of each row with no drag applied; it changes only when a drag is committed on
	/// release.
	/// </summary>
	private float[] py;

	private float y;

	private float x;

	/// <summary>
	/// Drag distance shown during a gesture; it is kept at the last value that passed the scroll
	/// bounds and reset to 0 after release.
	/// </summary>
	private float offset_y;

	private Vector3 difference;

	private Vector3 startPosition;

	private Rect rect1;

	private Rect rect2;

	private Rect rect3;

	private Rect lockRect;

	private int selectedIndex;

	private int totalLevels = 14;

	private int unlockedLevels;

	private List<Texture2D> level_array;

	/// <summary>
	/// Holds one lock texture per locked level, so entry i belongs to the level at 0-based index i
	/// + unlockedLevels.
	/// </summary>
	private List<Texture2D> lock_array;

	/// <summary>
	/// Per-row hit areas that OnGUI rewrites each frame with the scrolled y, so taps are tested
	/// against what was drawn.
	/// </summary>
	private List<Rect> rect_array;

	public GUISkin skin_button_back;

	public GUISkin skin_button_play;

	public GUISkin font_levelselection;

	private LevelLockedDialog dialog;

	public AudioClip sound_touch;

	private void Start()
	{
		this.dialog = new LevelLockedDialog();
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		// A missing or zero "UnlockedLevel" key becomes 1, so the first level is always unlocked.
		if (PlayerPrefs.GetInt("UnlockedLevel", 0) == 0)
		{
			PlayerPrefs.SetInt("UnlockedLevel", 1);
		}
		this.unlockedLevels = PlayerPrefs.GetInt("UnlockedLevel");

		this.level_array = new List<Texture2D>();
		this.rect_array = new List<Rect>();
		this.lock_array = new List<Texture2D>();
		this.background1 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background1", typeof(Texture2D));
		this.background2 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background2", typeof(Texture2D));
		this.selected = (Texture2D)Resources.Load("Level Selection/Levels/01", typeof(Texture2D));
		this.selectedLevelbg = (Texture2D)Resources.Load("Level Selection/Screens/1", typeof(Texture2D));
		this.texture_stats = (Texture2D)Resources.Load("Level Selection/stats", typeof(Texture2D));
		this.texture_star = (Texture2D)Resources.Load("Level Selection/smallstar", typeof(Texture2D));
		this.font_levelselection = (GUISkin)Resources.Load("GUISkins/Level Selection/Font_LevelSelection", typeof(GUISkin));
		this.font_levelselection.label.fontSize = (int)this.getX(22f);
		this.rect1 = new Rect(0f, 0f, Screen.width, Screen.height);
		this.rect2 = new Rect(0f, 0f, Utils.getX(this.background2.width), Utils.getY(this.background2.height));
		this.lockRect = new Rect(Utils.getX(200f), 0f, Utils.getX(42f) / 1.5f, Utils.getX(51f) / 1.5f);
		this.selectedLevelbgRect = new Rect(Screen.width - Utils.getX(533f), Utils.getY(100f), Utils.getX(533f), Utils.getY(399f));
		this.starRect = new Rect(0f, 0f, this.getX(this.texture_star.width) / 1.1f, this.getY(this.texture_star.height) / 1.1f);
		this.rect3 = new Rect(0f, 0f, this.getX(274f), this.getY(60f));

		for (int i = 1; i <= this.totalLevels; i++)
		{
			this.level_array.Add((Texture2D)Resources.Load("Level Selection/Levels/" + i, typeof(Texture2D)));
		}
		// Runs from the first locked level to the last; if unlockedLevels is 14 or more, it adds
		// no locks.
		for (int i=this.unlockedLevels+1;i<=this.totalLevels;i++)
		{
			this.lock_array.Add((Texture2D)Resources.Load("lock", typeof(Texture2D)));
		}
		this.py = new float[this.level_array.Count];
		// Rows start at 140 reference units and step 60, so at a 480-pixel height the 14 rows have
		// tops from 140 to 920.
		this.y = this.getY(140f);
		for (int i = 0; i < this.level_array.Count; i++)
		{
			this.py[i] = this.y;
			this.rect_array.Add(new Rect(0f, this.py[i], this.rect3.width, this.rect3.height));
			this.y += this.getY(60f);
		}
		this.selectedIndex = 0;
		this.x = 0f;
		PlayerPrefs.Save();
	}

	private void Update()
	{
		if (!this.dialog.isShown)
		{
			if (Input.GetMouseButtonDown(0) || this.isTouchDown())
			{
				this.startPosition = Input.mousePosition;
			}
			if (Input.GetMouseButton(0) || this.isTouchMoved())
			{
				this.difference = this.startPosition - Input.mousePosition;
				// Mouse y grows upward, so dragging up gives a negative difference.y, which moves
				// rows up. At a 480-pixel height the first row starts at 140 and the last at 920,
				// so offset_y is limited to between -550 and +5.
				if (this.difference.y + this.py[0] <= this.getY(145f) && this.difference.y + this.py[this.py.Length - 1] >= this.getY(370f))
				{
					this.offset_y = this.difference.y;
				}
			}
			else if (Input.GetMouseButtonUp(0) || this.isTouchEnded())
			{
				if (this.level_array.Count > 0)
				{
					for (int i = 0; i < this.level_array.Count; i++)
					{
						// Adds the drag to every row's base position, even when the release was a
						// tap.
						this.py[i] += this.offset_y;
						Rect rect = this.rect_array[i];
						// Flips mouse y into GUI space, where y grows downward, and counts a tap
						// only if the drag was under 2 reference units.
						if (rect.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, Input.mousePosition.z)) && Mathf.Abs(this.difference.y) < this.getY(2f))
						{
							this.selected = (Texture2D)Resources.Load("Level Selection/Levels/0" + (i + 1), typeof(Texture2D));
							this.selectedLevelbg = (Texture2D)Resources.Load("Level Selection/Screens/" + (i + 1), typeof(Texture2D));
							this.selectedIndex = i;
							this.Play_ButtonClickSound();
						}
					}
				}
				// Clears the gesture so the next frame draws rows at their new py with no extra
				// offset.
				this.offset_y = 0f;
				this.startPosition = Vector3.zero;
			}
		}
	}

	private void OnGUI()
	{
		// Greys out and disables every control drawn below while the locked-level dialog is open.
		if (this.dialog.isShown)
			GUI.enabled = false;
		GUI.DrawTexture(this.selectedLevelbgRect, this.selectedLevelbg);
		GUI.DrawTexture(this.rect1, this.background1);
		for (int i = 0; i < this.level_array.Count; i++)
		{
			GUI.DrawTexture(new Rect(this.x, this.py[i] + this.offset_y, this.rect3.width, this.rect3.height), this.level_array[i]);
			this.rect_array[i] = new Rect(0f, this.py[i] + this.offset_y, this.rect_array[i].width, this.rect_array[i].height);
		}
		// Draws the highlight over the selected row using its rect from this frame's scroll
		// position.
		GUI.DrawTexture(this.rect_array[this.selectedIndex], this.selected);
		for (int i = 0; i < lock_array.Count; i++)
		{
			// Places each lock 10 reference units below the top of its locked row.
			lockRect.y = this.rect_array[i+unlockedLevels].y + Utils.getY(10f);
			GUI.DrawTexture(lockRect, this.lock_array[i]);
		}
		// Drawn after the rows and locks, so it covers any part of them under this texture.
		GUI.DrawTexture(this.rect2, this.background2);
		GUI.skin = this.skin_button_back;
		if (GUI.Button(new Rect(this.getX(390f), Screen.height - this.getY(70f), this.getX(this.skin_button_back.button.normal.background.width) / 1.3f, this.getY(this.skin_button_back.button.normal.background.height) / 1.2f), string.Empty))
		{
			this.Play_ButtonClickSound();
			Application.LoadLevel(0);
		}
		GUI.skin = this.skin_button_play;
		if (GUI.Button(new Rect(this.getX(590f), Screen.height - this.getY(70f), this.getX(this.skin_button_play.button.normal.background.width) / 1.3f, this.getY(this.skin_button_play.button.normal.background.height) / 1.3f), string.Empty))
		{
			Debug.Log(this.selectedIndex + "   " + this.unlockedLevels);
			this.Play_ButtonClickSound();
			// Indices below unlockedLevels are playable; any other selection opens the dialog and
			// does not load the scene.
			if (this.selectedIndex < unlockedLevels)
			{
				// Stores the level number, so the first level is saved as 1.
				PlayerPrefs.SetInt("level", this.selectedIndex + 1);
				PlayerPrefs.Save();
				Application.LoadLevel(2);
			}
			else
			{
				this.dialog.Show();
			}
		}
		if (this.selectedIndex < unlockedLevels)
		{
			GUI.skin = this.font_levelselection;
			GUI.BeginGroup(new Rect(this.getX(340f), this.getY(130f), this.getX(this.texture_stats.width), this.getY(this.texture_stats.height)));
			GUI.DrawTexture(new Rect(this.getX(0f), this.getY(0f), this.getX(this.texture_stats.width), this.getY(this.texture_stats.height)), this.texture_stats);
			// The stats keys use the 0-based row index, unlike the 1-based "level" value saved for
			// Play.
			GUI.Label(new Rect(this.getX(180f), this.getY(55f), 200f, 100f), PlayerPrefs.GetInt("time_level" + this.selectedIndex, 0) + " Sec");
			GUI.Label(new Rect(this.getX(190f), this.getY(85f), 200f, 100f), string.Empty + PlayerPrefs.GetInt("cash_level" + this.selectedIndex, 0));
			int stars = PlayerPrefs.GetInt("level_star" + this.selectedIndex);
			float starX = this.getX(74f);
			// Draws one star per stored count, 74 reference units apart, starting 74 units into
			// the group; a missing key gives 0 stars.
			for (int j = 0; j < stars; j++)
			{
				this.starRect.x = starX;
				this.starRect.y = this.getY(150f);
				GUI.DrawTexture(this.starRect, this.texture_star);
				starX += this.getX(74f);
			}
			GUI.EndGroup();
		}
		if (this.dialog.isShown)
		{
			// Turns GUI back on before the dialog draws, so the dialog's own controls stay usable.
			GUI.enabled = true;
			dialog.OnGUI();
		}
	}

	/// <summary>
	/// Maps an x from the 800-wide reference to pixels; for example, 400 on a 1600-pixel-wide
	/// screen gives 800.
	/// </summary>
	private float getX(float valX)
	{
		float percentage = valX / 800f * 100f;
		return percentage / 100f * Screen.width;
	}

	private float getY(float valY)
	{
		float percentage = valY / 480f * 100f;
		return percentage / 100f * Screen.height;
	}

	/// <summary>
	/// The three touch checks look only at the first touch, combined with the mouse checks in
	/// Update.
	/// </summary>
	private bool isTouchDown()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}

	private bool isTouchMoved()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved;
	}

	private bool isTouchEnded()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}

	private void Play_ButtonClickSound()
	{
		// Uses the AudioSource attached to this GameObject to play the touch clip without stopping
		// other sounds.
		audio.PlayOneShot(this.sound_touch);
	}
}
