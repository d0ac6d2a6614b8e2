/*
 * Shows a centred restart-confirmation image with yes and no buttons, raising
 * Restart_Button_Yes_OnClick or Restart_Button_No_OnClick when one is pressed. isShown is set by
 * Show and cleared by Hide, and it decides whether OnGUI draws anything. OnGUI only acts when the
 * owning script calls it during its GUI pass.
 */
using UnityEngine;

public class ConfirmationRestartDialog {

    public delegate void OnClickEvent();
    public event OnClickEvent Restart_Button_Yes_OnClick;
    public event OnClickEvent Restart_Button_No_OnClick;
    
    private GUISkin button_yes, button_no;
    private Texture2D dialog;
    public bool isShown = false;
    private Rect rect;

    public ConfirmationRestartDialog()
    {
        dialog = Resources.Load("Dialogs/Dialog_Restart", typeof(Texture2D)) as Texture2D;

        button_yes = Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin)) as GUISkin;
        button_no = Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin)) as GUISkin;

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
            // GUI.skin is global, so it is reassigned before each button; after this call it stays
            // set to button_no, and later GUI code in the same pass inherits that skin.
            GUI.skin = button_yes;
            if(GUI.Button(new Rect(Utils.getX(200), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
                    Restart_Button_Yes_OnClick();
            GUI.skin = button_no;
            if(GUI.Button(new Rect(Utils.getX(400), Utils.getY(300), Utils.getX(button_yes.button.active.background.width) / 1.2f, Utils.getY(button_yes.button.active.background.height) / 1.2f), string.Empty))
                    Restart_Button_No_OnClick();
        }
    }
}
