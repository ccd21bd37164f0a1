// The two scenes that Unity would load from scene files and prefabs, built in code on the engine
// stand-in in their plainest working form (see ../shared/scenes.md). The art is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Parents the object before setting localPosition, so pos is relative to the parent when one
	/// is given and a world position otherwise.
	/// </summary>
	static GameObject obj(string name, GameObject parent, Vector3 pos, params Type[] comps)
	{
		GameObject g = new GameObject(name, comps);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = pos;
		return g;
	}

	/// <summary>
	/// trigger picks an overlap-only box over a solid one.
	/// </summary>
	static BoxCollider box(GameObject g, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.center = center;
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Puts RectTransform first in the component list, so the object's transform is a RectTransform
	/// and the cast below holds; the four numbers are its anchors in fractions of the parent, e.g.
	/// 0.05, 0.05, 0.3, 0.45 for the joystick.
	/// </summary>
	static RectTransform rect(string name, GameObject parent, float x0, float y0, float x1, float y1, params Type[] comps)
	{
		Type[] all = new Type[comps.Length + 1];
		all[0] = typeof(RectTransform);
		comps.CopyTo(all, 1);
		RectTransform r = (RectTransform)obj(name, parent, Vector3.zero, all).transform;
		r.anchorMin = new Vector2(x0, y0);
		r.anchorMax = new Vector2(x1, y1);
		return r;
	}

	/// <summary>
	/// n clips named name0 to name(n-1); for impact and 4, impact0 to impact3.
	/// </summary>
	static AudioClip[] clips(string name, int n)
	{
		AudioClip[] c = new AudioClip[n];
		for (int i = 0; i < n; i++) c[i] = new AudioClip(name + i, 0.5f);
		return c;
	}

	// A piece of art to dress a body with: a renderer child whose bone is named like the body's.
	static GameObject piece(string name, string renderer)
	{
		GameObject p = new GameObject(name);
		GameObject bone = obj("Hips", p, Vector3.zero);
		SkinnedMeshRenderer r = obj(renderer, p, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
		r.bones = new[] { bone.transform };
		r.sharedMesh = new Mesh(name);
		r.materials = new[] { new Material(name) };
		return p;
	}

	// The hero, and the enemy prefab that Stock copies: the same body under another name.
	static GameObject body(string name, Vector3 pos, GameObject[] places, GameObject decal)
	{
		GameObject g = obj(name, null, pos, typeof(Animator), typeof(Rigidbody), typeof(AudioSource), typeof(NavMeshAgent), typeof(RagdollHelper), typeof(SwitchColliders), typeof(myArmor));
		// Names the first state of layers 0 to 3: idle on layer 0, none on layers 1 and 2, noatack
		// on layer 3, the layer whose weight Program prints as the attack layer.
		g.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("idle", "", "", "noatack");
		// The solid box is 2.8 m tall and centred 0.9 m up, so it spans -0.5 to 2.3 m locally;
		// with the body at y 0.5 its bottom sits at 0, the platform's top.
		box(g, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 2.8f, 0.6f), false);
		GameObject hips = obj("Hips", g, new Vector3(0, 1, 0));
		obj("LeftHand", hips, new Vector3(-0.3f, 0.2f, 0.3f));
		GameObject hand = obj("RightHand", hips, new Vector3(0.3f, 0.2f, 0.3f));
		GameObject atackplace = obj("atackplace", g, new Vector3(0, 1, 0));
		// atackplace goes on layer 9, apart from the default layer 0 of the other parts.
		atackplace.layer = 9;
		box(atackplace, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), false);

		GameObject sword = obj("sword", hand, Vector3.zero, typeof(AudioSource));
		// The sword's trigger runs 1 m forward from the hand, centred 0.5 m out.
		box(sword, new Vector3(0, 0, 0.5f), new Vector3(0.1f, 0.1f, 1f), true);
		impact im = sword.AddComponent<impact>();
		im.root = g;
		im.hero_anim = g.GetComponent<Animator>();
		im.ps = obj("spark", sword, Vector3.zero).AddComponent<ParticleSystem>();
		im.ps2 = obj("blood", sword, Vector3.zero).AddComponent<ParticleSystem>();
		im.source = sword.GetComponent<AudioSource>();
		im.clips = clips("impact", 4);

		GameObject gun = obj("pulemet", g, new Vector3(0.3f, 1.4f, 0.4f), typeof(Animator), typeof(AudioSource));
		gun.AddComponent<weapon>().Clips = clips("fire", 2);
		obj("energyrepare", g, Vector3.zero, typeof(energyrepare));
		obj("shield", g, new Vector3(-0.4f, 1.2f, 0.2f), typeof(MagicShield));
		GameObject bar = obj("healthbar", g, new Vector3(0, 2.2f, 0), typeof(RectTransform));
		bar.AddComponent<Bilboard>().halfimg = rect("halfimg", bar, 0, 0, 1, 1);

		// Hero is added once every child it points at exists, and all its fields are filled before
		// the method returns.
		Hero h = g.AddComponent<Hero>();
		h.atackplace = atackplace;
		h.enemyplaces = places;
		h.Clips = clips("hit", 1);
		h.clips = clips("swing", 1);
		h.curweapon_go = gun;
		h.curweapon_trans = gun.transform;
		h.decal = decal;
		h.face_mat = new Material(name + "_face");
		h.rotatehint = obj("rotatehint", g, Vector3.zero);
		h.enenmy_null = obj("enenmy_null", g, Vector3.zero);
		h.energy = obj("energy", g, Vector3.zero);
		return g;
	}

	// The controls of one screen layout, in fractions of the screen.
	static GameObject template(string name, GameObject canvas)
	{
		GameObject t = rect(name, canvas, 0, 0, 1, 1).gameObject;
		// joy_center's anchors are relative to joystic, so it takes the middle 30% of that box on
		// each axis.
		rect("joy_center", rect("joystic", t, 0.05f, 0.05f, 0.3f, 0.45f).gameObject, 0.35f, 0.35f, 0.65f, 0.65f);
		// fire holds both weapon centres, at the same anchors.
		GameObject fire = rect("fire", t, 0.7f, 0.05f, 0.95f, 0.45f, typeof(Animator)).gameObject;
		rect("center_wep_sword", fire, 0.35f, 0.35f, 0.65f, 0.65f);
		rect("center_wep_pulemet", fire, 0.35f, 0.35f, 0.65f, 0.65f);
		rect("swipewnd", t, 0.3f, 0.5f, 0.7f, 0.95f);
		rect("block", t, 0.8f, 0.55f, 0.95f, 0.75f, typeof(Animator));
		// begun is a strip 2% of the width along the left edge.
		rect("begun", t, 0, 0, 0.02f, 1);
		rect("lowenergyfog", t, 0, 0, 1, 1, typeof(Image));
		rect("context", t, 0.3f, 0.3f, 0.7f, 0.4f, typeof(Animator), typeof(Text));
		// Both weapon icons share one place, inside the fire area.
		rect("weapon_sword", t, 0.75f, 0.1f, 0.9f, 0.4f);
		rect("weapon_pulemet", t, 0.75f, 0.1f, 0.9f, 0.4f);
		return t;
	}

	/// <summary>
	/// Clears the engine and resets the shared fields in vars, so a scene built after another
	/// starts without its hero, UI, enemy count or loaded flag.
	/// </summary>
	public static void Reset()
	{
		Engine.Reset();
		vars.mainEv = null;
		vars.mainhero = null;
		vars.mainhero_script = null;
		vars.ui = null;
		vars.loaded = false;
		vars.enemycount = 0;
		vars.curhint = 0;
		vars.screenaspect = 0;
	}

	// The arena on a screen of that size. The hero stands at StartPoint (5, 0.5, 5), in square (0, 0).
	public static void Arena(int width, int height)
	{
		Reset();
		// The resolution is set before the UI is built; Program picks 1280x800, a 16:10 screen.
		Screen.SetResolution(width, height, false);
		// most[k] is the highest number for kinds[k], and the loop runs to it inclusive: 23 helms,
		// helm_0 to helm_22, and 4 pants, Pants_0 to Pants_3.
		int[] most = { 22, 17, 16, 15, 3, 16, 12 };
		string[] kinds = { "helm_", "Chest_", "Shoulder_", "Gloves_", "Pants_", "Belt_", "Boots_" };
		for (int k = 0; k < kinds.Length; k++)
			for (int n = 0; n <= most[k]; n++) Resources.Put("Armor/" + kinds[k] + n, piece(kinds[k] + n, kinds[k] + n + "_mesh"));
		// Nine face textures, Face_M_0 to Face_M_8.
		for (int n = 0; n < 9; n++) Resources.Put("Face_M/Face_M_" + n, new Texture2D("Face_M_" + n));
		// The arrow is an empty parent with one child that carries the rigidbody, trigger box and
		// arrow script; the child is turned 180 degrees about y, and the parent is stored as a
		// prefab under the path given.
		GameObject arrow = new GameObject("стрела");
		GameObject shaft = obj("arrow", arrow, Vector3.zero, typeof(Rigidbody));
		shaft.transform.localRotation = Quaternion.Euler(0, 180, 0);
		shaft.GetComponent<Rigidbody>().mass = 10;
		box(shaft, Vector3.zero, new Vector3(0.1f, 0.1f, 0.8f), true);
		shaft.AddComponent<arrow>();
		Resources.Put("предметы с RB/стрела", arrow);

		GameObject platform = obj("platform", null, Vector3.zero);
		platform.tag = "Platform";
		// A 1 m thick box centred 0.5 m down, so the floor's top is at y 0 and it reaches 100 m
		// each way from the origin.
		box(platform, new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
		// StartPoint matches where the hero body is placed below, and ReloadHero moves a revived
		// hero back here.
		obj("StartPoint", null, new Vector3(5, 0.5f, 5));
		obj("loadingscreen", null, Vector3.zero);
		// In the 10 m squares of getmysquare the three places lie in (1, 1), (0, 1) and (1, 0).
		GameObject[] places = { obj("enemyplace1", null, new Vector3(10, 0.5f, 10)), obj("enemyplace2", null, new Vector3(0, 0.5f, 10)), obj("enemyplace3", null, new Vector3(10, 0.5f, 0)) };
		// One decal prefab is shared by the enemy and the hero bodies.
		GameObject decal = Engine.Prefab(new GameObject("decal"));

		GameObject camnull = obj("View_Cam_null", null, new Vector3(5, 2.4f, 1.8f), typeof(CamMotor));
		// The camera sits at its holder's origin, so the holder's position is the camera's.
		GameObject cam = obj("View_Cam", camnull, Vector3.zero, typeof(Camera), typeof(Animator), typeof(disableAnimator));
		Stock stock = obj("Stock", null, Vector3.zero).AddComponent<Stock>();
		GameObject enemy = body("enemy", new Vector3(0, 0.5f, 0), places, decal);
		// Every collider of the enemy body, the sword trigger included, is off before it becomes
		// the prefab, so copies Stock makes start with them off; SwitchColliders can turn them
		// back on.
		foreach (Collider c in enemy.GetComponentsInChildren<Collider>()) c.enabled = false;
		stock.enemy = Engine.Prefab(enemy);

		GameObject canvas = obj("canvas", null, Vector3.zero, typeof(RectTransform), typeof(Canvas));
		UI ui = canvas.AddComponent<UI>();
		ui.mycan = canvas.GetComponent<Canvas>();
		ui.title = rect("title", canvas, 0.4f, 0.9f, 0.6f, 1, typeof(Text)).GetComponent<Text>();
		ui.aspect_16_9 = template("aspect_16_9", canvas);
		// Both layouts are built alike; cur_template starts on the 16:9 one whatever the screen's
		// shape.
		ui.aspect_16_10 = template("aspect_16_10", canvas);
		ui.cur_template = ui.aspect_16_9;

		body("hero", new Vector3(5, 0.5f, 5), places, decal);
		// The door stands 10 m along x from the hero, turned -90 degrees about y.
		GameObject door = obj("door", null, new Vector3(15, 0.5f, 5), typeof(Animator));
		door.transform.rotation = Quaternion.Euler(0, -90, 0);
		door.AddComponent<door_motor>();
		obj("pig", null, new Vector3(35, 0.5f, 5), typeof(Animator), typeof(pig_motor));
		// The pig is looked up by name to give it its trigger box, so it must be created just
		// above.
		box(GameObject.Find("pig"), new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.6f, 1f), true);
		obj("horse", null, new Vector3(-5, 0.5f, 5), typeof(Animator), typeof(horseMotor));
		obj("bow", null, new Vector3(5, 3, 25), typeof(bow));
		GameObject fade = obj("fade", null, Vector3.zero);
		fade.AddComponent<Fade>().root = fade;
	}

	static GameObject[] pieces(string folder, params string[] names)
	{
		GameObject[] all = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Hair pieces name their renderer New plus the name, all others the name plus _mesh;
			// so Helm1 gives Helm1_mesh, which Program looks for once the helm is on.
			all[i] = piece(names[i], folder == "Hair" ? "New" + names[i] : names[i] + "_mesh");
			// Every piece is also stored in Resources under folder/name, e.g. Armor/Helm1, which
			// makes it a prefab.
			Resources.Put(folder + "/" + names[i], all[i]);
		}
		return all;
	}

	static GameObject mesh(string name, GameObject parent, int materials)
	{
		// One new material per slot, named name0 onward; female_legs is the only mesh given two.
		GameObject g = obj(name, parent, Vector3.zero, typeof(SkinnedMeshRenderer));
		Material[] m = new Material[materials];
		for (int i = 0; i < materials; i++) m[i] = new Material(name + i);
		g.GetComponent<Renderer>().materials = m;
		return g;
	}

	// The customisation screen: one character with its four menus.
	public static GameObject Customisation(int width, int height)
	{
		Reset();
		Screen.SetResolution(width, height, false);
		// A Hips bone with a right and a left hand under it, the bones the weapon parents hang
		// from.
		GameObject g = obj("character", null, Vector3.zero);
		GameObject hips = obj("Hips", g, new Vector3(0, 1, 0));
		GameObject rhand = obj("RightHand", hips, new Vector3(0.3f, 0.2f, 0.3f));
		GameObject lhand = obj("LeftHand", hips, new Vector3(-0.3f, 0.2f, 0.3f));
		// The two skins are shared by all four menu components.
		GUISkin skin = new GUISkin(), skin2 = new GUISkin();
		Color[] colors = { new Color(1, 0.8f, 0.7f), new Color(0.6f, 0.4f, 0.3f), new Color(0.3f, 0.2f, 0.1f) };

		CharacterCost cost = g.AddComponent<CharacterCost>();
		cost.mySkin = skin;
		cost.mySkin2 = skin2;

		ChangeBody b = g.AddComponent<ChangeBody>();
		b.mySkin = skin;
		b.mySkin2 = skin2;
		b.Mesh_male_head = mesh("male_head", g, 1);
		b.Mesh_male_torso = mesh("male_torso", g, 1);
		b.Mesh_male_arms = mesh("male_arms", g, 1);
		b.Mesh_male_hands = mesh("male_hands", g, 1);
		b.Mesh_male_legs = mesh("male_legs", g, 1);
		b.Mesh_female_head = mesh("female_head", g, 1);
		b.Mesh_female_neck = mesh("female_neck", g, 1);
		b.Mesh_female_torso = mesh("female_torso", g, 1);
		b.Mesh_female_arms = mesh("female_arms", g, 1);
		b.Mesh_female_hands = mesh("female_hands", g, 1);
		b.Mesh_female_legs = mesh("female_legs", g, 2);
		b.Mesh_skeleton_head = mesh("skeleton_head", g, 1);
		b.Mesh_skeleton_torso = mesh("skeleton_torso", g, 1);
		b.Mesh_skeleton_arms = mesh("skeleton_arms", g, 1);
		b.Mesh_skeleton_hands = mesh("skeleton_hands", g, 1);
		b.Mesh_skeleton_legs = mesh("skeleton_legs", g, 1);
		b.Eyes = mesh("Eyes", g, 1);
		b.bodyColors = colors;
		b.HairColor = colors;
		b.FacialHairColor = colors;
		b.MaleHeadTexture = new[] { new Texture2D("male_face0"), new Texture2D("male_face1") };
		b.FemaleHeadTexture = new[] { new Texture2D("female_face0"), new Texture2D("female_face1") };
		b.EyeTextures = new[] { new Texture2D("eyes0"), new Texture2D("eyes1") };
		b.Hair = pieces("Hair", "Hair0", "Hair1");
		// Beards go in the Hair folder too, so their renderers are New plus the name.
		b.FacialHair = pieces("Hair", "Beard0", "Beard1");

		ChangeArmor a = g.AddComponent<ChangeArmor>();
		a.mySkin = skin;
		a.mySkin2 = skin2;
		a.Helm = pieces("Armor", "Helm0", "Helm1");
		a.Chest = pieces("Armor", "Chest0", "Chest1");
		a.ChestFull = pieces("Armor", "ChestFull0", "ChestFull1");
		a.Should = pieces("Armor", "Should0", "Should1");
		a.Gloves = pieces("Armor", "Gloves0", "Gloves1");
		a.Pants = pieces("Armor", "Pants0", "Pants1");
		a.Belt = pieces("Armor", "Belt0", "Belt1");
		a.Boots = pieces("Armor", "Boots0", "Boots1");
		a.Helm_f = pieces("Armor", "Helm_f0", "Helm_f1");
		a.Chest_f = pieces("Armor", "Chest_f0", "Chest_f1");
		a.Chest_f_Full = pieces("Armor", "ChestFull_f0", "ChestFull_f1");
		a.Should_f = pieces("Armor", "Should_f0", "Should_f1");
		a.Gloves_f = pieces("Armor", "Gloves_f0", "Gloves_f1");
		a.Pants_f = pieces("Armor", "Pants_f0", "Pants_f1");
		a.Belt_f = pieces("Armor", "Belt_f0", "Belt_f1");
		a.Boots_f = pieces("Armor", "Boots_f0", "Boots_f1");

		ChangeWeapon w = g.AddComponent<ChangeWeapon>();
		w.mySkin = skin;
		w.mySkin2 = skin2;
		// The right hand gets one parent, the left hand two: one for a left weapon and one 0.1 m
		// along z for a shield.
		w.RhandParent = obj("RhandParent", rhand, Vector3.zero);
		w.LhandParent = obj("LhandParent", lhand, Vector3.zero);
		w.ShieldParent = obj("ShieldParent", lhand, new Vector3(0, 0, 0.1f));
		w.RhandWeapons = pieces("Weapons", "Sword0", "Sword1");
		w.LhandWeapons = pieces("Weapons", "Dagger0", "Dagger1");
		w.LargeWeapons = pieces("Weapons", "Axe0", "Axe1");
		w.ShieldWeapons = pieces("Weapons", "Shield0", "Shield1");
		return g;
	}
}
