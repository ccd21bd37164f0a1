using UnityEngine;

// Added to the killed hero: a few seconds later the hero is back at the start.
public class ReloadHero : myMonoBehaviour {

	public void ontimer1(){
		gettimer(1).enabled_ = false;
		Hero h = gameObject.GetComponent<Hero>();
		h.half = 100;
		h.dead = false;
		gameObject.GetComponent<RagdollHelper>().ragdolled = false;
		h.atackplace.SetActive(true);
		transform.position = GameObject.Find("StartPoint").transform.position;
		Destroy(this);
	}

	void Start () {
		gettimer(1).interval = 3000;
		gettimer(1).enabled_ = true;
	}
}
