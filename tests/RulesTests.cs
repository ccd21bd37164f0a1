// The rules of the project's own base classes and helpers, through the scripts that use them.
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void TimerRepeatsRestartsWhenEnabledAgainAndStopsWhenDisabled()
	{
		Arena.Load();
		timer t = vars.ui.gettimer(2);   // UI.ontimer2 refills the hero's energy
		// Set below full, so each refill tick shows.
		Arena.hero.half = 50;
		t.interval = 1000;
		t.enabled_ = true;
		Engine.Run(0.9f);
		// Enabling again at 0.9 s restarts the count, so there is no tick at 1 s; the first comes
		// at 1.9 s and adds 0.07, and the next comes at 2.9 s.
		t.enabled_ = true;
		Engine.Run(0.5f);
		Assert.Equal(50f, Arena.hero.half);
		Engine.Run(0.6f);
		Assert.Equal(50.07f, Arena.hero.half, 3);
		Engine.Run(1f);
		Assert.Equal(50.14f, Arena.hero.half, 3);
		// Once disabled, it fires no more: energy stays at 50.14 for 2 s.
		t.enabled_ = false;
		Engine.Run(2f);
		Assert.Equal(50.14f, Arena.hero.half, 3);
	}

	[Fact]
	public void SquaresAreTenMetresAndTheHeroSendsItsChanges()
	{
		Arena.Load();
		// Lets the hero record its starting square, which the later leave event shows is (0, 0).
		Engine.Run(2.1f);
		// (9, 9) is no square the hero visits here, so the asserts prove that each handler ran.
		Vector2 left = new Vector2(9, 9), entered = new Vector2(9, 9);
		Arena.hero.onLeaveSquare += sq => left = sq;
		Arena.hero.onEnterSquare += sq => entered = sq;
		Arena.hero.hero_trans.position = new Vector3(-0.5f, 0.5f, 29.9f);
		// Squares are the floor of x/10 and z/10: -0.5 gives -1 and 29.9 gives 2. getmysquare
		// answers at once, while the events wait for the next 2.1 s run.
		Assert.Equal(new Vector2(-1, 2), Arena.hero.getmysquare());
		Engine.Run(2.1f);
		Assert.Equal(new Vector2(0, 0), left);
		Assert.Equal(new Vector2(-1, 2), entered);
	}

	[Fact]
	public void FingerOnElementRoundAndPlain()
	{
		Arena.Load();
		RectTransform r = GameObject.Find("swipewnd").GetComponent<RectTransform>();   // 0.3..0.7, 0.5..0.95
		Vector2 contact;
		// Contact is the finger's place inside the rect, 0 to 1 per axis: x is (0.4-0.3)/0.4 =
		// 0.25 and y is (0.95-0.5)/0.45 = 1, so the top edge counts as on.
		Assert.True(vars.ui.ISfingerOnElement(r, new Vector2(0.4f, 0.95f), out contact, false));
		Assert.Equal(0.25f, contact.x, 3);
		Assert.Equal(1f, contact.y, 3);
		// This point is inside the rectangle but outside the ellipse it bounds, so the round check
		// rejects it; (0.5, 0.93) lies near the top middle of the ellipse and passes.
		Assert.False(vars.ui.ISfingerOnElement(r, new Vector2(0.32f, 0.93f), out contact, true));
		Assert.True(vars.ui.ISfingerOnElement(r, new Vector2(0.5f, 0.93f), out contact, true));
		// x 0.75 is past the right edge at 0.7.
		Assert.False(vars.ui.ISfingerOnElement(r, new Vector2(0.75f, 0.6f), out contact, false));
		// the joystick is round: a finger in its corner is not on it
		Arena.Touch(Arena.touch(1, 0.06f, 0.06f));
		Engine.Frame(0.02f);
		// -1 means no finger holds the joystick.
		Assert.Equal(-1, vars.joysticfingerid);
		Arena.Touch(Arena.touch(1, 0.175f, 0.06f));
		Engine.Frame(0.02f);
		Assert.Equal(1, vars.joysticfingerid);
	}

	[Fact]
	public void StockDressesKeepsAndHandsOutEnemies()
	{
		Arena.Load();
		Stock st = GameObject.Find("Stock").GetComponent<Stock>();
		Assert.Equal(50, st.herocnt);
		// createHero adds one dressed hero to the stock, but a frame later none is in the scene:
		// stocked heroes stay out until handed out.
		st.createHero(22, 17, 16, 15, 3, 16, 12);
		Assert.Equal(51, st.herocnt);
		Engine.Frame(0.02f);
		Assert.Null(GameObject.Find("enemy(Clone)"));
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 8));
		// Handing one out takes it from the stock and places it where asked, with full energy of
		// 100.
		Assert.Equal(50, st.herocnt);
		Assert.Equal(new Vector3(5, 0.5f, 8), e.hero_trans.position);
		Assert.Equal(100f, e.half);
		SkinnedMeshRenderer helm = e.transform.GetComponentsInChildren<SkinnedMeshRenderer>()[0];
		Assert.StartsWith("helm_", helm.name);
		// The helm's mesh is bound to the enemy's own Hips bone, which hangs directly under the
		// enemy.
		Assert.Equal("Hips", helm.bones[0].name);
		Assert.Same(e.transform, helm.bones[0].parent);
		while (st.herocnt > 0) st.getHero(Vector3.zero, Quaternion.identity);
		// Asking an empty stock leaves the count at 0.
		st.getHero(Vector3.zero, Quaternion.identity);
		Assert.Equal(0, st.herocnt);
	}

	[Fact]
	public void SelfDeleteRemovesTheBodyAndCountsItOut()
	{
		Arena.Load();
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 8));
		Engine.Run(1f);   // the door has let its enemy out by now
		int count = vars.enemycount;
		e.gameObject.AddComponent<SelfDelete>();
		// At 4.5 s the body remains; by 5.5 s it is gone and the enemy count has dropped by one.
		Engine.Run(4.5f);
		Assert.True(e.gameObject);
		Engine.Run(1f);
		Assert.False(e.gameObject);
		Assert.Equal(count - 1, vars.enemycount);
	}

	[Fact]
	public void ReloadHeroBringsTheHeroBackAtTheStart()
	{
		Arena.Load();
		Hero h = Arena.hero;
		// Puts the hero in a dead, ragdolled, unarmed state away from the start.
		h.half = 0;
		h.dead = true;
		h.GetComponent<RagdollHelper>().ragdolled = true;
		h.atackplace.SetActive(false);
		h.hero_trans.position = new Vector3(12, 0.5f, 3);
		h.gameObject.AddComponent<ReloadHero>();
		Engine.Run(3.1f);
		Assert.Equal(100f, h.half);
		Assert.False(h.dead);
		Assert.True(h.hero_anim.enabled);
		Assert.True(h.atackplace.activeSelf);
		Assert.Equal(GameObject.Find("StartPoint").transform.position, h.hero_trans.position);
		// ReloadHero removes itself once done.
		Assert.Null(h.GetComponent<ReloadHero>());
	}
}
