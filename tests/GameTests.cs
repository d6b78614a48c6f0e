using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the engine stand-in keeps one world, so the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played through the example's level 0. The mouse at (400, 340) points at (0, 3, 4), just behind the wall
// north of the hero and 4.5 from him; (300, 300) at (-10, 3, 0), in his sight. From (8, 1, 4) the hero sees
// (0, 3, 4) and (3, 3, 4), with the east wall behind him.
public class GameTests {
	static NBHero Hero { get { return NBLevel.Instance.hero; } }
	static string Mode { get { return NBGameManager.Instance.CurMode.name; } }

	static void Load(Action builder = null) {
		Application.levels[0] = builder ?? Program.BuildLevel;
		Application.LoadLevel(0);
		Time.time = 0;
		Input.horizontal = Input.vertical = 0;
		Run(2);
	}

	static void NoSpawnPoints() {
		Program.BuildLevel();
		Object.Destroy(Object.FindObjectsOfType<Transform>().First(t => t.name == "SpawnPoints").gameObject);
	}

	static void Run(int frames) {
		for (; frames > 0; frames--) Application.RunFrame();
	}

	static Transform[] Stars() { return Object.FindObjectsOfType<Transform>().Where(t => t.name == "star(Clone)").ToArray(); }

	static T Summon<T>(int button, float x, float y) where T : Component {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.buttonsDown.Add(button);
		Run(1);
		return Object.FindObjectsOfType<T>().LastOrDefault();
	}

	static void PickUpStars(int count) {
		foreach (Transform star in Stars().Take(count)) {
			Hero.transform.position = star.position;
			Run(1);
		}
	}

	static void AssertColor(Color color, Component monster) { Assert.Equal(color, monster.renderer.material.color); }

	// play ---------------------------------------------------------------
	[Fact]
	public void StartPutsStarsOnDistinctSpawnPointsOrAtRandom() {
		Load();
		Assert.Equal("Play", Mode);
		Vector3[] points = SceneDataManager.instance.spawnPointWrapper.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();
		Vector3[] stars = Stars().Select(t => t.position).ToArray();
		Assert.Equal(3, stars.Distinct().Count());
		Assert.All(stars, star => Assert.Contains(star, points));
		Load(NoSpawnPoints);
		Assert.Equal(3, Stars().Length);
	}

	[Fact]
	public void ClickOnHiddenSpotSummonsAndSpendsAPlacementThatRefillsUpToMax() {
		Load();
		Assert.Equal(new Vector3(0, 3, 4), Summon<eye_monster>(0, 400, 340).transform.position);
		Assert.Equal("4", GUILayout.boxes[1]);
		Summon<eye_monster>(0, 300, 300);
		Assert.Single(Object.FindObjectsOfType<eye_monster>());
		Assert.Equal("4", GUILayout.boxes[1]);
		Run(760);
		Assert.Equal("5", GUILayout.boxes[1]);
		Assert.Equal(new Vector3(2, 3, 4), Summon<nav_monster>(1, 420, 340).transform.position);
		Assert.Equal(new Vector3(-2, 3, 4), Summon<ear_monster>(2, 380, 340).transform.position);
		Assert.Equal("3", GUILayout.boxes[1]);
		Hero.transform.position = new Vector3(8, 1, 4);
		Camera.main.GetComponent<TopDownCamera>().Target = Hero.transform;
		Summon<nav_monster>(1, 350, 300);
		Assert.Single(Object.FindObjectsOfType<nav_monster>());
	}

	[Fact]
	public void PickingUpEveryStarWins() {
		Load();
		PickUpStars(3);
		Assert.Equal("WinScreen", Mode);
		Assert.Empty(Stars());
		Load(NoSpawnPoints);
		PickUpStars(3);
		Assert.Equal("WinScreen", Mode);
	}

	[Fact]
	public void MonsterTouchingTheHeroLosesUnlessWon() {
		Load();
		Summon<ear_monster>(2, 400, 340).transform.position = Hero.transform.position;
		Run(1);
		Assert.Equal("LoseScreen", Mode);
		Load();
		ear_monster ear = Summon<ear_monster>(2, 400, 340);
		PickUpStars(3);
		ear.transform.position = Hero.transform.position;
		Run(1);
		Assert.Equal("WinScreen", Mode);
	}

	[Fact]
	public void EscapeReloadsTheLevel() {
		Load();
		NBLevel level = NBLevel.Instance;
		Transform star = Stars()[0];
		Input.keysDown.Add(KeyCode.Escape);
		Run(2);
		Assert.True(level == null && star == null);
		Assert.NotNull(NBLevel.Instance);
		Assert.Equal(3, Stars().Length);
	}

	[Fact]
	public void LastStarStartsTheEndgame() {
		Load();
		PickUpStars(1);
		Run(1);
		Assert.False(Hero.isTantrumming);
		PickUpStars(1);
		Run(1);
		ThirdPersonController controller = Hero.GetComponent<ThirdPersonController>();
		Assert.Equal(new[] { 20f, 20f, 20f }, new[] { controller.walkSpeed, controller.trotSpeed, controller.runSpeed });
		Assert.Equal(10f, Hero.curVolume);
		Assert.Equal(1f, Hero.baby.curAngry);
		Assert.True(Hero.isTantrumming);
		Assert.Equal("22", GUILayout.boxes[1]);
	}

	[Fact]
	public void EarChasesWhenItHearsTheHeroOrTheBabyIsCalmSaysYumAndStopsWhenAnEyeTouchesIt() {
		Load();
		ear_monster ear = Summon<ear_monster>(2, 400, 340);
		AssertWaitsUntilHeardOrCalm(ear);
		for (int frames = 0; frames < 500 && Mode != "LoseScreen"; frames++) Run(1);
		Assert.Contains("Yum!", GUILayout.boxes);
		Load();
		ear = Summon<ear_monster>(2, 400, 340);
		Summon<eye_monster>(0, 400, 340);
		Assert.True(ear == null);
	}

	[Fact]
	public void EyeIdlesBehindCoverChasesInSightOrInTantrumAndEatsNavEars() {
		Load();
		eye_monster eye = Summon<eye_monster>(0, 400, 340);
		Run(5);
		AssertColor(Color.white, eye);
		Assert.Equal(new Vector3(0, 3, 4), eye.transform.position);
		Hero.isTantrumming = true;
		Run(2);
		AssertColor(Color.red, eye);
		Assert.NotEqual(new Vector3(0, 3, 4), eye.transform.position);
		Load();
		eye = Summon<eye_monster>(0, 400, 340);
		Hero.transform.position = new Vector3(8, 1, 4);
		Run(2);
		AssertColor(Color.red, eye);
		Hero.baby.curAngry = 1.8f;
		Run(1);
		AssertColor(Color.white, eye);
		Load();
		nav_monster nav = Summon<nav_monster>(1, 400, 340);
		Summon<eye_monster>(0, 400, 340);
		Assert.True(nav == null);
	}

	[Fact]
	public void NavEarSteersToTheHeroWhenItHearsHimOrTheBabyIsCalm() {
		Load();
		nav_monster nav = Summon<nav_monster>(1, 400, 340);
		AssertWaitsUntilHeardOrCalm(nav);
		Assert.DoesNotContain("Yum!", GUILayout.boxes);
		Run(10);
		Assert.True(nav.transform.position.z < 4);
	}

	// an ear waits while the hero stands still, hears him walk along z, and chases whenever the baby is calm
	static void AssertWaitsUntilHeardOrCalm(NBMonster ear) {
		Run(5);
		AssertColor(Color.white, ear);
		Assert.Equal(new Vector3(0, 3, 4), ear.transform.position);
		Input.vertical = -1;
		Run(2);
		AssertColor(Color.red, ear);
		Input.vertical = 0;
		Run(1);
		AssertColor(Color.white, ear);
		Hero.baby.curAngry = 1;
		Run(1);
		AssertColor(Color.red, ear);
	}

	[Fact]
	public void CameraFollowsTheHeroWithCappedLookAhead() {
		Load();
		Transform camera = Camera.main.transform;
		Hero.transform.position = new Vector3(10, 1, 0);
		Run(100);
		Assert.Equal(10, camera.position.x, 1);
		TopDownCamera follower = camera.GetComponent<TopDownCamera>();
		follower.velocityLookAhead = 10;
		Input.horizontal = 1;
		follower.Target = Hero.transform;
		Assert.Equal(12, camera.position.x, 3);
	}

	[Fact]
	public void RoundResetReturnsMonstersAndStarsToThePoolAndForgetsKilledOnes() {
		Load();
		Summon<nav_monster>(1, 400, 340);
		Summon<eye_monster>(0, 400, 340);
		ear_monster ear = Summon<ear_monster>(2, 380, 340);
		Transform[] stars = Stars();
		NBGameManager.Instance.SetMode("WinScreen");
		NBGameManager.Instance.SetMode("Play");
		Assert.False(ear.gameObject.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<eye_monster>());
		Assert.Equal(3, Stars().Length);
		Assert.All(Stars(), star => Assert.Contains(star, stars));
	}

	// rules ---------------------------------------------------------------
	[Fact]
	public void PoolReusesReturnedInstancesButNotDestroyedOnes() {
		GameObject prefab = new GameObject("thing");
		prefab.SetActiveRecursively(false);
		GameObject thing = ObjectPoolManager.CreatePooled(prefab, new Vector3(1, 0, 0), Quaternion.identity);
		Assert.True(thing.activeSelf);
		ObjectPoolManager.DestroyPooled(thing);
		Assert.False(thing.activeSelf);
		Assert.Same(thing, ObjectPoolManager.CreatePooled(prefab, new Vector3(2, 0, 0), Quaternion.identity));
		Assert.Equal(2, thing.transform.position.x);
		ObjectPoolManager.DestroyPooled(thing);
		Object.Destroy(thing);
		Assert.NotSame(thing, ObjectPoolManager.CreatePooled(prefab, new Vector3(), Quaternion.identity));
		GameObject stranger = new GameObject("stranger");
		ObjectPoolManager.DestroyPooled(stranger);
		Assert.True(stranger == null);
	}

	[Fact]
	public void SetModeShowsOneModeAndHidesTheRest() {
		Load();
		NBGameManager.Instance.SetMode("LoseScreen");
		Assert.Equal("LoseScreen", Mode);
		Assert.Equal(new[] { false, false, true }, NBGameManager.Instance.modes.Select(mode => mode.gameObject.activeSelf));
	}
}
