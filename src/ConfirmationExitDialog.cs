/*
 * Draws a centred exit-confirmation image with two image-only buttons and reports clicks through
 * the Exit_Button_Yes_OnClick and Exit_Button_No_OnClick events. Show and Hide only flip isShown.
 * This plain class gets no Unity callbacks of its own, so the owner must call OnGUI from its own
 * GUI pass for anything to appear.
 */
using UnityEngine;

public class ConfirmationExitDialog {

    public delegate void OnClickEvent();
    public event OnClickEvent Exit_Button_Yes_OnClick;
    public event OnClickEvent Exit_Button_No_OnClick;
    
    private GUISkin button_yes, button_no;
    private Texture2D dialog;
    public bool isShown = false;
    private Rect rect;

    public ConfirmationExitDialog()
    {
        dialog = Resources.Load("Dialogs/Dialog_Exit", typeof(Texture2D)) as Texture2D;

        button_yes = Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin)) as GUISkin;
        button_no = Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin)) as GUISkin;

        // Centres the dialog by taking half the screen width minus half the converted texture
        // width; on a 1280-wide screen with a converted width of 600, the left edge lands at 340.
        rect = new Rect(Screen.width / 2 - (Utils.getX(dialog.width) / 2), Screen.height / 2 - (Utils.getY(dialog.height) / 2), Utils.getX(dialog.width), Utils.getY(dialog.height));
    }

    public void Show()
    {
        isShown = true;
    }

    public void Hide()
    {
        isShown = false;
    }

    public void OnGUI()
    {
        GUI.depth = 1;
        if(isShown)
        {
            GUI.DrawTexture(rect, dialog);
            GUI.skin = button_yes;
            if(GUI.Button(new Rect(Utils.getX(200), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
                    Exit_Button_Yes_OnClick();
            GUI.skin = button_no;
            if(GUI.Button(new Rect(Utils.getX(450), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
                    Exit_Button_No_OnClick();
        }
    }
}
