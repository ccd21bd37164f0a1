/*
 * Moves the horse by script from its Animator's speed and rotate parameters in OnAnimatorMove.
 * Each frame it steps forward speed × deltaTime × 2 units, so speed 1 at 0.02 s gives 0.04, with
 * Lerp capping the step at one unit. It turns toward rotate × 270 degrees at rate |rotate| ×
 * deltaTime × 2.
 */
using UnityEngine;

public class horseMotor : MonoBehaviour {
	private Animator horse_anim;
	private Transform horse_trans;

	void OnAnimatorMove(){
		float speed = horse_anim.GetFloat("speed");
		float rotate = horse_anim.GetFloat("rotate");
		Vector3 pos = Vector3.Lerp(horse_trans.position, horse_trans.position + horse_trans.forward, speed * Time.deltaTime *2f );
		horse_trans.position = pos;
		
		float rp = Mathf.Abs(rotate) * 270;
		if(rotate<0)rp=-rp;
		Quaternion r = Quaternion.Lerp(horse_trans.rotation, horse_trans.rotation*Quaternion.Euler(0, rp, 0), Mathf.Abs(rotate) * Time.deltaTime *2f );
		horse_trans.rotation = r;
	}
	// Use this for initialization
	void Start () {
		horse_anim = gameObject.GetComponent<Animator>();
		horse_trans = gameObject.GetComponent<Transform>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
