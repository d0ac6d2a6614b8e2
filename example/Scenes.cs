// The build list, and each scene's objects as the scene files would hold them: the scripts of src/
// with their inspector fields filled by blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Indices 0 to 3 are the menus, 4 to 17 the fourteen levels and 18 the exit scene.
	/// GamePlayScript takes loadedLevel - 4 as the level index, so Level 1 is index 0.
	/// </summary>
	public static readonly string[] names = {
		"Main Menu", "Level Selection", "Car Selection", "Store",
		"Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6", "Level 7",
		"Level 8", "Level 9", "Level 10", "Level 11", "Level 12", "Level 13", "Level 14", "exit" };

	/// <summary>
	/// A clean engine that plays this build list from scene 0.
	/// </summary>
	public static void Start()
	{
		// Reset comes first because it unloads whatever a previous run left. Load(0) then builds
		// the menu at once, and its scripts' Start runs in the first Frame.
		Engine.Reset();
		Engine.scenes = names;
		Engine.build = Build;
		Engine.Load(0);
	}

	static void Build(int index)
	{
		// Every index from 4 up to the one before the last gets the same level layout.
		if (index == 0)
			Script<MainMenuSceneScript>("MainMenu");
		else if (index == 1)
			Script<LevelSelectionSceneScript>("LevelSelection");
		else if (index == 2)
			CarSelection();
		else if (index == 3)
			Script<StoreScript>("Store");
		else if (index == names.Length - 1)
			Exit();
		else
			Level();
	}

	// An object with the scene's script and the AudioSource that its sounds play through.
	static T Script<T>(string name) where T : MonoBehaviour
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<AudioSource>();
		// The AudioSource is added first, so it exists when the script's OnEnable runs inside
		// AddComponent. Fill runs afterwards, so asset fields are still empty during OnEnable but
		// are set before Start.
		return Fill(obj.AddComponent<T>());
	}

	// Fills each empty texture, skin, sound and shader field with a placeholder named after it.
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		// GetFields lists public fields only, inherited ones included, and the match is on the
		// exact declared type. Resources caches each path, so a field gets the same placeholder on
		// every load.
		Type[] assets = { typeof(Texture2D), typeof(GUISkin), typeof(AudioClip), typeof(Shader) };
		foreach (FieldInfo field in typeof(T).GetFields())
			if (Array.IndexOf(assets, field.FieldType) >= 0 && field.GetValue(script) == null)
				field.SetValue(script, Resources.Load(typeof(T).Name + "/" + field.Name, field.FieldType));
		return script;
	}

	static void CarSelection()
	{
		CarSelectionSceneScript garage = Script<CarSelectionSceneScript>("CarSelection");
		garage.cars = new GameObject[4];
		for (int i = 0; i < garage.cars.Length; i++) {
			garage.cars[i] = new GameObject("Car" + (i + 1));
			garage.cars[i].AddComponent<CarRotationScript>();
		}
		new GameObject("Timer").AddComponent<Timer>();
		garage.texture_loading = new GameObject("Loading");
		garage.texture_loading.SetActive(false);
		GameObject background = new GameObject("Background");
		background.tag = "bg1";
		background.AddComponent<GUITexture>();
		background.AddComponent<CarSelectionSceneMultiresolution>();
	}

	static void Level()
	{
		GameObject gamePlay = new GameObject("GamePlay");
		gamePlay.tag = "GamePlay";
		gamePlay.AddComponent<Timer>();
		gamePlay.AddComponent<AudioSource>();
		// Timer sits on this object because GamePlayScript.Start fetches it with GetComponent.
		// With 60 seconds, a parked car earns 3 stars at 20 seconds or less and 2 stars at 40 or
		// less.
		gamePlay.AddComponent<GamePlayScript>().levelTime = 60;

		GameObject car = Box("Car", null, new Vector3(0, 1, 0), new Vector3(2, 1, 4));
		car.AddComponent<Detection>();
		car.AddComponent<CollisionDetection>();
		// The bumper is the car's child, so Collide never pairs it with the car. In world space
		// the car spans z -2 to 2, the bumper z 2 to 3, the parking z 7 to 13 and the wall x 9.5
		// to 10.5.
		Box("Bumper", car, new Vector3(0, 0, 2.5f), new Vector3(2, 1, 1)).tag = "Collider";
		for (int i = 0; i < 4; i++) {
			GameObject wheel = new GameObject("Wheel" + (i + 1));
			wheel.transform.parent = car.transform;
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
			wheel.AddComponent<WheelCollider>();
			wheel.AddComponent<WheelsRpm>();
		}
		Box("Parking", null, new Vector3(0, 0, 10), new Vector3(4, 0.2f, 6));
		Box("Wall", null, new Vector3(10, 1, 0), new Vector3(1, 3, 10));

		GameObject coin = new GameObject("Coin");
		coin.transform.position = new Vector3(-6, 1, 0);
		coin.AddComponent<Animation>();
		GameObject coinMesh = Box("CoinMesh", coin, Vector3.zero, new Vector3(1, 1, 1));
		coinMesh.GetComponent<Collider>().isTrigger = true;
		// The trigger box is the coin's child, so OnTriggerEnter from the car also reaches Coin,
		// which holds the Animation.
		coinMesh.AddComponent<CoinScript>().IsRotate = true;

		new GameObject("LifeBox").AddComponent<SpritesheetAnimation>();
		GameObject sprite = new GameObject("Sprite");
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<MultiresolutionObject>();

		GameObject cam = Camera(new Vector3(0, 10, -10));
		cam.AddComponent<ViewDrag>();
		Fill(cam.AddComponent<SepiaToneEffect>());
		Fill(cam.AddComponent<TwirlEffect>());
		Fill(cam.AddComponent<VortexEffect>());
	}

	// Two boxes in the camera's sight: check 0 goes back to the menu, check 1 quits.
	static void Exit()
	{
		Camera(new Vector3(0, 0, -10));
		// With the camera at z -10, x -5 maps to screen x 200 and x 5 to 600. A click at 200 240
		// casts a ray along z that enters Back at distance 9.5.
		Box("Back", null, new Vector3(-5, 0, 0), new Vector3(4, 2, 1)).AddComponent<exitd>().check = 0;
		Box("Quit", null, new Vector3(5, 0, 0), new Vector3(4, 2, 1)).AddComponent<exitd>().check = 1;
	}

	static GameObject Camera(Vector3 at)
	{
		GameObject cam = new GameObject("MainCamera");
		cam.tag = "MainCamera";
		cam.transform.position = at;
		cam.AddComponent<Camera>();
		return cam;
	}

	static GameObject Box(string name, GameObject parent, Vector3 at, Vector3 size)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.parent = parent.transform;
		obj.transform.localPosition = at;
		obj.AddComponent<Collider>().size = size;
		return obj;
	}
}
