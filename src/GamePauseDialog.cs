/*
 * Draws a centred pause image with home, restart and resume buttons, raising
 * Button_MainMenu_OnClick, Button_Restart_OnClick or Button_Resume_OnClick on a click. Show and
 * Hide only flip isShown, and the owner must call OnGUI during each GUI pass. A click leaves
 * visibility unchanged unless a handler calls Hide.
 */
using UnityEngine;

public class GamePauseDialog {

    
    public delegate void OnClickEvent();
    public event OnClickEvent Button_Restart_OnClick;
    public event OnClickEvent Button_MainMenu_OnClick;
    public event OnClickEvent Button_Resume_OnClick;
    
    private GUISkin button_restart, button_mainmenu, button_resume;
    private Texture2D dialog;
    public bool isShown = false;
    private Rect rect;

    public GamePauseDialog()
    {
        dialog = Resources.Load("Dialogs/Dialog_Pause", typeof(Texture2D)) as Texture2D;

        button_restart = Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin)) as GUISkin;
        button_mainmenu = Resources.Load("GUISkins/Game Play/Button_Home", typeof(GUISkin)) as GUISkin;
        button_resume = Resources.Load("GUISkins/Game Play/Button_Resume", typeof(GUISkin)) as GUISkin;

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
        
        if(isShown)
        {
            // The buttons sit in one row at converted x 170, 330 and 490. Each is sized to its
            // skin's active-state background after conversion, divided by 1.2. GUI.skin is swapped
            // before every button and stays on button_resume afterwards.
            GUI.DrawTexture(rect, dialog);
            GUI.skin = button_mainmenu;
            if(GUI.Button(new Rect(Utils.getX(170), Utils.getY(335), Utils.getX(button_mainmenu.button.active.background.width) / 1.2f, Utils.getY(button_mainmenu.button.active.background.height) / 1.2f), string.Empty))
                    Button_MainMenu_OnClick();
            GUI.skin = button_restart;
            if(GUI.Button(new Rect(Utils.getX(330), Utils.getY(335), Utils.getX(button_restart.button.active.background.width) / 1.2f, Utils.getY(button_restart.button.active.background.height) / 1.2f), string.Empty))
                    Button_Restart_OnClick();
            GUI.skin = button_resume;
            if(GUI.Button(new Rect(Utils.getX(490), Utils.getY(335), Utils.getX(button_resume.button.active.background.width) / 1.2f, Utils.getY(button_resume.button.active.background.height) / 1.2f), string.Empty))
                    Button_Resume_OnClick();
        }
    }
}
