// The start: loads the arena, plays a short touch script on it, then the customisation screen.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Read from vars.mainhero_script on each use, so it follows the hero the current scene
	/// registered; Scenes.Reset sets that field to null.
	/// </summary>
	static Hero hero { get { return vars.mainhero_script; } }

	/// <summary>
	/// Takes x and y as fractions of the screen and scales them to pixels with the current Screen
	/// size; on 1280x800, (0.175, 0.4) becomes (224, 320).
	/// </summary>
	static Touch touch(int finger, float x, float y, TouchPhase phase)
	{
		return new Touch { fingerId = finger, position = new Vector2(x * Screen.width, y * Screen.height), phase = phase };
	}

	static void say(string step)
	{
		Stock st = GameObject.Find("Stock").GetComponent<Stock>();
		// Prints one aligned row per step: energy to one decimal, speed and the weight of animator
		// layer 3 to two, then the block flag, vars.enemycount and how many enemies wait in the
		// stock.
		Console.WriteLine("{0,-34} energy {1,5:F1}  speed {2:F2}  attack layer {3:F2}  block {4}  enemies out {5}, in stock {6}",
			step, hero.half, hero.hero.speed, hero.hero_anim.GetLayerWeight(3), hero.block, vars.enemycount, st.herocnt);
	}

	static void Main()
	{
		Console.WriteLine("== arena, 1280x800 (16:10)");
		Scenes.Arena(1280, 800);
		Engine.Run(2);
		say("loaded: " + vars.loaded + ", layout " + vars.ui.cur_template.name);
		Input.touches = new[] { touch(1, 0.175f, 0.4f, TouchPhase.Moved) };
		Engine.Run(1);
		say("left joystick forward");
		Input.touches = new Touch[0];
		Engine.Run(0.5f);
		say("joystick let go");
		Input.touches = new[] { touch(2, 0.86f, 0.3f, TouchPhase.Stationary) };
		Engine.Run(0.5f);
		say("fire joystick");
		// The animator plays no clips, so the events an attack clip would fire are sent here by
		// hand before the touch is lifted.
		hero.SendMessage("releaseatack");
		hero.SendMessage("resetatacknum");
		Input.touches = new Touch[0];
		Engine.Run(0.5f);
		say("clip events release the attack");
		Input.touches = new[] { touch(3, 0.875f, 0.65f, TouchPhase.Stationary) };
		Engine.Run(1);
		say("block button");
		Input.touches = new Touch[0];
		Engine.Run(0.5f);
		say("block let go");
		// A swipe is two single 0.02 s frames with one finger id: Began at 0.4 of the width, then
		// Moved to 0.6, that is 512 to 768 px on this screen.
		Input.touches = new[] { touch(4, 0.4f, 0.7f, TouchPhase.Began) };
		Engine.Frame(0.02f);
		Input.touches = new[] { touch(4, 0.6f, 0.7f, TouchPhase.Moved) };
		Engine.Frame(0.02f);
		Console.WriteLine("swipe: hero turned to {0:F0} deg, time scale {1}", hero.hero_trans.rotation.eulerAngles.y, Time.timeScale);
		Input.touches = new Touch[0];
		Engine.Frame(0.02f);
		say("swipe let go, time scale " + Time.timeScale);
		GameObject door = GameObject.Find("door");
		Engine.Run(2.5f);
		say("door open: " + door.GetComponent<Animator>().enabled);
		// pasteHero is the door clip's event, sent by hand for the same reason as the attack
		// events above.
		door.SendMessage("pasteHero");
		Engine.Run(4);
		say("door clip placed an enemy");

		Console.WriteLine("== customisation screen");
		Scenes.Customisation(1280, 800);
		// One frame first, so GUI.drawn holds the buttons that click looks up.
		Engine.Frame(0.02f);
		click("Armor", "Armor");
		click("Armor", "Helm");
		click("Armor", "1");
		Console.WriteLine("helm on: " + (GameObject.Find("Helm1_mesh") != null));
		click("Body", "Body");
		click("Body", "female");
		Console.WriteLine("female head on: " + GameObject.Find("female_head").activeSelf);
		click("Weapons", "Weapons");
		click("Weapons", "1");
		Console.WriteLine("right hand holds: " + GameObject.Find("RhandParent").transform.GetChild(0).name);
		foreach (var c in GUI.drawn) Console.WriteLine("  {0,-6} {1,-24} {2}", c.kind, c.rect, c.text);
	}

	// Clicks the control drawn last frame with that text, and runs a frame.
	static void click(string tab, string text)
	{
		// Searched from the end, so when several buttons share the text the last one drawn is
		// clicked.
		for (int i = GUI.drawn.Count - 1; i >= 0; i--)
			if (GUI.drawn[i].kind == "Button" && GUI.drawn[i].text == text)
			{
				// GUI.Click only records the point; the frame run next lets Button return true for
				// the rect that contains it.
				GUI.Click(GUI.drawn[i].rect.center);
				Engine.Frame(0.02f);
				Console.WriteLine("{0} tab: clicked {1}", tab, text);
				return;
			}
		Console.WriteLine("{0} tab: no {1}", tab, text);
	}
}
