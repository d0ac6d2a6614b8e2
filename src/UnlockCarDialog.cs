/*
 * Shows a modal unlock-car prompt in Unity's immediate-mode GUI, using the same Show, Hide and
 * OnGUI pattern, so nothing is drawn until Show sets isShown. Yes and No clicks raise
 * UnlockCar_Yes_OnClick and UnlockCar_No_OnClick. Neither click hides the dialog, so a subscriber
 * must call Hide.
 */
using UnityEngine;

public class UnlockCarDialog {
    private GUISkin button_yes;
    private GUISkin button_no;
    private Texture2D dialog;
    private Texture2D bg_transparent;
    public bool isShown = false;

    private Rect rect;

    public delegate void OnClickEvent();
    public event OnClickEvent UnlockCar_Yes_OnClick;
    public event OnClickEvent UnlockCar_No_OnClick;

    public UnlockCarDialog() {
        this.dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Unlock", typeof(Texture2D));
        this.bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        this.button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
        this.button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
        // The rectangle is fixed here, so a later change in screen size does not re-center the
        // dialog; Screen.width / 2 uses integer division.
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
            // Draw order sets the stacking: the backdrop first, then the dialog, then the buttons.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.bg_transparent);
            GUI.DrawTexture(this.rect, this.dialog);

            GUI.skin = this.button_yes;
            // Before scaling, Yes sits at x 210 and No at x 440, both on row 305. Each button is
            // its active background size divided by 1.2.
            if(GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(this.button_yes.button.active.background.width) / 1.2f, Utils.getY(this.button_yes.button.active.background.height) / 1.2f), string.Empty)) {
                this.UnlockCar_Yes_OnClick();
            }

            GUI.skin = this.button_no;
            if(GUI.Button(new Rect(Utils.getX(440), Utils.getY(305), Utils.getX(this.button_no.button.active.background.width) / 1.2f, Utils.getY(this.button_no.button.active.background.height) / 1.2f), string.Empty)) {
                this.UnlockCar_No_OnClick();
            }
        }
    }
}
