using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// The index is the colour number that m_iColour, iColour and m_iExcluded hold; the names
	/// appear in the texture and material paths asserted below.
	/// </summary>
	static string[] colours = { "magenta", "yellow", "cyan", "red", "orange" };

	// A new game, as the example starts it.
	static void NewGame() {
		Program.Setup();
		Application.LoadLevel(0);
	}

	static void Click(string name) {
		// Find gives null for an unknown name, so a missing object fails the test with a
		// NullReferenceException.
		GameObject.Find(name).SendMessage("OnMouseDown");
	}

	static TowerColour[] Towers() {
		// The cast holds because FindObjectsOfType builds its array with the asked element type.
		return (TowerColour[]) Object.FindObjectsOfType(typeof(TowerColour));
	}

	static BarBehaviour Bar() {
		return (BarBehaviour) Object.FindObjectOfType(typeof(BarBehaviour));
	}

	static void ClearCity() {
		foreach (TowerColour t in Towers()) {
			// Destroy also takes out each tower's children, such as its cap.
			Object.Destroy(t.gameObject);
		}
	}

	static TowerColour Make(bool alive, int colour, float x, float z) {
		// The clone gets copied components whose started flag and repeating calls are reset, so
		// Init runs before the clone's Start in the next frame.
		GameObject go = (GameObject) Object.Instantiate(Resources.Load("Prefabs/Tower"), new Vector3(x, 0, z), Quaternion.identity);
		TowerColour t = (TowerColour) go.GetComponent(typeof(TowerColour));
		t.Init(alive, colour);
		return t;
	}

	[Fact]
	public void NewCityHasLiveTowersInsideTheBorderOnlyAndAFreeMargin() {
		NewGame();
		// Cell indices are positions halved and truncated, and n is the block width from the
		// scale; a 2x2 block at x = 41 gives i = 20, n = 2.
		var cells = Towers().Select(t => (i: (int) (t.transform.position.x / 2), j: (int) (t.transform.position.z / 2), n: (int) t.transform.localScale.x, t)).ToArray();
		Assert.NotEmpty(cells);
		foreach (var a in cells) {
			Assert.Equal(a.i >= 20 && a.i <= 40 && a.j >= 20 && a.j <= 40, a.t.m_bAlive);
			// A 2x2 block stands between its cells, on an odd x, and is scaled by two.
			Assert.Equal(a.t.transform.position.x % 2 + 1, a.n);
			foreach (var b in cells) {
				// The strict comparisons demand a free cell between any two towers: a at i = 20
				// with n = 1 allows b at i = 22 but not 21.
				Assert.True(a.t == b.t || b.i > a.i + a.n || a.i > b.i + b.n || b.j > a.j + a.n || a.j > b.j + b.n);
			}
		}
	}

	[Fact]
	public void BarOffersTheFourOtherColoursAndPortraitShowsThePlayers() {
		// New games until each colour has been the player's.
		for (int seen = 0; seen != 31; seen |= 1 << Bar().m_iExcluded) {
			NewGame();
			int player = Bar().m_iExcluded;
			int[] others = Enumerable.Range(0, 5).Where(c => c != player).ToArray();
			for (int n = 0; n < 4; n++) {
				GameObject button = GameObject.Find("bar" + (n + 1));
				// The buttons bar1 to bar4 hold the other colours in rising order.
				Assert.Equal(others[n], ((BarButton) button.GetComponent(typeof(BarButton))).iColour);
				Assert.Equal("Textures/rounds/round" + colours[others[n]], button.guiTexture.texture.name);
			}
			Assert.Equal("Textures/Spock/spock" + colours[player], GameObject.Find("spockyou").guiTexture.texture.name);
		}
	}

	[Fact]
	public void ClickSelectsAndClearsAColourOnceUnlocked() {
		NewGame();
		Click("bar2");
		Assert.Equal(-1, Bar().m_iSelected);
		Program.Wait(0.1f);
		Click("bar2");
		int colour = Bar().m_iSelected;
		// A selected button's texture inserts 1 before the colour name.
		Assert.Equal("Textures/rounds/round1" + colours[colour], GameObject.Find("bar2").guiTexture.texture.name);
		Click("bar2");
		Assert.Equal(-1, Bar().m_iSelected);
	}

	[Fact]
	public void PaintingALiveTowerUsesThePickedColourAndLocksItsButton() {
		NewGame();
		Program.Wait(0.1f);
		int colour = ((BarButton) GameObject.Find("bar1").GetComponent(typeof(BarButton))).iColour;
		TowerColour live = Towers().First(t => t.m_bAlive && t.m_iColour != colour), dead = Towers().First(t => !t.m_bAlive);
		live.gameObject.SendMessage("OnMouseDown");
		Click("bar1");
		dead.gameObject.SendMessage("OnMouseDown");
		// With the pointer at 299,90 the click leaves the tower's colour as it was, as the asserts
		// below check.
		Input.mousePosition = new Vector3(299, 90, 0);
		live.gameObject.SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(400, 300, 0);
		Assert.False(dead.m_bAlive);
		Assert.NotEqual(colour, live.m_iColour);

		live.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(colour, live.m_iColour);
		Assert.Equal("Materials/" + colours[colour] + "1", live.renderer.material.name);
		// Child 0 is the cap copied from the prefab.
		Assert.Equal("Materials/" + colours[colour] + "colour", live.transform.GetChild(0).renderer.material.name);
		Assert.Equal(-1, Bar().m_iSelected);
		Program.Wait(0.05f);
		float y = GameObject.Find("black").guiTexture.pixelInset.y;
		Program.Wait(4.8f);
		// The black overlay under bar1 moves down while the button stays locked.
		Assert.True(GameObject.Find("black").guiTexture.pixelInset.y < y);
		Click("bar1");
		Assert.Equal(-1, Bar().m_iSelected);
		Program.Wait(0.3f);
		Click("bar1");
		Assert.Equal(colour, Bar().m_iSelected);
	}

	[Fact]
	public void LiveTowersTakeNearLiveTowersOfTheNextTwoColours() {
		NewGame();
		ClearCity();
		Object.Destroy(GameObject.Find("city"));
		// Groups 20 apart: colour 0 at 7 from each of colours 1 to 4, at 8 from colour 1, and dead between 4 and 1.
		TowerColour[] pairs = Enumerable.Range(1, 4).SelectMany(c => new[] { Make(true, 0, 0, 20 * c), Make(true, c, 7, 20 * c) }).ToArray();
		TowerColour[] others = { Make(true, 0, 0, 0), Make(true, 1, 8, 0), Make(false, 0, 0, 100), Make(true, 4, -5, 100), Make(true, 1, 5, 100) };
		// 1000 seconds run 20000 frames.
		Program.Wait(1000);
		Assert.Equal(new[] { 0, 0, 0, 0, 3, 3, 4, 4 }, pairs.Select(t => t.m_iColour));
		Assert.Equal(new[] { 0, 1, 0, 4, 1 }, others.Select(t => t.m_iColour));
	}

	[Fact]
	public void NoLiveTowerOfThePlayersColourLosesAllOfItWinsAndAClickOnTheCityThenRestarts() {
		NewGame();
		ClearCity();
		int player = Bar().m_iExcluded;
		Make(true, (player + 1) % 5, 0, 0);
		Make(false, player, 0, 4);
		Make(false, (player + 1) % 5, 0, 8);
		// A click on the city during play changes no tower.
		Click("city");
		Assert.Equal(3, Towers().Length);
		Program.Wait(1.1f);
		Assert.NotNull(GameObject.Find("lose(Clone)"));
		// A click after the end restarts the game, so the towers are cleared again.
		Click("city");
		ClearCity();
		Make(true, Bar().m_iExcluded, 0, 0);
		Program.Wait(1.1f);
		Assert.NotNull(GameObject.Find("win(Clone)"));
		// The end shows one banner and stays.
		int shown = Object.FindObjectsOfType(typeof(GUITexture)).Length;
		Program.Wait(1);
		Assert.Equal(shown, Object.FindObjectsOfType(typeof(GUITexture)).Length);
		Click("city");
		Assert.Null(GameObject.Find("win(Clone)"));
		Assert.True(Towers().Length > 3);

		// A board with no live tower is lost.
		ClearCity();
		Program.Wait(1.1f);
		Assert.NotNull(GameObject.Find("lose(Clone)"));
		Assert.Null(GameObject.Find("win(Clone)"));
	}

	[Fact]
	public void HeldAxesPanTheCameraAlongDiagonalsWithinItsRange() {
		NewGame();
		Transform camera = GameObject.Find("camera").transform;
		Input.SetAxis("Vertical", 1);
		Program.Wait(0.5f);
		// Ten frames of Vertical move the camera from 60,80 by 0.5 per frame on x and -0.5 on z.
		Assert.Equal(new[] { 65f, 0, 75 }, new[] { camera.position.x, camera.position.y, camera.position.z });
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 1);
		Program.Wait(5);
		// Both axes stopped short of 50 units of travel, so x = 30 and z = 50 are range limits, as
		// are 90 and 110 below.
		Assert.Equal(new[] { 30f, 50 }, new[] { camera.position.x, camera.position.z });
		Input.SetAxis("Horizontal", -1);
		Program.Wait(10);
		Input.SetAxis("Horizontal", 0);
		Assert.Equal(new[] { 90f, 110 }, new[] { camera.position.x, camera.position.z });
	}

	[Fact]
	public void WheelZoomsTheLensAlongItsLineWithinItsRange() {
		NewGame();
		Transform lens = GameObject.Find("lens").transform;
		Input.SetAxis("Mouse ScrollWheel", 1);
		Program.Wait(0.05f);
		// The lens moves along y and -z together; 0 and 70 for y are its stops.
		Assert.Equal(new[] { 0f, 30, -30 }, new[] { lens.localPosition.x, lens.localPosition.y, lens.localPosition.z });
		Program.Wait(1);
		Assert.Equal(0, lens.localPosition.y);
		Input.SetAxis("Mouse ScrollWheel", -1);
		Program.Wait(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.Equal(new[] { 70f, -70 }, new[] { lens.localPosition.y, lens.localPosition.z });
	}

	[Fact]
	public void IntroCardLeavesOnItsFirstClick() {
		NewGame();
		Click("intro");
		// The card removes itself from the scene.
		Assert.Null(GameObject.Find("intro"));
	}
}
