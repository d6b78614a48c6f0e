using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the engine stand-in keeps one world, so the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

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
		NBGameManager manager = new GameObject("GameManager").AddComponent<NBGameManager>();
		manager.modes = new[] { "Play", "WinScreen", "LoseScreen" }.Select(name => new GameObject(name).AddComponent<NBGameMode>()).ToArray();
		manager.SetMode("WinScreen");
		Assert.Equal("WinScreen", manager.CurMode.name);
		Assert.Equal(new[] { false, true, false }, manager.modes.Select(mode => mode.gameObject.activeSelf));
	}
}
