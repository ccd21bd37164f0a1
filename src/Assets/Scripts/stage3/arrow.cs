using System;
using UnityEngine;

public class arrow : myMonoBehaviour {
	
	[NonSerialized]
	private bool join;
	
	void OnTriggerEnter (Collider other) {
		if(!vars.loaded)return;
		if(join)return;
		GameObject col = other.gameObject;
		{
		Rigidbody r=col.GetComponent<Rigidbody>();
		if(r!=null)
		{
			join=true;Rigidbody r3=gameObject.GetComponent<Rigidbody>();
			r3.constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY;	
			r3.mass=150;r3.drag=2; r3.angularDrag=10;
		}
		if(col.tag=="Platform")return;
		Hero h=col.GetComponentInParent<Hero>();if(h==null)return;
		h.half-=3;
		}
	}
	[NonSerialized]
	public GameObject root;
	public void ontimer1(){
		    gettimer(1).enabled_=false;
			GameObject.Destroy(gameObject.GetComponent<FixedJoint>());
			GameObject.Destroy(root);
	}

	// Use this for initialization
	void Start () 
	{
		gettimer(1).interval=8000;
		gettimer(1).enabled_=true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
