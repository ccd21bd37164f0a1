// The camera, the health bars, the animals and the clips' events.
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void CameraFollowsBehindTheHeroAndStopsAtWalls()
	{
		Arena.Load();
		Transform camnull = GameObject.Find("View_Cam_null").transform;
		Arena.hero.hero_trans.position = new Vector3(5, 0.5f, 15);
		// Gives the following camera time to settle.
		Engine.Run(4f);
		// The camera settles 1.9 m above and 3.2 m behind the hero along -z, pitched 5 degrees
		// down.
		Assert.True(Vector3.Distance(camnull.position, new Vector3(5, 2.4f, 11.8f)) < 0.3f);
		Assert.True(Quaternion.Angle(camnull.rotation, Quaternion.Euler(5, 0, 0)) < 1);
		GameObject wall = new GameObject("wall");
		wall.transform.position = new Vector3(5, 1.5f, 13);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 3, 0.5f);
		Engine.Frame(0.02f);
		// The wall spans z 12.75 to 13.25 between hero and camera, so within one frame the camera
		// moves to 13.25, the face toward the hero.
		Assert.Equal(13.25f, camnull.position.z, 2);
	}

	[Fact]
	public void CameraClipPlaysAtHalfSpeedAndEasesBack()
	{
		Arena.Load();
		GameObject cam = GameObject.Find("View_Cam");
		disableAnimator d = cam.GetComponent<disableAnimator>();
		d.playClip(2);
		Assert.True(d.anim.enabled);
		Assert.Equal(2, d.anim.GetInteger("clip"));
		// The clip runs with the game at half speed; disableAnim restores 1.
		Assert.Equal(0.5f, Time.timeScale);
		cam.transform.localPosition = new Vector3(0, 1, 3);   // where the clip left it
		d.disableAnim();
		Assert.False(d.anim.enabled);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(1f);
		// It eases back: the offset of about 3.16 left by the clip is under 2.2 a second later.
		Assert.True(cam.transform.localPosition.magnitude < 2.2f);
	}

	[Fact]
	public void EnemyHealthBarShowsItsEnergyAndFacesTheCameraAndTheHeroHasNone()
	{
		Arena.Load();
		// Only enemies carry a health bar.
		Assert.Null(Arena.hero.GetComponentInChildren<Bilboard>());
		Hero e = Arena.Enemy(new Vector3(5, 0.5f, 9));
		Bilboard bar = e.GetComponentInChildren<Bilboard>();
		e.half = 40;
		Engine.Run(0.2f);
		// The bar's width is energy over 100: 40 fills 0.4.
		Assert.Equal(0.4f, bar.halfimg.anchorMax.x, 3);
		// The bar takes the camera's rotation.
		Assert.True(Quaternion.Angle(bar.transform.rotation, GameObject.Find("View_Cam").transform.rotation) < 0.1f);
	}

	[Fact]
	public void PigWakesWithinTwoSquaresSleepsWhenLeftAndStartsAtATouch()
	{
		Arena.Load();
		Animator pig = GameObject.Find("pig").GetComponent<Animator>();
		Engine.Run(1f);
		Assert.False(pig.enabled);   // three squares off
		// (25, 15) is square (2, 1); the 2.1 s runs let the hero's square check happen before the
		// pig reacts.
		Arena.hero.hero_trans.position = new Vector3(25, 0.5f, 15);
		Engine.Run(2.1f);
		Assert.True(pig.enabled);
		Arena.hero.hero_trans.position = new Vector3(-5, 0.5f, 5);
		// From square (-1, 0) the pig sleeps, with its Animator disabled.
		Engine.Run(2.1f);
		Assert.False(pig.enabled);
		Arena.hero.hero_trans.position = new Vector3(35, 0.5f, 5);
		// A single frame, shorter than the square check, is enough for the touch to raise layer 1
		// to full weight.
		Engine.Frame(0.02f);
		Assert.Equal(1f, pig.GetLayerWeight(1));
	}

	[Fact]
	public void PigAndHorseMoveByTheirAnimatorsSpeedAndTurn()
	{
		Arena.Load();
		Transform horse = GameObject.Find("horse").transform;
		Animator a = horse.GetComponent<Animator>();
		Vector3 start = horse.position;
		a.SetFloat("speed", 1);
		Engine.Run(1f);
		// Speed 1 carries the horse forward along +z by more than 0.5 m in 1 s.
		Assert.True(horse.position.z - start.z > 0.5f);
		a.SetFloat("rotate", 0.5f);
		Engine.Run(0.5f);
		// Rotate 0.5 turns it more than 10 degrees in half a second.
		Assert.True(horse.rotation.eulerAngles.y > 10);
		Arena.hero.hero_trans.position = new Vector3(25, 0.5f, 5);
		// The pig must be woken first, since its Animator is disabled while asleep.
		Engine.Run(2.1f);
		Transform pig = GameObject.Find("pig").transform;
		Vector3 p = pig.position;
		pig.GetComponent<Animator>().SetFloat("speed", 1);
		Engine.Run(1f);
		Assert.True(pig.position.z - p.z > 0.2f);
	}

	[Fact]
	public void ClipEventsPlayTheirSoundsAndFade()
	{
		Arena.Load();
		GameObject gun = Arena.hero.curweapon_go;
		AudioSource src = gun.GetComponent<AudioSource>();
		gun.SendMessage("soundFireMid");
		// The mid-fire event loops fire0; the stop event swaps in fire1 and ends the loop.
		Assert.True(src.isPlaying && src.loop);
		Assert.Equal("fire0", src.clip.name);
		gun.SendMessage("soundFireStop");
		Assert.False(src.loop);
		Assert.Equal("fire1", src.clip.name);
		Arena.hero.SendMessage("soundImpact");
		Assert.Equal("hit0", Arena.hero.GetComponent<AudioSource>().clip.name);
		Assert.True(Arena.hero.GetComponent<AudioSource>().isPlaying);
		GameObject fade = GameObject.Find("fade");
		fade.SendMessage("fade");
		Engine.Frame(0.02f);
		// The fade object destroys itself after its fade.
		Assert.False(fade);
	}
}
