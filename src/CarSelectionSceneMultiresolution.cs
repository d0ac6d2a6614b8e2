using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour {

	GUITexture texture1;
	GUITexture texture2;


	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		// Compared with a centred inset of -height/2, this raises the image by Utils.getY(73f)
		// pixels.
		Rect rect = new Rect(-Screen.width / 2,-(Screen.height / 2 - Utils.getY(73f)),Screen.width,Screen.height);
		texture1.pixelInset = rect;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
