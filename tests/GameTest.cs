/*
 * Base class for every test class. The static constructor runs once: it points PlayerPrefs at a
 * temp file and registers the scenes. Each instance constructor wipes prefs, reseeds Random and
 * resets static game state, then builds a fresh save, so no test sees another's data. The helpers
 * wrap the host's command line and Engine frame stepping, and Dispose fails any test during which
 * a script error was counted. Parallel runs are turned off because all this state is static.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared save and reset statics, then drives the game as the host does.
public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
		Scenes.Register();
	}

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		// A fixed seed makes random rolls, such as rune types and prices, repeat from run to run.
		UnityEngine.Random.seed = 7;
		Time.timeScale = 1;
		CameraUpdate.pause = false;
		ADManager.isAD = false;
		ShopViewUpdate.ShopItemIdList.Clear();
		StageManager.getInstance().setStageId(0);
		LoadingUpdate.loadTo = 0;
		Engine.errors = 0;
		// Comes last: with prefs just wiped, this builds the first save, with 1000 gold and hero
		// id 4 at sort 0 in team slot 0.
		PlayerManager.LoadPlayerSave();
	}

	// No script may have thrown.
	public void Dispose() { Assert.Equal(0, Engine.errors); }

	protected static void Load(string scene) { Engine.LoadScene(scene); Engine.Frame(); }
	protected static void Run(string line) { Program.Run(line); }
	protected static void Frames(int n) { Run("frames " + n); }
	protected static GameObject Find(string path) { return Program.Pick(path); }
	protected static int Count(string path) { return Engine.FindAll(path).Count(); }
	protected static string Sprite(string path) { return Find(path).GetComponent<tk2dSprite>().CurrentSprite.name; }
	protected static string Text(string path)
	{
		GameObject g = Find(path);
		return g.GetComponent<tk2dTextMesh>() != null ? g.GetComponent<tk2dTextMesh>().text : g.GetComponent<GUIText>().text;
	}
	protected static string LastMsg() { return Engine.FindAll("Msg(Clone)").Last().GetComponent<tk2dTextMesh>().text; }
	protected static T Field<T>(object o, string name)
	{
		// Looks up an instance field, public or not, declared on the object's runtime type. A
		// misspelled name makes GetField return null, so GetValue throws.
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}
	protected static void SetField(object o, string name, object value)
	{
		o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}
	// A drag from the object that ends where nothing is hit.
	protected static void DragOff(string path)
	{
		Engine.Frame(new[] { Program.TouchAt(Find(path).transform.position, TouchPhase.Began) });
		Engine.Frame(new[] { Program.TouchAt(new Vector3(9, 9, 0), TouchPhase.Ended) });
	}
	protected static void RunUntil(Func<bool> done, int max)
	{
		// Checks done before each frame, for up to max frames. The assert then calls done once
		// more, so a predicate with side effects runs one extra time.
		for (int i = 0; i < max && !done(); i++) Engine.Frame();
		Assert.True(done());
	}
	protected static Hero Hire(int id, bool join)
	{
		// Level 0. The hero's sort, not its id, is what the team list stores.
		Hero hero = new Hero(id, 0);
		PlayerManager.HeroListAdd(hero);
		if (join) PlayerManager.TeamListAdd(hero.sort);
		return hero;
	}
}
