// The host's part, which Unity and its scene would do: it makes the prefabs and level 0, runs
// frames, passes typed clicks and keys to the scripts and prints what is on screen.
using System.Globalization;
using UnityEngine;

public static class Program {

	// Registers the prefabs and level 0's loader.
	public static void Setup() {
		GameObject tower = Make("Tower", null, typeof(Renderer), typeof(Collider), typeof(TowerColour));
		Make("cap", tower, typeof(Renderer));
		Resources.Register("Prefabs/Tower", tower);
		Resources.Register("Prefabs/win", Make("win", null, typeof(GUITexture)));
		Resources.Register("Prefabs/lose", Make("lose", null, typeof(GUITexture)));
		Application.AddLevel(0, Level0);
		Input.mousePosition = new Vector3(400, 300, 0);
	}

	static void Level0() {
		GameObject camera = Make("camera", null, typeof(CameraPan));
		camera.transform.position = new Vector3(60, 0, 80);
		Make("lens", camera, typeof(CameraZoom));
		Make("spockyou", null, typeof(GUITexture));
		GameObject bar = Make("bar", null, typeof(BarBehaviour));
		for (int i = 1; i <= 4; i++) {
			Make("black", Make("bar" + i, bar, typeof(GUITexture), typeof(BarButton)), typeof(GUITexture));
		}
		// The scene sets the city's size: 60 cells of 2 units lie under the camera's range.
		GameObject city = Make("city", null, typeof(WorldGen), typeof(WinChecker));
		((WorldGen) city.GetComponent(typeof(WorldGen))).m_size = 60;
		Make("intro", null, typeof(GUITexture), typeof(VanishOnClick));
		Application.Frame(0);
	}

	static GameObject Make(string name, GameObject parent, params System.Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.parent = null == parent ? null : parent.transform;
		foreach (System.Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	// Runs frames of 0.05 s for this many seconds.
	public static void Wait(float seconds) {
		for (int i = (int) System.Math.Round(seconds / 0.05f); i > 0; i--) {
			Application.Frame(0.05f);
		}
	}

	// The tower whose anchor cell is i,j, or null.
	static GameObject Tower(int i, int j) {
		foreach (TowerColour t in Object.FindObjectsOfType(typeof(TowerColour))) {
			if (Cell(t.transform.position.x) == i && Cell(t.transform.position.z) == j) {
				return t.gameObject;
			}
		}
		return null;
	}

	static int Cell(float position) {
		return (int) (position / 2);
	}

	static void Show() {
		Transform camera = GameObject.Find("camera").transform;
		Vector3 c = camera.position, l = camera.FindChild("lens").localPosition;
		System.Console.WriteLine("camera " + c.x + " " + c.y + " " + c.z);
		System.Console.WriteLine("lens " + l.x + " " + l.y + " " + l.z);
		foreach (GUITexture g in Object.FindObjectsOfType(typeof(GUITexture))) {
			System.Console.WriteLine(g.gameObject.name + " " + (null == g.texture ? "-" : g.texture.name) + " " + g.pixelInset.y);
		}

		int size = ((WorldGen) Object.FindObjectOfType(typeof(WorldGen))).m_size;
		char[,] map = new char[size, size];
		foreach (TowerColour t in Object.FindObjectsOfType(typeof(TowerColour))) {
			// A 2x2 block is scaled by two and covers the three cells after its anchor too.
			int cells = (int) t.transform.localScale.x;
			for (int i = 0; i < cells; i++) {
				for (int j = 0; j < cells; j++) {
					map[Cell(t.transform.position.x) + i, Cell(t.transform.position.z) + j] = t.renderer.material.name["Materials/".Length];
				}
			}
		}
		for (int j = size - 1; j >= 0; j--) {
			string row = "";
			for (int i = 0; i < size; i++) {
				row += map[i, j] == 0 ? '.' : map[i, j];
			}
			System.Console.WriteLine(row);
		}
	}

	static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Setup();
		Application.LoadLevel(0);
		string line;
		while (null != (line = System.Console.ReadLine())) {
			string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			try {
				GameObject clicked;
				switch (w[0]) {
				case "wait":
					Wait(float.Parse(w[1]));
					continue;
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
					continue;
				case "axis":
					// An axis name may hold a space, as "Mouse ScrollWheel" does.
					float value = float.Parse(w[w.Length - 1]);
					Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), value);
					continue;
				case "show":
					Show();
					continue;
				case "click":
					clicked = GameObject.Find(w[1]);
					break;
				case "tower":
					clicked = Tower(int.Parse(w[1]), int.Parse(w[2]));
					break;
				default:
					System.Console.WriteLine("unknown command: " + line);
					continue;
				}
				if (null == clicked) {
					System.Console.WriteLine("no such object: " + line);
				} else {
					clicked.SendMessage("OnMouseDown");
				}
			} catch (System.SystemException) {
				System.Console.WriteLine("cannot read: " + line);
			}
		}
	}
}
