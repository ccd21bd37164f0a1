// Helpers of the tests: the arena loaded as the example loads it, and the host's touches.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Arena
{
	public static Hero hero { get { return vars.mainhero_script; } }

	// The arena on a 16:10 screen, its stock filled.
	public static void Load()
	{
		Scenes.Arena(1280, 800);
		Random.InitState(1);
		Engine.Run(1.2f);
	}

	public static Touch touch(int finger, float x, float y)
	{
		return new Touch { fingerId = finger, position = new Vector2(x * Screen.width, y * Screen.height), phase = TouchPhase.Stationary };
	}

	public static void Touch(params Touch[] touches)
	{
		Input.touches = touches;
	}

	public static GameObject Child(Component c, string name)
	{
		foreach (Transform t in c.transform) if (t.name == name) return t.gameObject;
		return null;
	}

	// Swings a sword into the body of that hero, low under its atackplace, as an attack clip would, and back.
	public static void Swing(Hero from, Hero into)
	{
		Transform sword = from.GetComponentInChildren<impact>().transform;
		sword.position = into.hero_trans.position + new Vector3(0, 0.4f, -0.3f);
		Engine.Frame(0.02f);
		sword.localPosition = Vector3.zero;
		Engine.Frame(0.02f);
	}

	// Takes an enemy out of the stock at that place, facing the hero, and lets it start.
	public static Hero Enemy(Vector3 pos)
	{
		GameObject.Find("Stock").GetComponent<Stock>().getHero(pos, Quaternion.LookRotation(hero.hero_trans.position - pos, Vector3.up));
		vars.enemycount++;
		Engine.Frame(0.02f);
		return GameObject.Find("enemy(Clone)").GetComponent<Hero>();
	}
}
