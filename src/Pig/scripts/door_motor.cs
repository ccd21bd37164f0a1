/*
 * Plays a door's opening animation when the hero enters a nearby grid square and stops animating
 * it when the hero leaves. Awake caches the Animator, finds View_Cam and Stock by name, creates
 * vars.mainEv if it is absent and waits for onHeroLoad. That handler records the door's square and
 * subscribes to the Hero's square events. A door opens only while the shared vars.enemycount is
 * below 2, and each opening adds one to it.
 */
using UnityEngine;

public class door_motor : myMonoBehaviour {
	private Animator door_anim;
	private Transform door_trans;
	private Transform cam;

	private Vector2 mysq;
	private Stock st;
	private Hero h;


	public void pasteHero(){
		// The offset (0.8, 0, 0.2) is rotated into the door's frame and subtracted from its
		// position, then pinned at height 0.5; the rotation faces opposite the door.
		Vector3 hp = door_trans.position-  door_trans.rotation*new Vector3(0.8f,0f,0.2f);
		hp.y = 0.5f;
		st.getHero(hp, door_trans.rotation*Quaternion.Euler(0f,180f,0f));
	}



	//Эвенты

	public void onEnterSquare(Vector2 sq){
		// A squared distance of at most 2 accepts the door's square and its eight neighbours:
		// (3,3) against (4,4) gives 2 and passes, but (5,3) gives 4 and is ignored.
		if((mysq - sq).sqrMagnitude > 2f ) return;
		if(vars.enemycount<2){
			vars.enemycount++;
			door_anim.enabled = true;
			door_anim.PlayInFixedTime("door1_open1");
		}
	}
	
	public void onLeaveSquare(Vector2 sq){
		if((mysq - sq).sqrMagnitude > 2f ) return;
		door_anim.enabled = false;
	}


	public void mainEv_onHeroLoad(GameObject newhero){
		h = newhero.GetComponent<Hero>();
		mysq = getmysquare();
		if(h!=null){
			h.onEnterSquare +=onEnterSquare;
			h.onLeaveSquare +=onLeaveSquare;
			// Calling the leave handler with the door's own square starts it with the Animator
			// disabled.
			onLeaveSquare(mysq);
		}
	}

	void Awake () {

		door_anim = gameObject.GetComponent<Animator>();
		door_trans = gameObject.GetComponent<Transform>();

		cam = GameObject.Find("View_Cam").transform;
		st = GameObject.Find("Stock").GetComponent<Stock>();
		if(vars.mainEv==null)vars.mainEv = new GlobalEvents();
		vars.mainEv.onHeroLoad += mainEv_onHeroLoad;
	}

	void OnDestroy () {
		vars.mainEv.onHeroLoad -= mainEv_onHeroLoad;
		if(h!=null){
			h.onEnterSquare -=onEnterSquare;
			h.onLeaveSquare -=onLeaveSquare;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
