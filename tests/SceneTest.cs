/*
 * Base for the scene tests: the constructor wipes saved prefs and the static race fields, and the
 * helpers run command lines and assert on objects found by name. Parallel runs are off because all
 * tests share those statics and scenes.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no saved prefs and the static fields reset, then drives the example's scenes with its commands.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		// xUnit builds a new instance for each test, so this reset runs before every one; names go
		// to null and counters to 0.
		PlayerPrefs.DeleteAll();
		GameManager.CarName = GameManager.GameType = GameManager.EnemyName = LoadLevel.LevelName = null;
		GameManager.MissionPrize = GameManager.XP = CarActivator.PlayerIndex = CarActivator.EnemyIndex = GetRank.EnemyRank = 0;
		GameManager.isBoss = false;
	}

	protected static void Do(params string[] lines)
	{
		// Commands.Do returns a reply, and one starting with error, unknown or no fails the test
		// at that line.
		foreach (string line in lines)
			Assert.DoesNotMatch("^(error|unknown|no )", Commands.Do(line));
	}

	protected static T Of<T>(string name) where T : Component
	{
		return Scenes.Get(name).GetComponent<T>();
	}

	protected static AnimationState Clip(string name, string clip)
	{
		// Fails unless the clip is playing before its state is returned.
		Assert.True(Of<Animation>(name).IsPlaying(clip), clip + " should play on " + name);
		return Of<Animation>(name)[clip];
	}

	/// <summary>The clip plays backwards from its end.</summary>
	protected static void Reversed(string name, string clip, float speed = -1)
	{
		// Playing backwards from its end means normalized time 1 and a negative speed, -1 unless
		// another is given.
		Assert.Equal(1, Clip(name, clip).normalizedTime);
		Assert.Equal(speed, Clip(name, clip).speed);
	}

	protected static void Shown(params string[] names)
	{
		// Uses activeSelf, the object's own flag, so a child marked active under a hidden parent
		// still counts as shown.
		Assert.DoesNotContain(names, name => !Scenes.Get(name).activeSelf);
	}

	protected static void Hidden(params string[] names)
	{
		Assert.DoesNotContain(names, name => Scenes.Get(name).activeSelf);
	}
}
