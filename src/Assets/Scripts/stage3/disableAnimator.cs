/*
 * Plays numbered Animator clips at half time scale. While the animator is off, timer 1 eases this
 * transform back to its local origin.
 */
using UnityEngine;

public class disableAnimator : myMonoBehaviour {
	
	public Animator anim;
	public void ontimer1(){
		gettimer(1).enabled_=false;
		if(!anim.enabled){
			// Each tick, set to 100 units in Start, moves 5% of the remaining offset, so the gap
			// shrinks geometrically.
			me.localPosition=Vector3.Lerp(me.localPosition,Vector3.zero,0.05f);
			me.localRotation=Quaternion.Lerp(me.localRotation,Quaternion.identity,0.05f);
		}
		// The timer restarts while the position is more than about 1.41 units off (squared
		// magnitude over 2) or the rotation is more than 1 degree off.
		if(me.localPosition.sqrMagnitude>2 || Quaternion.Angle(me.localRotation,Quaternion.identity)>1)
		gettimer(1).enabled_=true;
    }
	
	private Transform me;
	void Start () {
		anim=gameObject.GetComponent<Animator>();
		me=gameObject.GetComponent<Transform>();
		disableAnim();
		gettimer(1).interval=100;gettimer(1).enabled_=true;
	}
	
	public void playClip(int num){
		if(anim.enabled)return;
		vars.ui.finishrotate();
		anim.SetInteger("clip",num);
		anim.enabled=true;
		// Time.timeScale is global, so this slows every scaled-time system until disableAnim sets
		// it back to 1.
		Time.timeScale=0.5f;
		gettimer(1).enabled_=false;
	}
	public void disableAnim(){
		anim.SetInteger("clip",0);
		Time.timeScale=1;
		anim.enabled=false;
		if(vars.ui!=null)vars.ui.finishrotate();
		// Restarting the timer resumes the easing back toward the origin.
		gettimer(1).enabled_=true;
}
	// Update is called once per frame
	void Update () {		
	}
	void FixedUpdate(){
	}
}
