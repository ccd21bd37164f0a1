// The hints, and the bow of stage 3.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintsAndBowTests
{
	/// <summary>
	/// Looked up again on every use, so each assert reads the animator's current state.
	/// </summary>
	static Animator hint { get { return GameObject.Find("context").GetComponent<Animator>(); } }

	[Fact]
	public void HintShowsAfterItsDelayAndHides()
	{
		Arena.Load();
		vars.ui.showhint(2, 500);
		// With a delay of 500, nothing is shown 0.4 s in, and hint 2 is current by 0.6 s.
		Engine.Run(0.4f);
		Assert.Equal(0, vars.curhint);
		Engine.Run(0.2f);
		Assert.Equal(2, vars.curhint);
		Assert.StartsWith("Сейчас Вы безоружны", GameObject.Find("context").GetComponent<Text>().text);
		Assert.True(hint.GetCurrentAnimatorStateInfo(0).IsName("show_contexthint"));
		// Hiding takes effect at once, without a run: curhint drops to -1 and the hide state
		// plays.
		vars.ui.hidehint();
		Assert.Equal(-1, vars.curhint);
		Assert.True(hint.GetCurrentAnimatorStateInfo(0).IsName("hide_contexthint"));
	}

	[Fact]
	public void Hint1HidesOnceTheHeroIs3mFromTheStartAndHint3OnceTheGunIsTaken()
	{
		Arena.Load();
		vars.ui.showhint(1);
		// This spot still counts as near the start, so hint 1 stays; the move to (8.5, 0.5, 5)
		// takes the hero past 3 m.
		Arena.hero.hero_trans.position = new Vector3(7, 0.5f, 6);
		Engine.Run(1);
		Assert.Equal(1, vars.curhint);
		Arena.hero.hero_trans.position = new Vector3(8.5f, 0.5f, 5);
		Engine.Run(1);
		Assert.Equal(-1, vars.curhint);
		Assert.True(hint.GetCurrentAnimatorStateInfo(0).IsName("hide_contexthint"));

		vars.ui.showhint(3);
		Engine.Run(1);
		Assert.Equal(3, vars.curhint);
		// Weapon 2 counts as the gun having been taken.
		Arena.hero.hero.curweapon = 2;
		Engine.Run(1);
		Assert.Equal(-1, vars.curhint);
	}

	[Fact]
	public void BowShootsArrowsThatHurtTheHeroAndGoAfter8s()
	{
		Arena.Load();
		vars.ui.gettimer(2).enabled_ = false;   // no refill
		float half = Arena.hero.half;
		GameObject a = null;
		// Steps 20 ms frames, at most 600 of them (12 s), until the first arrow clone appears.
		for (int i = 0; i < 600 && a == null; i++)
		{
			Engine.Frame(0.02f);
			a = GameObject.Find("стрела(Clone)");
		}
		Assert.True(Time.time > 8 && Time.time < 11.5f);
		Engine.Run(2);
		Assert.Equal(half - 3, Arena.hero.half);
		// The arrow still exists 7.9 s after it was found and is gone by 8.1 s; a destroyed object
		// tests false.
		Engine.Run(5.9f);
		Assert.True(a);
		Engine.Run(0.2f);
		Assert.False(a);
	}
}
