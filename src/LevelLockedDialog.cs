/*
 * Shows a level-locked notice made of a full-screen transparent overlay, the centred dialog image
 * and a single OK button that hides the dialog itself. Unlike the other dialogs it exposes no
 * events, so callers only need Show and OnGUI.
 */
using UnityEngine;

public class LevelLockedDialog {
    
    
    private GUISkin button_sure;
    private Texture2D dialog, bg_transparent;
    public bool isShown = false;
    private Rect rect;

    public LevelLockedDialog()
    {
       dialog = Resources.Load("Dialogs/Dialog_Level_Locked", typeof(Texture2D)) as Texture2D;
        bg_transparent = Resources.Load("bg_transparent", typeof(Texture2D)) as Texture2D;



       
			button_sure = Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin)) as GUISkin;
       
        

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
            
            // The overlay is drawn first so it sits behind the dialog and tints everything the
            // caller drew earlier in the pass.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);

            
			GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;
            if(GUI.Button(new Rect(Utils.getX(310), Utils.getY(305), Utils.getX(button_sure.button.active.background.width) / 1.2f, Utils.getY(button_sure.button.active.background.height) / 1.2f), string.Empty))
            {
                Hide();
                Debug.Log("HIDE");
            }
        }
    }
}
