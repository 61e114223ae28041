using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// A new game, as the example starts it.
	static void NewGame() {
		Program.Setup();
		Application.LoadLevel(0);
	}

	static TowerColour[] Towers() {
		return (TowerColour[]) Object.FindObjectsOfType(typeof(TowerColour));
	}

	[Fact]
	public void NewCityHasLiveTowersInsideTheBorderOnly() {
		NewGame();
		Assert.NotEmpty(Towers());
		foreach (TowerColour t in Towers()) {
			int i = (int) (t.transform.position.x / 2), j = (int) (t.transform.position.z / 2);
			Assert.Equal(i >= 20 && i <= 40 && j >= 20 && j <= 40, t.m_bAlive);
		}
	}
}
