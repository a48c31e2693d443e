using System;
using System.IO;
using UnityEngine;
using Xunit;

// the stand-in is one global engine: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the example from its title scene, as a player would, and ends with no script error
public abstract class Play : IDisposable {
	/// <summary>
	/// Each test begins from a fresh start of the title scene.
	/// </summary>
	protected Play() { Game.Start(); }

	/// <summary>
	/// A test fails here if any script error was recorded while it ran.
	/// </summary>
	public void Dispose() { Assert.Empty(Host.errors); }

	protected static T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static float Value(string name) { return Get<UIProgressBar>(name).value; }
	protected static bool Shown(string name) { return Game.Find(name).activeInHierarchy; }

	// from the title to the race with car_01, the random draws seeded; a damage step other than car_01's makes crashes cost that
	protected static void Race(bool instructionsSeen = true, float damage = 1 / 3f) {
		// The fixed seed makes spawn positions and counts repeat between runs.
		Host.Seed(4);
		if (instructionsSeen) PlayerPrefs.SetInt("first_time_play", 1);
		Run("click Start", "wait 0.1", "click Play");
		// Written after Play and before the race's first frames, this replaces the stamina the
		// garage stored for the car.
		PlayerPrefs.SetFloat("last_play_stamina_car", damage);
		Run("wait 0.05");
	}

	protected static GameObject Car { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static CoinController Sets { get { return UnityEngine.Object.FindObjectOfType(typeof(CoinController)) as CoinController; } }
	// one of the race's prefabs, placed this far from the car
	protected static GameObject Place(GameObject prefab, float dx, float dy) {
		return (GameObject)UnityEngine.Object.Instantiate(prefab, Car.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) Game.Do(command);
	}

	protected static string Printed(Action action) {
		TextWriter screen = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		// The console is put back even when the action throws, so later output still reaches the
		// screen.
		try { action(); } finally { Console.SetOut(screen); }
		return printed.ToString();
	}
}
