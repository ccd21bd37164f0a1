// The customisation screen, driven by GUI clicks.
using UnityEngine;
using Xunit;

public class CustomisationTests
{
	static GameObject character;
	static ChangeBody body { get { return character.GetComponent<ChangeBody>(); } }

	static void Load()
	{
		character = Scenes.Customisation(1280, 800);
		Engine.Frame(0.02f);
	}

	// Clicks the nth button drawn last frame with that text, and runs a frame.
	static void Click(string text, int nth = 0)
	{
		foreach (var c in GUI.drawn)
			if (c.kind == "Button" && c.text == text && nth-- == 0)
			{
				GUI.Click(c.rect.center);
				Engine.Frame(0.02f);
				return;
			}
		Assert.Fail("no button " + text);
	}

	static bool Drawn(string kind, string text)
	{
		return GUI.drawn.Exists(c => c.kind == kind && c.text == text);
	}

	// The piece of that renderer's name on the character, and that its bone is the character's.
	static SkinnedMeshRenderer Worn(string name)
	{
		foreach (SkinnedMeshRenderer r in character.GetComponentsInChildren<SkinnedMeshRenderer>())
			if (r.name == name)
			{
				Assert.Same(Arena.Child(character.transform, "Hips").transform, r.bones[0]);
				return r;
			}
		return null;
	}

	[Fact]
	public void TabsSwitchTheMenu()
	{
		Load();
		Assert.True(Drawn("Box", "BODY"));
		Click("Armor");
		Assert.True(Drawn("Box", "Armor"));
		Assert.False(Drawn("Box", "BODY"));
		Click("Weapons");
		Assert.True(Drawn("Button", "Off Hand"));
		Click("Body");
		Assert.True(Drawn("Box", "BODY"));
	}

	[Fact]
	public void GenderSwitchesTheBodyMeshesAndAColourColoursThem()
	{
		Load();
		Click("2");
		Assert.Equal(body.bodyColors[2], body.Mesh_male_torso.GetComponent<Renderer>().material.GetColor("_Color"));
		Click("female");
		Assert.True(body.Mesh_female_head.activeSelf);
		Assert.False(body.Mesh_male_head.activeSelf);
		Click("1");
		Assert.Equal(body.bodyColors[1], body.Mesh_female_legs.GetComponent<Renderer>().materials[1].GetColor("_Color"));
		Click("skeletal");
		Assert.True(body.Mesh_skeleton_torso.activeSelf);
		Assert.False(body.Mesh_female_head.activeSelf);
	}

	[Fact]
	public void FaceAndEyeTextures()
	{
		Load();
		Click("Face");
		Click("1");
		Assert.Same(body.MaleHeadTexture[1], body.Mesh_male_head.GetComponent<Renderer>().material.mainTexture);
		Click("1", 1);
		Assert.Same(body.EyeTextures[1], body.Eyes.GetComponent<Renderer>().material.mainTexture);
		body.FemaleHeadTexture = new[] { body.FemaleHeadTexture[0] };   // fewer female faces than male ones
		Click("1");
		Click("0", 1);   // the eye buttons are still drawn
		Assert.Same(body.EyeTextures[0], body.Eyes.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void HairAndFacialHairGoOnTheBonesAndTakeTheirColours()
	{
		Load();
		Click("Hair");
		Assert.True(Drawn("Box", "Facial Hair"));
		Click("1");
		Click("0", 2);   // hair colour 0
		Assert.Equal(body.HairColor[0], Worn("NewHair1").material.GetColor("_Color"));
		Click("0");
		Assert.Null(Worn("NewHair1"));
		Assert.NotNull(Worn("NewHair0"));
		Click("1", 1);   // a beard
		Assert.NotNull(Worn("NewBeard1"));
		Click("Gender");
		Click("female");
		Click("Hair");
		Assert.False(Drawn("Box", "Facial Hair"));
	}

	[Fact]
	public void ArmourGoesOnTheBonesReplacesTheLastAndHidesTheBodyUnderIt()
	{
		Load();
		Click("Armor");
		Click("Helm");
		Click("1");
		Assert.NotNull(Worn("Helm1_mesh"));
		Click("0");
		Assert.Null(Worn("Helm1_mesh"));
		Assert.NotNull(Worn("Helm0_mesh"));
		Click("Chest");
		Click("1");
		Assert.False(body.Mesh_male_torso.activeSelf);
		Assert.True(body.Mesh_male_arms.activeSelf);
		Click("Gloves");
		Click("1");
		Assert.False(body.Mesh_male_hands.activeSelf);
		Click("Pants");
		Click("1");
		Assert.False(body.Mesh_male_legs.activeSelf);
		Assert.NotNull(Worn("Pants1_mesh"));
	}

	[Fact]
	public void ArmourOfTwoPartsComesOffWhole()
	{
		Load();
		ChangeArmor a = character.GetComponent<ChangeArmor>();
		string[] slots = { "Helm", "Chest", "Shoulders", "Gloves", "Pants", "Belt", "Boots" };
		GameObject[] twoparts = { a.Helm[1], a.Chest[1], a.Should[1], a.Gloves[1], a.Pants[1], a.Belt[1], a.Boots[1] };
		Click("Armor");
		for (int k = 0; k < slots.Length; k++)
		{
			SkinnedMeshRenderer first = twoparts[k].GetComponentInChildren<SkinnedMeshRenderer>();
			GameObject second = new GameObject(first.name + "2");
			second.transform.parent = twoparts[k].transform;
			second.AddComponent<SkinnedMeshRenderer>().bones = first.bones;
			Click(slots[k]);
			Click("1");
			Assert.NotNull(Worn(first.name));
			Assert.NotNull(Worn(first.name + "2"));
			Click("0");
			Assert.Null(Worn(first.name));
			Assert.Null(Worn(first.name + "2"));
		}
	}

	[Fact]
	public void FemaleArmourSlots()
	{
		Load();
		Click("female");
		Click("Armor");
		Click("Chest_F");
		Click("1");
		Assert.False(body.Mesh_female_torso.activeSelf);
		Assert.True(body.Mesh_female_neck.activeSelf);
		Assert.NotNull(Worn("Chest_f1_mesh"));
		Click("Pants_F");
		Click("1");
		Assert.False(body.Mesh_female_legs.activeSelf);
	}

	[Fact]
	public void WeaponsGoUnderTheirHandAndTwoHandedClearsTheOffHand()
	{
		Load();
		ChangeWeapon w = character.GetComponent<ChangeWeapon>();
		Click("Weapons");
		Click("1");
		Click("0");
		Assert.Equal(1, w.RhandParent.transform.childCount);
		Assert.Equal("Sword0(Clone)", w.RhandParent.transform.GetChild(0).name);
		Click("Off Hand");
		Click("1");
		Assert.Equal("Dagger1(Clone)", w.LhandParent.transform.GetChild(0).name);
		Click("Shields");
		Click("0");
		Assert.Equal("Shield0(Clone)", w.ShieldParent.transform.GetChild(0).name);
		Click("2h");
		Click("1");
		Assert.Equal(0, w.LhandParent.transform.childCount);
		Assert.Equal(1, w.RhandParent.transform.childCount);
		Assert.Equal("Axe1(Clone)", w.RhandParent.transform.GetChild(0).name);
	}
}
