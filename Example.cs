using System;
using UnityEngine;

// Does the engine's part that a Unity scene would: makes the objects, runs one frame
// a line of input and prints what the player sees.
public static class Example {

	public static GameObject player, screen, wall;

	public static void Scene () {
		Engine.Reset();
		player = new GameObject("Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerMovement>();
		player.AddComponent<Camera>();
		player.AddComponent<MouseLook>();
		player.AddComponent<GUI_Menu>();
		player.AddComponent<CameraMovement>();
		player.AddComponent<NewBehaviourScript>();
		screen = new GameObject("Screen");
		screen.AddComponent<Renderer>();
		var set = screen.AddComponent<SetTexture>();
		set.not_available_texture = Blank("not available");
		set.texture_with_code = Blank("code");
		wall = new GameObject("Code wall");
		wall.AddComponent<Renderer>();
		wall.AddComponent<FlickeringTextyre>().code = new Texture[] { Blank("code 1"), Blank("code 2"), Blank("code 3") };
	}

	// Blank placeholder: a name, no art.
	static Texture Blank (string name) { return new Texture { name = name }; }

	// Words: Name=value sets an axis, click=x,y clicks at a GUI point, a KeyCode name presses it,
	// any other word holds that button.
	public static string Run (string line) {
		foreach (var word in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
			var pair = word.Split('=');
			KeyCode key;
			if (pair[0] == "click") {
				var xy = pair[1].Split(',');
				Input.click = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
			}
			else if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1]);
			else if (Enum.TryParse(word, out key)) Input.keys.Add(key);
			else Input.buttons.Add(word);
		}
		Engine.Frame();
		var wallMaterial = wall.GetComponent<Renderer>().material;
		return string.Format("frame {0} player {1} menu {2} cursor {3} mouselook {4} gui [{5}] screen {6} wall {7} {8}x{9}",
			Time.frameCount, player.transform.position,
			player.GetComponent<GUI_Menu>().showMenu ? "shown" : "hidden",
			Screen.showCursor ? "shown" : "hidden",
			player.GetComponent<MouseLook>().enabled ? "on" : "off",
			string.Join(", ", GUI.drawn), Texture(screen), Texture(wall),
			wallMaterial.mainTextureScale.x, wallMaterial.mainTextureScale.y);
	}

	public static string Texture (GameObject o) {
		var t = o.GetComponent<Renderer>().material.GetTexture("_MainTex");
		return t == null ? "none" : t.name;
	}

	static void Main () {
		Scene();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
		if (Application.quit) Console.WriteLine("the game quit");
	}
}
