/*
 * Shows a "not enough coins" notice with the same backdrop-dialog-button drawing as the cash
 * dialog, but with no click event. The owner calls OnGUI on every GUI pass, and OK only hides it.
 */
using UnityEngine;

public class NotEnoughCoinsDialog {
	private GUISkin button_ok;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	public bool isShown;
	private Rect rect;

	public NotEnoughCoinsDialog () {
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Not_Enough_Coins", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
		button_ok = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
		// The dialog is centred on the screen size read at construction, so later resolution
		// changes do not move it.
		this.rect = new Rect(Screen.width/2-Utils.getX(dialog.width)/2,Screen.height/2-Utils.getY(dialog.height)/2,Utils.getX(dialog.width),Utils.getY(dialog.height));
	}

	public void Show () {
		isShown = true;
	}

	public void Hide() {
		isShown = false;
	}	

	public void OnGUI() {
		if (isShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			GUI.DrawTexture (rect, dialog);
			GUI.skin = button_ok;
			// The button has an empty label, so the skin supplies its look. Its size is the active
			// background divided by 1.2.
			if (GUI.Button (new Rect (Utils.getX (310), Utils.getY (305), Utils.getX (button_ok.button.active.background.width)/1.2f, Utils.getY (button_ok.button.active.background.height)/1.2f), string.Empty)) {
				Hide ();
			}
		}
	}
}
