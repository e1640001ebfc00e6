/*
 * Plays the example game headless through the engine's player loop and checks scene flow,
 * movement, pickups, spawning, animation events and frame settings. Console output goes to heard,
 * so a printed "♪ name" line shows that a sound was played. Engine state, scenes and the key table
 * are static, which is why parallel runs are off and why the constructor clears what an earlier
 * test left before booting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in the menu, with no theme or carried health left.
public class GameTests
{
	StringWriter heard = new();

	public GameTests()
	{
		Console.SetOut(heard);
		// The theme outlives scene loads, so a theme left by an earlier test is destroyed here. It
		// leaves the object list in the Step below, before the menu is built.
		Object.Destroy(GameObject.Find("GameTheme"));
		new WinCondition().ResetValues();
		// A fixed seed makes spawn positions repeat from run to run.
		Random.InitState(1);
		Game.Boot();
		PlayerLoop.Step();
	}

	static DogCollision Dog => Find<DogCollision>("Dog");
	static float CameraX => GameObject.Find("Camera").transform.position.x;
	static int Scene => SceneManager.GetActiveScene().buildIndex;
	static bool Shows(string name) => GameObject.Find(name) != null;
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static GameObject[] Things(string tag) => GameObject.FindGameObjectsWithTag(tag);

	static void Run(float seconds, Func<bool> until = null)
	{
		// The until check runs before each frame, and 60 frames count as a second: Run(1) steps 60
		// frames, and Run(99, until) at most 5940.
		for (int frame = 0; frame < seconds * 60 && until?.Invoke() != true; frame++)
		{
			PlayerLoop.Step();
		}
	}

	static void Play(float seconds)
	{
		// Enter sends Reset and NextLevel to the menu, and the level is built at the end of the
		// first frame run afterwards. Play(0) runs no frames.
		Game.Press(ConsoleKey.Enter);
		Run(seconds);
	}

	static GameObject Touch(string tag, int times = 1)
	{
		var spawner = Find<ThingSpawnerScript>("Spawner");
		// A copy of the spawner's prefab is dropped on the dog, and a few frames let the physics
		// step report the trigger. With times above 1 it repeats and returns the last copy.
		var thing = Object.Instantiate(tag == "Good" ? spawner.goodThings[0] : spawner.badThings[0], Dog.transform.position, Quaternion.identity);
		Run(0.05f);
		return times > 1 ? Touch(tag, times - 1) : thing;
	}

	[Fact]
	public void MenuStartsANewGameWithTheThemeAndQuits()
	{
		Run(0.5f);
		Find<Difficulty>("Menu").AddScore(5);
		Find<Difficulty>("Menu").UpDiff();
		Game.Press(ConsoleKey.Q);
		Assert.True(Application.quitRequested);
		Play(0.1f);
		// The score and difficulty raised in the menu must be cleared by Enter before the level
		// reads them, giving difficulty 3 and score 0.
		Assert.Equal((1, 3f, 0), (Scene, Dog.gpm.GetDiff(), Dog.gpm.GetScore()));
		Assert.True(Shows("GameTheme") && heard.ToString().Contains("♪ Theme"));
	}

	[Fact]
	public void LevelStartsLockedWithItsHealthThenTheCameraFollows()
	{
		Play(2.9f);
		Assert.True(Dog.wc.IsLocked() && Dog.slider.value == 50 && !Shows("AlertFace"));
		Run(0.2f);
		Assert.False(Dog.wc.IsLocked());
		Assert.Equal(450, GameObject.Find("LifeBar").transform.position.y);
		Assert.Equal(Dog.transform.position.x + 4, CameraX, 2);
	}

	[Fact]
	public void ThingsAreScatteredToTheDoorByTheSpawnersRules()
	{
		Play(0.1f);
		var good = Things("Good").Select(t => t.transform.position).ToList();
		var bad = Things("Bad").Select(t => t.transform.position).OrderBy(p => p.x).ToList();
		Assert.All(good.Concat(bad), p => Assert.True(p.y >= 1.5f && p.y <= 9 && (p.x - 20) % 4 == 0 && p.x >= 20 && p.x < 104.5f));
		// Bad things: two slots apart, and at most one more than the good ones before.
		Assert.True(bad.Count > 1);
		// i indexes bad.Skip(1), so bad[i] is the previous bad thing. The third bad thing (i = 1)
		// needs two good things at smaller x.
		Assert.All(bad.Skip(1), (p, i) => Assert.True(p.x - bad[i].x >= 12 && i + 1 <= good.Count(g => g.x < p.x)));
	}

	[Fact]
	public void DogRunsByDifficultyJumpsWhenUnlockedLandsAndBunnyHops()
	{
		Input.held.Add(KeyCode.Space);
		Play(3.3f);
		Input.held.Clear();
		var movement = Dog.GetComponent<DogMovement>();
		Assert.Equal(6, movement.rb.velocity.x);
		// Split giving two pieces means exactly one jump sound, though Space was held throughout.
		Assert.Equal(2, heard.ToString().Split("♪ Jump").Length);
		Assert.True(movement.anim.GetBool("inAir") && movement.bc.enabled && !movement.cc.enabled && Dog.transform.position.y > 0);
		Run(1.5f);
		Assert.False(movement.anim.GetBool("inAir") || movement.bc.enabled || !movement.cc.enabled);
		Run(99, () => Dog.transform.position.x > 39.5f);
		Assert.True(movement.anim.GetBool("inAir") && movement.rb.velocity.y > 0 && Things("BunnyHop").Length == 1);
	}

	[Fact]
	public void PickupsCountOnlyWhenUnlockedAndMoveTheAlertFace()
	{
		Play(1);
		Assert.Contains(Touch("Bad"), Things("Bad"));
		Run(2.2f);
		Assert.DoesNotContain(Touch("Good"), Things("Good"));
		Assert.Equal((55f, 5), (Dog.slider.value, Dog.gpm.GetScore()));
		Touch("Bad");
		Assert.True(heard.ToString().Contains("♪ Good\n♪ Bad") && !Shows("AlertFace"));
		Touch("Bad");
		Assert.True(Shows("AlertFace"));
		// Each good thing adds 5: two bad ones took 55 down to 5 and raised the alert, seven good
		// ones reach 40 with the alert still shown, and the eighth, at 45, hides it.
		Touch("Good", 7);
		Assert.True(Dog.slider.value == 40 && Shows("AlertFace"));
		Touch("Good");
		Assert.False(Shows("AlertFace"));
	}

	[Fact]
	public void PassingTheDoorWinsTheLevelAndCarriesHealthAndAlert()
	{
		Play(3.2f);
		Touch("Bad");
		Run(99, () => Shows("BlackWinPanel"));
		var stopped = CameraX;
		Run(0.5f);
		Assert.Equal(stopped, CameraX);
		Run(0.6f);
		Assert.Equal((2, 4f, 8f, 25f), (Scene, Dog.gpm.GetDiff(), Dog.GetComponent<Rigidbody2D>().velocity.x, Dog.slider.value));
		Assert.True(Shows("AlertFace"));
	}

	[Fact]
	public void PassingTheThirdDoorWinsTheGameAndResetsWhatIsCarried()
	{
		Play(0);
		Run(99, () => Scene == 2);
		Run(3.2f);
		Touch("Bad");
		Run(99, () => Scene == 3);
		Run(3.2f);
		Touch("Good");
		Run(99, () => Shows("WhiteWinPanel"));
		Assert.True(!Shows("BlackWinPanel") && Dog.GetComponent<Rigidbody2D>().velocity.x == 6);
		Run(2.6f);
		Assert.True(Find<AudioSource>("GameTheme").volume < 0.1f && Find<Text>("Score").text == "5");
		Run(0.5f);
		Assert.False(Shows("GameTheme"));
		Game.Press(ConsoleKey.M);
		Run(0.1f);
		Play(0.1f);
		Assert.True(Dog.slider.value == 50 && !Shows("AlertFace"));
	}

	[Fact]
	public void BadThingsBelowOneHealthLoseTheGame()
	{
		Play(3.2f);
		Touch("Good");
		Touch("Bad", 2);
		Dog.gpm.UpDiff();
		Assert.False(Shows("BlackLosePanel"));
		Touch("Bad");
		Assert.True(Shows("BlackLosePanel"));
		// Difficulty and score are already back to 3 and 0 when the lose panel shows. About 2 s
		// later GameOber, index 4, is loaded and the theme is gone.
		Assert.Equal((3f, 0), (Dog.gpm.GetDiff(), Dog.gpm.GetScore()));
		Run(0.5f);
		Assert.True(Find<AudioSource>("GameTheme").volume < 1);
		Run(1.6f);
		Assert.True(Scene == 4 && !Shows("GameTheme"));
	}

	[Fact]
	public void GameOberShowsTheScoreWhenItWakesAndMGoesBackToTheMenu()
	{
		// The 7 added on the menu object is read back from the new scene's Score, so the score
		// outlives the load.
		Find<Difficulty>("Menu").AddScore(7);
		Object.Destroy(GameObject.Find("GameTheme"));
		SceneManager.LoadScene("GameOber");
		Run(0.1f);
		Assert.Equal("7", Find<Text>("Score").text);
		Game.Press(ConsoleKey.M);
		Run(0.1f);
		Assert.Equal(0, Scene);
	}

	[Fact]
	public void ThingsBehindTheViewAreDestroyed()
	{
		Play(0.1f);
		// The leftmost spawned thing should be gone within 8 s, once it falls behind the camera's
		// trigger box.
		var first = Things("Good").Concat(Things("Bad")).MinBy(t => t.transform.position.x);
		Run(8);
		Assert.DoesNotContain(first, Things(first.tag));
	}

	[Fact]
	public void AnimationEventsHideGetReadyAndMakeTheMenuDogsNoise()
	{
		Run(1.1f);
		Assert.Contains("♪ Jump", heard.ToString());
		Play(2.9f);
		Assert.True(Shows("GetReady"));
		Run(0.2f);
		Assert.False(Shows("GetReady"));
	}

	[Fact]
	public void FrameRateIsSixtyWithoutVSync()
	{
		// Both are set to other values, so the check shows that the game's scripts overwrite them
		// during the frames run.
		Application.targetFrameRate = 30;
		QualitySettings.vSyncCount = 1;
		Run(0.1f);
		Assert.Equal((60, 0, 1f / 60), (Application.targetFrameRate, QualitySettings.vSyncCount, Time.unscaledDeltaTime));
	}
}
