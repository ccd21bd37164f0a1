/*
 * Turret that repeatedly shoots arrows at the main hero, driven by timer 1.
 */
using System;
using UnityEngine;

public class bow : myMonoBehaviour {
	
	public void ontimer1(){
		gettimer(1).enabled_=false;
		// The integer Random.Range excludes its upper bound, so the aim point is 1 or 2 units
		// above the hero.
		me.LookAt(vars.mainhero_script.hero_trans.position+Vector3.up*(1+UnityEngine.Random.Range(0,2)));
		Vector3 point=me.position+me.rotation*new Vector3(-0.03f,-0.03f,0.8f);
		GameObject newarrow = (GameObject)Instantiate(Resources.Load("предметы с RB/стрела"), point , me.rotation);
		// Handing root to the arrow lets the arrow's own timer destroy the whole spawned object.
		newarrow.GetComponentInChildren<arrow>().root=newarrow;
		Rigidbody r=newarrow.GetComponentInChildren<Rigidbody>();
		// Pushes the arrow along its local backward direction with a force from 10000 to 13999.
		r.AddRelativeForce(-Vector3.forward*(10000+UnityEngine.Random.Range(0,4000)));
		gettimer(1).enabled_=true;
    }
	private Transform me;
	void Awake () {	
		me=gameObject.GetComponent<Transform>();
	}
	void Start () {
        // Each bow draws its own interval once, between 8000 and 10999 timer units.
        gettimer(1).interval=7000+UnityEngine.Random.Range(1000,4000);
		gettimer(1).enabled_=true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
