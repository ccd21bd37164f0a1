/*
 * Arrow that sticks when it hits a body, damages the hero, and removes itself on a timer, taking
 * the object held in root with it.
 */
using System;
using UnityEngine;

public class arrow : myMonoBehaviour {
	
	[NonSerialized]
	private bool join;
	
	void OnTriggerEnter (Collider other) {
		if(!vars.loaded)return;
		// Once the arrow has hit a Rigidbody, all later triggers are ignored.
		if(join)return;
		GameObject col = other.gameObject;
		{
		Rigidbody r=col.GetComponent<Rigidbody>();
		if(r!=null)
		{
			join=true;Rigidbody mybody=gameObject.GetComponent<Rigidbody>();
			// Freezing X movement and Y rotation, together with high mass and drag, keeps the
			// arrow from drifting after the hit.
			mybody.constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY;	
			mybody.mass=150;mybody.drag=2; mybody.angularDrag=10;
		}
		if(col.tag=="Platform")return;
		// Platforms are skipped. A Hero on the hit object or any of its parents loses 3 from half.
		Hero h=col.GetComponentInParent<Hero>();if(h==null)return;
		h.half-=3;
		}
	}
	[NonSerialized]
	public GameObject root;
	/// <summary>
	/// Stops its own timer so it runs once, then removes this object's FixedJoint and the root
	/// object.
	/// </summary>
	public void ontimer1(){
		    gettimer(1).enabled_=false;
			GameObject.Destroy(gameObject.GetComponent<FixedJoint>());
			GameObject.Destroy(root);
	}

	// Use this for initialization
	void Start () 
	{
		// The timer starts once, so ontimer1 fires 8000 timer units after Start.
		gettimer(1).interval=8000;
		gettimer(1).enabled_=true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
