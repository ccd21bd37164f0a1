// The start, and the touch controls of the arena.
using UnityEngine;
using Xunit;

public class ControlsTests
{
	[Fact]
	public void StartLaysOutFillsTheStockAndTellsEveryoneOfTheHero()
	{
		Arena.Load();
		Assert.Same(vars.ui.aspect_16_10, vars.ui.cur_template);
		Assert.False(vars.ui.aspect_16_9.activeSelf);
		Assert.Same(Arena.hero.gameObject, vars.mainhero);
		Assert.True(vars.loaded);
		Assert.Equal(50, GameObject.Find("Stock").GetComponent<Stock>().herocnt);
		Assert.Null(GameObject.Find("loadingscreen"));
		Assert.Same(Arena.hero.transform, GameObject.Find("View_Cam_null").GetComponent<CamMotor>().player);
		Assert.False(GameObject.Find("door").GetComponent<Animator>().enabled);   // its square was left
		Assert.False(GameObject.Find("pig").GetComponent<Animator>().enabled);
	}

	[Theory]
	[InlineData(1920, 1080, "aspect_16_9")]
	[InlineData(1280, 800, "aspect_16_10")]
	[InlineData(1024, 768, "aspect_16_10")]
	public void LayoutForEachAspect(int width, int height, string layout)
	{
		Scenes.Arena(width, height);
		Engine.Frame(0.02f);
		Assert.Equal(layout, vars.ui.cur_template.name);
		Assert.True(vars.ui.cur_template.activeSelf);
		Assert.Same(vars.ui.cur_template.transform, GameObject.Find("joystic").transform.parent);
	}

	[Fact]
	public void LeftJoystickMovesTheHeroAndLetsGo()
	{
		Arena.Load();
		RectTransform knob = GameObject.Find("joy_center").GetComponent<RectTransform>();
		Vector2 rest = knob.anchorMin;
		Arena.Touch(Arena.touch(1, 0.175f, 0.42f));   // the top of the joystick: forward
		Engine.Run(0.5f);
		Assert.True(Arena.hero.hero.speed > 0.5f);
		Assert.Equal(0f, Arena.hero.hero.rotate);
		Assert.True(Arena.hero.hero_anim.GetFloat("speed") > 0.5f);
		Assert.True(knob.anchorMin.y > rest.y + 0.2f);
		Arena.Touch();
		Engine.Run(0.5f);
		Assert.Equal(0f, Arena.hero.hero.speed);
		Assert.True((knob.anchorMin - rest).magnitude < 0.01f);
		Arena.Touch(Arena.touch(1, 0.06f, 0.25f));   // left: a turn
		Engine.Run(0.3f);
		Assert.True(Arena.hero.hero.rotate < 0);
	}

	[Fact]
	public void FireJoystickReadiesTheSwordAndAttacks()
	{
		Arena.Load();
		Hero h = Arena.hero;
		Arena.Touch(Arena.touch(2, 0.78f, 0.38f));   // the fire joystick's upper left quarter
		Engine.Run(1f);
		Assert.Equal(1, h.hero.WeaponPrepare);
		Assert.Equal(1f, h.hero_anim.GetLayerWeight(1));
		Assert.Equal(1, h.hero.impact);
		Assert.Equal(1, h.atackID);
		Assert.Equal(1, h.hero_anim.GetInteger("atacknum"));
		Assert.Equal(1f, h.hero_anim.GetLayerWeight(3));
		h.SendMessage("releaseatack");
		Engine.Run(0.5f);
		Assert.Equal(2, h.atackID);   // the next blow of the combo
		Assert.Equal(2, h.hero_anim.GetInteger("atacknum"));
		Arena.Touch();
		h.SendMessage("releaseatack");
		h.SendMessage("resetatacknum");
		Engine.Run(0.5f);
		Assert.Equal(0f, h.hero_anim.GetLayerWeight(3));
		Assert.Equal(0, h.hero_anim.GetInteger("atacknum"));
	}

	[Fact]
	public void MachineGunShotLeavesADecalAndPushesTheBody()
	{
		Arena.Load();
		Hero h = Arena.hero;
		Hero e = Arena.Enemy(new Vector3(5.3f, 0.5f, 12));
		Engine.Run(3.1f);   // its colliders are on
		e.hero_trans.position = new Vector3(5.3f, 0.5f, 12);
		h.hero.curweapon = 2;
		h.hero.WeaponPrepare = 2;
		h.oneAtack();
		Assert.True(h.curweapon_go.GetComponent<Animator>().GetBool("Fire"));
		GameObject decal = Arena.Child(e, "decal(Clone)");
		Assert.NotNull(decal);
		Assert.Equal(11.7f, decal.transform.position.z, 2);   // on the body's near face
		Assert.True(e.hero_body.velocity.z > 0);
	}

	[Fact]
	public void BlockButtonBlocksAndRefillsEnergyFaster()
	{
		Arena.Load();
		Hero h = Arena.hero;
		GameObject repare = Arena.Child(h, "energyrepare");
		Assert.False(repare.activeSelf);
		Arena.Touch(Arena.touch(3, 0.875f, 0.65f));
		h.half = 50;
		Engine.Run(1f);
		Assert.True(h.block);
		Assert.Equal(1f, h.hero_anim.GetLayerWeight(6));
		Assert.True(repare.activeSelf);
		Assert.InRange(h.half, 53.5f, 54.5f);   // 0.4 each 100 ms
		Arena.Touch();
		Engine.Run(1f);
		Assert.False(h.block);
		Assert.Equal(0f, h.hero_anim.GetLayerWeight(6));
		Assert.False(repare.activeSelf);
		Assert.InRange(h.half, 54f, 55.2f);   // 0.07 each 100 ms
	}

	[Fact]
	public void SwipeTurnsTheHeroInSlowTimeAndLettingGoFindsTheNearestEnemy()
	{
		Arena.Load();
		Hero h = Arena.hero;
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 7.2f));
		Engine.Run(3.1f);
		e.hero_trans.position = new Vector3(5, 0.5f, 7.2f);
		Quaternion before = h.hero_trans.rotation;
		Arena.Touch(Arena.touch(4, 0.5f, 0.7f));
		Engine.Frame(0.02f);
		Arena.Touch(Arena.touch(4, 0.52f, 0.7f));
		Engine.Frame(0.02f);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(h.rotatehint.activeSelf);
		Assert.True(Quaternion.Angle(before, h.hero_trans.rotation) > 5);
		Arena.Touch();
		Engine.Frame(0.02f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(h.rotatehint.activeSelf);
		Assert.Same(e.gameObject, h.curenemy);
	}

	[Fact]
	public void EnergyBarFollowsTheEnergyAndRedFogShowsBelow20()
	{
		Arena.Load();
		Hero h = Arena.hero;
		RectTransform bar = GameObject.Find("begun").GetComponent<RectTransform>();
		UnityEngine.UI.Image fog = GameObject.Find("lowenergyfog").GetComponent<UnityEngine.UI.Image>();
		h.half = 30;
		Engine.Run(0.5f);
		Assert.Equal(h.half / 100f, bar.anchorMin.y, 4);
		Assert.Equal(0f, fog.color.a);
		h.half = 10;
		Engine.Run(0.1f);
		Assert.True(h.half > 10);
		Assert.Equal((1 - h.half / 20) * 0.3f, fog.color.a, 3);
	}
}
