// Doors, enemies and sword hits.
using UnityEngine;
using Xunit;

public class FightTests
{
	static Animator door { get { return GameObject.Find("door").GetComponent<Animator>(); } }

	[Fact]
	public void DoorOpensNextToTheHeroAndItsClipPlacesAnEnemy()
	{
		Arena.Load();
		Engine.Run(1f);   // the hero's square is checked at 2 s
		Assert.True(door.enabled);
		Assert.True(door.GetCurrentAnimatorStateInfo(0).IsName("door1_open1"));
		Assert.Equal(1, vars.enemycount);
		door.SendMessage("pasteHero");
		Engine.Frame(0.02f);
		Assert.Equal(49, GameObject.Find("Stock").GetComponent<Stock>().herocnt);
		Hero e = GameObject.Find("enemy(Clone)").GetComponent<Hero>();
		Vector3 front = door.transform.position - door.transform.rotation * new Vector3(0.8f, 0, 0.2f);
		Assert.Equal(new Vector3(front.x, 0.5f, front.z), e.hero_trans.position);
		Assert.True(Quaternion.Angle(door.transform.rotation * Quaternion.Euler(0, 180, 0), e.hero_trans.rotation) < 5);   // facing out of the door
	}

	[Fact]
	public void ADestroyedDoorNoLongerAnswersTheHero()
	{
		Arena.Load();
		Object.Destroy(door.gameObject);
		Engine.Frame(0.02f);
		vars.mainEv.HeroLoaded(Arena.hero.gameObject);   // a hero loaded again
		Engine.Run(1f);   // the hero's square is checked at 2 s
		Assert.Equal(0, vars.enemycount);
	}

	[Fact]
	public void DoorsLetOutNoMoreThanTwoEnemiesAndOnlyNextToTheHero()
	{
		Arena.Load();
		vars.enemycount = 2;
		Engine.Run(1f);
		Assert.False(door.enabled);
		vars.enemycount = 1;
		Arena.hero.hero_trans.position = new Vector3(5, 0.5f, 35);   // two squares off
		Engine.Run(2.1f);
		Assert.False(door.enabled);
		Assert.Equal(1, vars.enemycount);
		Arena.hero.hero_trans.position = new Vector3(5, 0.5f, 15);   // diagonal to the door
		Engine.Run(2.1f);
		Assert.True(door.enabled);
		Assert.Equal(2, vars.enemycount);
		Arena.hero.hero_trans.position = new Vector3(-15, 0.5f, 15);   // leaving shuts it
		Engine.Run(2.1f);
		Assert.False(door.enabled);
	}

	[Fact]
	public void EnemyNearTheHeroRaisesItsWeaponAndAttacks()
	{
		Arena.Load();
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 6.4f));
		Collider body = e.GetComponent<Collider>();
		Engine.Run(2.9f);
		Assert.False(body.enabled);
		Engine.Run(0.2f);
		Assert.True(body.enabled);
		Assert.Equal(1, e.hero.WeaponPrepare);
		Assert.True(e.atackID > 0);
		Assert.True(e.hero_anim.GetLayerWeight(3) > 0.8f);
	}

	[Fact]
	public void EnemyFarFromTheHeroWalksToAnEnemyPlace()
	{
		Arena.Load();
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 14));
		Engine.Run(3.5f);
		Assert.True(e.enemy_pos >= 0);
		Vector3 place = Arena.hero.enemyplaces[e.enemy_pos].transform.position;
		NavMeshAgent agent = e.GetComponent<NavMeshAgent>();
		Assert.True(agent.enabled);
		Assert.True(Vector3.Distance(agent.destination, new Vector3(place.x, 0, place.z)) < 1.5f);
		Assert.True(e.hero.speed > 0);
		Assert.Equal(3 * e.hero.speed, agent.speed, 3);
		Assert.True(Vector3.Distance(e.hero_trans.position, place) < Vector3.Distance(new Vector3(5, 0.5f, 14), place));
	}

	[Fact]
	public void EnemyThatStrays30mOffIsRemovedAndCountedOut()
	{
		Arena.Load();
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 60));
		int count = vars.enemycount;
		Engine.Run(0.8f);
		Assert.False(e.gameObject);
		Assert.Equal(count - 1, vars.enemycount);
	}

	// An enemy facing the hero 2.5 m off, its colliders on, both swords up for an attack; no refill.
	static Hero Duel()
	{
		vars.ui.gettimer(2).enabled_ = false;
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 7.5f));
		Engine.Run(3.1f);
		Arena.hero.hero_anim.SetLayerWeight(3, 1);
		e.hero_anim.SetLayerWeight(3, 1);
		return e;
	}

	[Fact]
	public void HeroSwordHurtsAnEnemy25AndOnlyOnceABlow()
	{
		Arena.Load();
		Arena.Touch(Arena.touch(2, 0.78f, 0.38f));
		Engine.Run(1f);
		Assert.Equal(1f, Arena.hero.hero_anim.GetLayerWeight(3));
		Arena.Touch();
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 7.5f));
		Engine.Run(3.1f);
		Assert.Equal(100f, e.half);
		Arena.Swing(Arena.hero, e);
		Assert.Equal(75f, e.half);
		Assert.True(Arena.hero.GetComponentInChildren<impact>().ps.isPlaying);
		Engine.Run(0.3f);
		Arena.Swing(Arena.hero, e);
		Assert.Equal(75f, e.half);
	}

	[Fact]
	public void SwordDamageWithAndWithoutBlock()
	{
		Arena.Load();
		Hero h = Arena.hero, e = Duel();
		e.setblock(true);
		h.atackID++;
		Arena.Swing(h, e);
		Assert.Equal(97f, e.half);
		e.atackID++;
		Arena.Swing(e, h);
		Assert.Equal(90f, h.half);
		Engine.Run(0.3f);
		h.setblock(true);
		e.atackID++;
		Arena.Swing(e, h);
		Assert.Equal(88f, h.half);
		Engine.Run(0.3f);
		e.setblock(false);
		Random.InitState(2);   // t = 6: no block back
		h.atackID++;
		Arena.Swing(h, e);
		Assert.Equal(72f, e.half);
		Assert.False(e.block);
		Random.InitState(1);   // t = 2: blocks back
		h.atackID++;
		Engine.Run(0.3f);
		Arena.Swing(h, e);
		Assert.Equal(47f, e.half);
		Assert.True(e.block);
	}

	[Fact]
	public void MagicShieldTakesTheBlowsAndGoesAtZero()
	{
		Scenes.Arena(1280, 800);
		GameObject.Find("hero").GetComponent<Hero>().MagicShield = true;
		Engine.Run(1.2f);
		Hero h = Arena.hero, e = Duel();
		GameObject shield = Arena.Child(h, "shield");
		for (int i = 0; i < 3; i++)
		{
			Assert.True(shield.activeSelf);
			e.atackID++;
			Arena.Swing(e, h);
			Engine.Run(0.3f);
		}
		Assert.Equal(0, h.MagicShieldEnergy);
		Assert.False(h.MagicShield);
		Assert.False(shield.activeSelf);
		Assert.Equal(100f, h.half);
		e.atackID++;
		Arena.Swing(e, h);
		Assert.Equal(90f, h.half);
	}

	[Fact]
	public void EnemyDiesAtZeroWithTheCameraFinishingClip()
	{
		Arena.Load();
		Hero h = Arena.hero, e = Duel();
		e.half = 20;
		h.atackID++;
		Random.InitState(2);   // t = 6, then ot = 1: the finishing clip
		Arena.Swing(h, e);
		Assert.Equal(0f, e.half);
		Assert.True(e.dead);
		Assert.False(e.hero_anim.enabled);
		Assert.False(e.atackplace.activeSelf);
		Assert.NotNull(e.GetComponent<SelfDelete>());
		Animator cam = GameObject.Find("View_Cam").GetComponent<Animator>();
		Assert.True(cam.enabled);
		Assert.True(cam.GetInteger("clip") > 0);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void HeroDiesAtZeroAndIsToBeReloaded()
	{
		Arena.Load();
		Hero h = Arena.hero, e = Duel();
		h.half = 5;
		e.atackID++;
		Arena.Swing(e, h);
		Assert.True(h.dead);
		Assert.False(h.hero_anim.enabled);
		Assert.False(h.atackplace.activeSelf);
		Assert.NotNull(h.GetComponent<ReloadHero>());
	}
}
