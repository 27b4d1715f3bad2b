/*
 * Plays the game end to end through the host and the engine. Before each test the constructor
 * clears the prefs, resets quit, fixes the random seed and loads the menu. Each test then drives
 * input with Host.Run or Engine calls and steps frames with Frames. It reads the results back
 * through finds by name and tag, PlayerPrefs, the loaded level and Engine.drawn.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Each test starts the host at the menu and plays frames through the scripts.</summary>
public class GameTests {
	public GameTests() {
		PlayerPrefs.DeleteAll();
		Engine.quit = false;
		// Seed 7 makes every run draw the same numbers from Random.Range.
		Random.seed = 7;
		Host.Start();
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>Picks colour in the menu, clicks play and runs the game's first frame.</summary>
	static void StartGame(string colour) {
		PlayerPrefs.SetString("Player", colour);
		Host.Run("click play");
		// Host.Run's frame already ends on the game scene with only Awake run, and this frame
		// gives it Start, Update and the rest.
		Frames(1);
	}

	static Transform Tagged(string tag) { return GameObject.FindWithTag(tag).transform; }

	static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }

	/// <summary>
	/// A cell is a multiple of 10 from 0 to 90 on both axes, ten cells a side; % on floats is exact
	/// for these whole values.
	/// </summary>
	static bool OnGrid(Vector3 p) { return p.x >= 0 && p.x <= 90 && p.y >= 0 && p.y <= 90 && p.x % 10 == 0 && p.y % 10 == 0; }

	// Menu

	[Fact]
	public void ClickingABacteriumLightsItsLightAndStoresTheColour() {
		Host.Run("click pink_bakteria");
		Assert.NotNull(GameObject.Find("pink"));
		Assert.Null(GameObject.Find("yellow"));
		Assert.Null(GameObject.Find("blue"));
		Assert.Equal("pink", PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void AClickOnEmptySpaceDoesNothing() {
		Engine.Click(new Vector3(50, 50, 0));
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("yellow"));
		Assert.Equal("", PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void MenuButtonsPlayTutorialAndExit() {
		PlayerPrefs.SetInt("Player2Score", 2);
		Host.Run("click play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Player2Score"));
		Host.Start();
		Host.Run("click tutorial");
		Assert.Equal(3, Application.loadedLevel);
		Host.Start();
		Host.Run("click exit");
		Assert.True(Engine.quit);
	}

	// Game

	[Theory]
	[InlineData("pink", "Pink", "pink_bacteria(Clone)")]
	[InlineData("violet", "Green", "green_bakteria(Clone)")]
	public void GameStartsWithBothPlayersOfTheColourAndTenEnemiesOnDistinctGridCells(string colour, string skin, string enemy) {
		StartGame(colour);
		Assert.Equal(skin + "_Player1(Clone)", Tagged("Player1").name);
		Assert.Equal(skin + "_Player2(Clone)", Tagged("Player2").name);
		Assert.Equal(10, Enemies().Count(e => e.name == enemy));
		Vector3[] cells = Enemies().Select(e => e.transform.position).ToArray();
		// Distinct goes by Vector3.Equals, which compares exactly, so ten values mean ten
		// different cells.
		Assert.Equal(10, cells.Distinct().Count());
		Assert.All(cells.Append(Tagged("Player1").position).Append(Tagged("Player2").position), p => Assert.True(OnGrid(p)));
	}

	[Fact]
	public void EachTickEveryEnemyStepsOneCellOnTheGridAndOffThePlayers() {
		StartGame("pink");
		Frames(32);
		// Comparing by index holds because Enemies keeps scene order while no enemy is added or
		// removed. Each enemy must move exactly one cell of 10 in the 16 frames, half a second.
		Vector3[] before = Enemies().Select(e => e.transform.position).ToArray();
		Frames(16);
		Vector3[] after = Enemies().Select(e => e.transform.position).ToArray();
		for (int i = 0; i < after.Length; i++) {
			Assert.Equal(10f, Vector3.Distance(before[i], after[i]));
			Assert.True(OnGrid(after[i]));
			Assert.NotEqual(Tagged("Player1").position, after[i]);
			Assert.NotEqual(Tagged("Player2").position, after[i]);
		}
	}

	[Fact]
	public void AnEnemyWithNoFreeNeighbourStaysOnItsCell() {
		StartGame("pink");
		GameObject[] enemies = Enemies();
		foreach (GameObject e in enemies.Skip(1)) Object.DestroyImmediate(e, true);
		// Cell (0, 0) is a corner, and its two grid neighbours hold the players.
		enemies[0].transform.position = Vector3.zero;
		Tagged("Player1").position = new Vector3(10, 0, 0);
		Tagged("Player2").position = new Vector3(0, 10, 0);
		// This runs on another thread with a 5 second limit, so frames that never return fail the
		// test instead of hanging the run.
		Assert.True(Task.Run(() => Frames(48)).Wait(5000));
		Assert.Equal(Vector3.zero, enemies[0].transform.position);
	}

	[Theory]
	[InlineData("Player1", KeyCode.D, 50, 50, 60, 50)]
	[InlineData("Player2", KeyCode.RightArrow, 90, 50, 90, 50)]
	[InlineData("Player1", KeyCode.W, 50, 90, 50, 90)]
	public void AKeyStepsItsPlayerOneCellOnTheNextTickButNotOffTheGrid(string tag, KeyCode key, float x, float y, float toX, float toY) {
		StartGame("yellow");
		Tagged(tag).position = new Vector3(x, y, 0);
		// The key is held for the first of the 48 frames only, since Engine clears held keys at
		// each frame's end. The cases expect +x for D and RightArrow, +y for W, and no step past
		// 90.
		Engine.Hold(key);
		Frames(48);
		Assert.Equal(new Vector3(toX, toY, 0), Tagged(tag).position);
	}

	[Fact]
	public void APlayerSlowerThanTheTickStepsFromCellToCellUpToTheEdge() {
		StartGame("yellow");
		Tagged("Player1").position = new Vector3(0, 50, 0);
		// One press of D and ten seconds of frames are expected to carry the player from x 0 to
		// the edge cell at 90 and no further.
		Tagged("Player1").gameObject.GetComponent<GridMove>().moveSpeed = 15;
		Engine.Hold(KeyCode.D);
		Frames(320);
		Assert.Equal(new Vector3(90, 50, 0), Tagged("Player1").position);
	}

	[Fact]
	public void ShootingRemovesEveryNeighbouringEnemyButNotADiagonalOne() {
		StartGame("green");
		GameObject[] enemies = Enemies();
		foreach (GameObject e in enemies.Skip(3)) Object.DestroyImmediate(e, true);
		Tagged("Player1").position = new Vector3(50, 50, 0);
		Tagged("Player2").position = new Vector3(90, 90, 0);
		// Of the three enemies kept, (60, 50) and (40, 50) are beside Player1 and (60, 60) is
		// diagonal to it.
		enemies[0].transform.position = new Vector3(60, 50, 0);
		enemies[1].transform.position = new Vector3(60, 60, 0);
		enemies[2].transform.position = new Vector3(40, 50, 0);
		Host.Run("key LeftControl");
		// Assert.False goes through Object's bool conversion, which is false once the object is
		// destroyed; a null check would still pass.
		Assert.False(enemies[0]);
		Assert.True(enemies[1]);
		Assert.False(enemies[2]);
		Assert.NotNull(GameObject.Find("blue_explo(Clone)"));
		// 2.1 s runs 68 frames, which is 2.125 s of game time.
		Host.Run("wait 2.1");
		Assert.Null(GameObject.Find("blue_explo(Clone)"));
	}

	[Fact]
	public void ShootingTheRivalScoresAndRestartsTheRoundAndTheThirdPointLoadsWin() {
		StartGame("pink");
		Tagged("Player2").position = new Vector3(50, 50, 0);
		Tagged("Player1").position = new Vector3(50, 60, 0);
		Host.Run("key RightControl");
		Assert.Null(GameObject.FindWithTag("Player1"));
		Host.Run("wait 1");
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Score"));
		Assert.NotNull(GameObject.FindWithTag("Player1"));
		PlayerPrefs.SetInt("Player2Score", 2);
		Tagged("Player1").position = new Vector3(50, 50, 0);
		Tagged("Player2").position = new Vector3(40, 50, 0);
		Host.Run("key RightControl");
		Host.Run("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("Player2Score"));
	}

	[Fact]
	public void ScoreTextsShowEachPlayersStoredScore() {
		PlayerPrefs.SetInt("Player1Score", 2);
		PlayerPrefs.SetInt("Player2Score", 1);
		// LoadLevel only queues the load. The first frame loads the game at its end and the second
		// runs Start and Update, after which the texts can be read.
		Application.LoadLevel("game");
		Frames(2);
		Assert.Equal("2", GameObject.Find("Score1Text").GetComponent<GUIText>().text);
		Assert.Equal("1", GameObject.Find("Score2Text").GetComponent<GUIText>().text);
	}

	// Win scene and the transition menu

	[Theory]
	[InlineData(3, "playerOneWin", "playerTwoWin")]
	[InlineData(2, "playerTwoWin", "playerOneWin")]
	public void WinSceneShowsTheWinnerAndPlayStartsANewGame(int playerOneScore, string shown, string hidden) {
		PlayerPrefs.SetInt("Player1Score", playerOneScore);
		Application.LoadLevel("win");
		Frames(2);
		Assert.NotNull(GameObject.Find(shown));
		Assert.Null(GameObject.Find(hidden));
		Host.Run("click play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Score"));
	}

	[Fact]
	public void WinSceneExitReturnsToTheMenu() {
		Application.LoadLevel("win");
		Frames(1);
		Host.Run("click exit");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TransitionMenuDrawsTheWinnerAndItsButtonsWork() {
		StartGame("pink");
		// MakeActive is called straight from the test; the next frame's OnGUI then draws the menu.
		GameObject.Find("TransitionMenu").GetComponent<TransitionMenu>().MakeActive("Player1");
		Frames(1);
		// GUI.DrawTexture adds the current area's corner to the texture's position, so this is its
		// screen position.
		Assert.Equal("texture playerOneWin 64x64 at (488, 178, 64 x 64)", Engine.drawn.Single(d => d.StartsWith("texture")));
		Assert.Equal(new[] { "button Play Again", "button Return Menu", "button Exit" }, Engine.drawn.Where(d => d.StartsWith("button")));
		PlayerPrefs.SetInt("Player1Score", 2);
		Host.Run("button Play Again");
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Score"));
		Assert.Equal(1, Application.loadedLevel);
		Frames(1);
		GameObject.Find("TransitionMenu").GetComponent<TransitionMenu>().MakeActive("Player2");
		Host.Run("button Return Menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("", PlayerPrefs.GetString("Player"));
	}

	// Camera

	[Fact]
	public void CameraMovesTowardItsTargetAndEscapeReturnsToTheMenu() {
		Host.Run("click tutorial");
		Frames(1);
		Vector3 aim = new Vector3(0, -5, 0);
		float before = Vector3.Distance(Camera.main.transform.position, aim);
		Frames(8);
		Assert.True(Vector3.Distance(Camera.main.transform.position, aim) < before);
		// Escape is held for one frame, and the test expects the menu to be loaded by its end.
		Host.Run("key Escape");
		Assert.Equal(0, Application.loadedLevel);
	}
}
