/*
 * Shows a "not enough cash" notice through Unity's immediate-mode GUI. Show and Hide only flip
 * isShown. The class is not a MonoBehaviour, so its owner must call OnGUI on every GUI pass. An OK
 * click hides the dialog and then raises NoCash_Button_Ok_OnClick.
 */
using UnityEngine;

public class NotEnoughCashDialog {

	public delegate void OnClickEvent();
	private GUISkin button_sure;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	public bool isShown;
	private Rect rect;
	public event OnClickEvent NoCash_Button_Ok_OnClick;
	
	public NotEnoughCashDialog () {
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Not_Enough_Cash", typeof(Texture2D));
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
		button_sure = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin));
		// The dialog is centred using the screen size at construction time, and the rect is not
		// recomputed afterwards.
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
			GUI.skin = button_sure;
			if (GUI.Button (new Rect (Utils.getX (310), Utils.getY (305), Utils.getX (button_sure.button.active.background.width)/1.2f, Utils.getY (button_sure.button.active.background.height)/1.2f), string.Empty)) {
				Hide ();
				// The dialog is already hidden here, so a handler can call Show to reopen it.
				if (NoCash_Button_Ok_OnClick != null) {
					NoCash_Button_Ok_OnClick();
				}
			}
		}
	}
}
