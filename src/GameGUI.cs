/*
 * Draws the gameplay HUD with Unity's immediate-mode GUI: a pause button and a background field,
 * whose assets the constructor loads from Resources. OnGUI must run inside a Unity OnGUI callback,
 * and a pause click raises MainMenu_Button_Pause_OnClick.
 */
using UnityEngine;

public class GameGUI {
    public GUISkin skin_gameplay_button_pause;
    public Texture2D texture_gameplay_field_coin;
    public Texture2D texture_gameplay_field_cash;
    public int timer_offsetX;

    public delegate void OnClickEvent();
    public event OnClickEvent MainMenu_Button_Pause_OnClick;

    public GameGUI() {
        this.skin_gameplay_button_pause = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Pause", typeof(GUISkin));
        this.texture_gameplay_field_coin = (Texture2D)Resources.Load("GamePlay/field_coin", typeof(Texture2D));
        this.texture_gameplay_field_cash = (Texture2D)Resources.Load("GamePlay/field_score", typeof(Texture2D));
    }

    public void OnGUI() {
        // While the game is paused or over, the button is still drawn but cannot be clicked.
        if (GamePlayScript.isGamePaused || GamePlayScript.isGameOver)
            GUI.enabled = false;
        else
            GUI.enabled = true;

        // Pause Button
        if (DrawButton(Utils.getX(710f), Utils.getY(15f), this.skin_gameplay_button_pause, Utils.getX(10), Utils.getY(10)))
            this.MainMenu_Button_Pause_OnClick();
        DrawBackground(Utils.getX(0f), Utils.getY(15f), this.texture_gameplay_field_cash, -5f, -5f);
        
        // Re-enables GUI so that controls drawn later in the same pass are not left disabled.
        GUI.enabled = true;
    }

    private bool DrawButton(float x, float y, GUISkin skin_) {
        GUI.skin = skin_;
        return GUI.Button(new Rect(x, y, skin_.button.normal.background.width, skin_.button.normal.background.height), string.Empty);
    }

    private void DrawBackground(float x, float y, Texture2D texture_) {
        GUI.DrawTexture(new Rect(x, y, texture_.width, texture_.height), texture_);
    }

    private bool DrawButton(float x, float y, GUISkin skin_, float offsetX, float offsetY) {
        // Offsets are percentages of the unscaled size and are added after scaling: a 100-pixel
        // background with offset 10 adds 10 to Utils.getX(100).
        offsetX = skin_.button.normal.background.width * (offsetX / 100);
        offsetY = skin_.button.normal.background.height * (offsetY / 100);
        GUI.skin = skin_;
        return GUI.Button(new Rect(x, y, Utils.getX(skin_.button.normal.background.width) + offsetX, Utils.getY(skin_.button.normal.background.height) + offsetY), string.Empty);
    }

    private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY) {
        // Here the percentage is applied before scaling: a 200-pixel texture with offset -5 is
        // drawn Utils.getX(190) wide.
        offsetX = texture_.width * (offsetX / 100);
        offsetY = texture_.height * (offsetY / 100);
        GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_.width + offsetX), Utils.getY(texture_.height + offsetY)), texture_);
    }
}
