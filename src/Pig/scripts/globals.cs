/*
 * Holds state shared between scripts: heroCtrl bundles control values for a hero, GlobalEvents
 * carries the hero-load event, and the static vars class keeps that event hub, the main hero, UI,
 * counters and touch-tracking fields. The door and pig motors create vars.mainEv on first use and
 * subscribe to onHeroLoad, which HeroLoaded raises.
 */
using UnityEngine;

public struct heroCtrl{
	public float speed;
	public float rotate;
	public float headrotate;
	public bool crouch;
	public int WeaponPrepare;
	public int oldWeaponPrepare;
	public int curweapon;
	public float wLeft;
	public float wUp;
	public int impact;
	public bool fire;
	public bool manevr1;
}

public class GlobalEvents{
	public delegate void onHeroLoadMethod(GameObject newhero);
	public event onHeroLoadMethod onHeroLoad;

	public void HeroLoaded(GameObject newhero){
		if(onHeroLoad != null) onHeroLoad(newhero);
	}
}

public static class vars{
	public static GlobalEvents mainEv;
	public static GameObject mainhero;
	public static Hero mainhero_script;
	public static UI ui;
	public static bool loaded;
	public static int enemycount;
	public static int curhint;
	public static float screenaspect;
	public static int swipefingerid;
	public static int joysticfingerid;
	public static int firejoysticfingerid;
	public static int blockjoysticfingerid;
	public static Vector2 swipestart;
	public static Quaternion rotstart;
}
