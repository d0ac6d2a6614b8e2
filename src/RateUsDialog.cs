/*
 * Shows a modal rate-us prompt with Unity's immediate-mode GUI. Show and Hide flip isShown, and
 * OnGUI draws nothing on any pass until Show sets it. Each button click raises its event, but the
 * dialog does not hide itself, so a subscriber must call Hide.
 */
using UnityEngine;

public class RateUsDialog {
    private GUISkin button_sure;
    private GUISkin button_notNow;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown = false;

    private Rect rect;

    public delegate void OnClickEvent();
    public event OnClickEvent RateUs_Button_Sure_OnClick;
    public event OnClickEvent RateUs_Button_Later_OnClick;

    public RateUsDialog() {
        this.dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus", typeof(Texture2D));
        this.bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        this.button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure", typeof(GUISkin));
        this.button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow", typeof(GUISkin));
        // Centers the dialog on the screen size at construction time: with a 1280-wide screen and
        // a scaled width of 600, x is 640 - 300 = 340.
        this.rect = new Rect(Screen.width / 2 - Utils.getX(this.dialog.width) / 2f, Screen.height / 2 - Utils.getY(this.dialog.height) / 2f, Utils.getX(this.dialog.width), Utils.getY(this.dialog.height));
    }

    public void Show() {
        this.isShown = true;
    }

    public void Hide() {
        this.isShown = false;
    }

    public void OnGUI() {
        if (this.isShown) {
            // The full-screen transparent texture is drawn first, so the dialog and buttons are
            // layered above it.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.bg_transparent);
            GUI.DrawTexture(this.rect, this.dialog);

            GUI.skin = this.button_sure;
            // Each button is its skin's active background size, scaled and then divided by 1.2, so
            // a scaled width of 240 gives a button 200 wide.
            if(GUI.Button(new Rect(Utils.getX(205), Utils.getY(300), Utils.getX(this.button_sure.button.active.background.width) / 1.2f, Utils.getY(this.button_sure.button.active.background.height) / 1.2f), string.Empty)) {
                this.RateUs_Button_Sure_OnClick();
            }

            GUI.skin = this.button_notNow;
            if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(300), Utils.getX(this.button_notNow.button.active.background.width) / 1.2f, Utils.getY(this.button_notNow.button.active.background.height) / 1.2f), string.Empty)) {
                this.RateUs_Button_Later_OnClick();
            }
        }
    }
}
