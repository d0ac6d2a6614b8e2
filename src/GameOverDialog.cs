/*
 * Shows the end-of-level dialog: a game-over, level-complete or time-up image chosen by Show, with
 * stars, level number, cash and time labels, and home, restart and next buttons raised as events.
 * Show picks the mode, may start ads, records unlocks and prepares star textures. Update then
 * reveals stars every half second and raises Audio_Star for earned ones, while OnGUI draws what is
 * revealed. The owner must call both after Show.
 */
using UnityEngine;

public class GameOverDialog
{

    public delegate void OnClickEvent();
    public event OnClickEvent Button_Restart_OnClick;
    public event OnClickEvent Button_MainMenu_OnClick;
    public event OnClickEvent Button_Next_OnClick;
    public event OnClickEvent Audio_Star;


    private GUISkin button_restart, button_mainmenu, button_next;
    private Texture2D dialog, caption;
    private Texture2D[] stars;
    private Texture2D star;
    public bool isShown = false;
    private float dialogueButtonX = Utils.getX(33);
    private float dialogueButtonY = Utils.getY(20);
    private bool isGameOverWithCrash = false;
    private Rect rect;
    private Texture2D animation;
    /// <summary>
    /// starTimer holds the time of the last reveal step; starsCounter is the highest star slot
    /// revealed, with -1 meaning none; starGained is the number earned, and starGainedCounter
    /// counts the reveal steps so far.
    /// </summary>
    private float starTimer;
    private float starsCounter;
    private float starGained;
    private float starGainedCounter;
    
    public GameOverDialog()
    {


        dialog = Resources.Load("Game Over/gameover dialog", typeof(Texture2D)) as Texture2D;
        star = Resources.Load("Game Over/texture_star2", typeof(Texture2D)) as Texture2D;
        button_restart = Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin)) as GUISkin;
        button_mainmenu = Resources.Load("GUISkins/Game Play/Button_Home", typeof(GUISkin)) as GUISkin;
        button_next = Resources.Load("GUISkins/Game Play/Button_Next", typeof(GUISkin)) as GUISkin;
        // The dialog rect is centred but raised 20 pixels and made 50 pixels taller than the
        // converted texture height.
        rect = new Rect(Screen.width / 2 - (Utils.getX(dialog.width) / 2), Screen.height / 2 - (Utils.getY(dialog.height) / 2) - 20, Utils.getX(dialog.width), Utils.getY(dialog.height) + 50);
        // The next-button skin also styles the level-number label in OnGUI, which is why its font
        // is set large.
        button_next.label.fontSize = (int)Utils.getX(48);
        button_restart.label.fontSize = (int)Utils.getX(22);
        stars = new Texture2D[3];
    }

    public void Show(int crash, int stars)
    {
        // Ads start on every Show unless the stored remove-ads preference is exactly 1.
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
        {
            AdMob.StartAdMob();
            HZInterstitialAd.show(string.Empty);

        }
        isShown = true;

        // Modes 0 and 2 both count as crash mode, which hides the stars, the level label and the
        // next button; only mode 1 shows them.
        if (crash == 0 || crash == 2)
        {

            isGameOverWithCrash = true;
        }
        else
        {
            isGameOverWithCrash = false;
        }
        starGained = stars;
        starGainedCounter = 0;
        if (crash == 0)
        {
            dialog = Resources.Load("Game Over/gameover dialog", typeof(Texture2D)) as Texture2D;
        }
        else if (crash == 1)
        {

            dialog = Resources.Load("Game Over/gamecomplete dialog", typeof(Texture2D)) as Texture2D;
            int tempUnlocks = PlayerPrefs.GetInt("UnlockedLevel");

            // The loaded scene index minus 3 is treated as the level number. The next level
            // unlocks only when this is the highest unlocked level and below 10: level 4 with
            // UnlockedLevel 4 stores 5, while replaying level 2 changes nothing.
            int current_Level=Application.loadedLevel-3;
			Debug.Log("Current Level "+current_Level);
			if(current_Level<10 && current_Level==tempUnlocks){
				PlayerPrefs.SetInt("UnlockedLevel", tempUnlocks+1);
            }
        }
        else if (crash == 2)
        {
            dialog = Resources.Load("Game Over/timeup dialog", typeof(Texture2D)) as Texture2D;
        }
        starTimer = Time.time;
        starsCounter = -1;
        ShowStars(stars);
    }

    public void Hide()
    {
        isShown = false;
    }
    /// <summary>
    /// Puts texture_star1 in the first st slots and texture_star2 in the rest, so st of 2 gives
    /// star1, star1, star2; st is expected to be between 0 and 3.
    /// </summary>
    private void ShowStars(int st)
    {
        int i = 0;
        for (i = 0; i < st; i++)
        {
            stars[i] = Resources.Load("Game Over/texture_star1", typeof(Texture2D)) as Texture2D;
        }
        for (; i < 3; i++)
        {
            stars[i] = Resources.Load("Game Over/texture_star2", typeof(Texture2D)) as Texture2D;
        }
    }
    public void Update()
    {
        // The reveal only runs outside crash mode and advances at most three times, taking
        // starsCounter from -1 to 2. With starGained 2, steps one and two raise Audio_Star and the
        // third step is silent.
        if (!isGameOverWithCrash)
            if (Time.time - starTimer >= 0.5)
            {
                if (starsCounter < 2)
                {
                    starTimer = Time.time;
                    starsCounter++;

                    if (starGainedCounter < starGained)
                    {
                        Audio_Star();
                    }
                    starGainedCounter++;
                }
            }
    }

    public void OnGUI()
    {
        if (isShown)
        {
            GUI.DrawTexture(rect, dialog);
            float starX = Utils.getX(250);
            if (!isGameOverWithCrash)
            {

                // The first pass draws the empty-star texture in every slot, sized from stars[i];
                // the second pass overlays the revealed slots 0 to starsCounter, placed 100
                // converted units apart starting at x 250.
                for (int i = 0; i < 3; i++)
                {
                    GUI.DrawTexture(new Rect(starX, Utils.getY(240), Utils.getX(stars[i].width), Utils.getY(stars[i].height)), star);
                    starX = starX + Utils.getX(100);

                }
                starX = Utils.getX(250);
                for (int i = 0; i < 3; i++)
                {
                    if (i <= starsCounter)
                    {
                        GUI.DrawTexture(new Rect(starX, Utils.getY(240), Utils.getX(stars[i].width), Utils.getY(stars[i].height)), stars[i]);
                    }

                    starX = starX + Utils.getX(100);

                }
                GUI.skin = button_next;


                // Two-digit level numbers get slightly different x and y offsets from single-digit
                // ones.
                if (Application.loadedLevel - 3 < 10)
                {

                    GUI.Label(new Rect(Utils.getX(310),(rect.y + Utils.getY(11)), Utils.getX(166), Utils.getY(105)), (Application.loadedLevel - 3).ToString());

                }
                else if (Application.loadedLevel - 3 >= 10)
                {
                    GUI.Label(new Rect(Utils.getX(300), (rect.y + Utils.getY(6)), Utils.getX(166), Utils.getY(105)), (Application.loadedLevel - 3).ToString());
                }
            }
            float buttonStartX = 0;
            if (isGameOverWithCrash)
            {
                buttonStartX = 30;
            }
            GUI.skin = button_mainmenu;
            if (GUI.Button(new Rect((Utils.getX(buttonStartX + 180) - dialogueButtonX), Utils.getY(320) + dialogueButtonY, Utils.getX(button_mainmenu.button.active.background.width / 1.1f), Utils.getY(button_mainmenu.button.active.background.height / 1.1f)), string.Empty))
                Button_MainMenu_OnClick();
            // Restart sits at 490 in crash mode, or when no next level exists, and otherwise at
            // 350 to make room for Next at 520; this initial unconverted 490 is replaced on every
            // path.
            float buttonrestartX = 490;
            if (isGameOverWithCrash)
            {
                buttonrestartX = Utils.getX(490);
                buttonStartX = 30;
            }
            else
            {
                buttonrestartX = Utils.getX(350);

                // Next is offered only while the loaded scene index is below 17.
                if (Application.loadedLevel < 17)
                {
                    GUI.skin = button_next;
                    if (GUI.Button(new Rect((Utils.getX(520) - dialogueButtonX), Utils.getY(320) + dialogueButtonY, Utils.getX(button_mainmenu.button.active.background.width / 1.1f), Utils.getY(button_mainmenu.button.active.background.height / 1.1f)), string.Empty))
                        Button_Next_OnClick();
                }
                else
                {
                    buttonrestartX = Utils.getX(490);
                }
            }
            GUI.skin = button_restart;
            if (GUI.Button(new Rect((buttonrestartX - dialogueButtonX), Utils.getY(320) + dialogueButtonY, Utils.getX(button_restart.button.active.background.width / 1.1f), Utils.getY(button_restart.button.active.background.height / 1.1f)), string.Empty))
                Button_Restart_OnClick();

			// Cash is read from the key cash_level followed by the scene index minus 4, and the
			// time text from the time key; both are drawn in every mode.
			GUI.Label(new Rect(Utils.getX(270),Utils.getY(180),200,100),PlayerPrefs.GetInt("cash_level"+(Application.loadedLevel-4)).ToString());
			GUI.Label(new Rect(Utils.getX(480),Utils.getY(180) ,200,100),PlayerPrefs.GetString("time"));    
        }

    }
}
