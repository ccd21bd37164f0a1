using UnityEngine;

// Added to a killed enemy: the body goes a few seconds later, and a door may bring the next one.
public class SelfDelete : myMonoBehaviour {

	public void ontimer1(){
		gettimer(1).enabled_ = false;
		vars.enemycount--;
		Destroy(gameObject);
	}

	void Start () {
		gettimer(1).interval = 5000;
		gettimer(1).enabled_ = true;
	}
}
