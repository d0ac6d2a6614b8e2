/*
 * Shows an out-of-coins prompt over a full-screen transparent overlay with later and
 * get-more-coins buttons, raising NoCoins_Button_Later_OnClick or NoCoins_Button_Morecoins_OnClick
 * on a click. Show and Hide flip isShown, and OnGUI draws only while it is set. Clicks do not hide
 * the dialog themselves.
 */
using UnityEngine;

public class NoCoinsDialog {
    
    public delegate void OnClickEvent();
    public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
    public event OnClickEvent NoCoins_Button_Later_OnClick;
    
    private GUISkin button_morecoins, button_later;
    private Texture2D dialog, bg_transparent;
    public bool isShown = false;
    private Rect rect;

    public NoCoinsDialog()
    {
        dialog = Resources.Load("Dialogs/Dialog_NoCoins", typeof(Texture2D)) as Texture2D;
        bg_transparent = Resources.Load("bg_transparent", typeof(Texture2D)) as Texture2D;

		button_morecoins = Resources.Load("GUISkins/Selection Screens/Button_GetMoreCoins", typeof(GUISkin)) as GUISkin;
		button_later = Resources.Load("GUISkins/Selection Screens/Button_Later", typeof(GUISkin)) as GUISkin;
        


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
        if (isShown)
        {
            // GUI input is re-enabled first, so the buttons stay clickable even if the caller
            // disabled GUI before this call; the setting then remains on for later GUI code in the
            // same pass.
            GUI.enabled = true;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);
            
            // Although it is drawn first, the more-coins button sits on the right at x 440, while
            // the later button sits on the left at 210.
            GUI.skin = button_morecoins;
            if(GUI.Button(new Rect(Utils.getX(440), Utils.getY(305), Utils.getX(button_morecoins.button.active.background.width) / 1.2f, Utils.getY(button_morecoins.button.active.background.height) / 1.2f), string.Empty))
                    NoCoins_Button_Morecoins_OnClick();
            GUI.skin = button_later;
            if(GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(button_later.button.active.background.width) / 1.2f, Utils.getY(button_later.button.active.background.height) / 1.2f), string.Empty))
                    NoCoins_Button_Later_OnClick();
        }
    }
}
