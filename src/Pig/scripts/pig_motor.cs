/*
 * Drives a pig from its Animator parameters and switches its animation on or off by the hero's
 * grid position. Awake randomises the offset parameter and layer-1 weight and subscribes to
 * vars.mainEv.onHeroLoad; the handler records the pig's square and hooks the Hero's square events.
 * OnAnimatorMove steps forward speed × deltaTime × 0.5 units, so speed 2 at 0.02 s gives 0.02. It
 * turns toward rotate × 270 degrees.
 */
using UnityEngine;

public class pig_motor : myMonoBehaviour {
	private Animator pig_anim;
	private Transform pig_trans;
	private Transform cam;
	private Vector2 mysq;
	private Hero h;

	void OnTriggerEnter(Collider other){
		// Any trigger contact sets layer 1 to full weight.
		pig_anim.SetLayerWeight(1, 1.0f);
	}

	void OnAnimatorMove(){
		float speed = pig_anim.GetFloat("speed");
		float rotate = pig_anim.GetFloat("rotate");
		Vector3 pos = Vector3.Lerp(pig_trans.position, pig_trans.position + pig_trans.forward, speed * Time.deltaTime *0.5f );
		pig_trans.position = pos;
		
		float rp = Mathf.Abs(rotate) * 270;
		if(rotate<0)rp=-rp;
		Quaternion r = Quaternion.Lerp(pig_trans.rotation, pig_trans.rotation*Quaternion.Euler(0, rp, 0), Mathf.Abs(rotate) * Time.deltaTime *2f );
		pig_trans.rotation = r;
	}


	//Эвенты
	public void onEnterSquare(Vector2 sq){
		Vector2 v = mysq - sq;
		// A squared distance of at most 4 accepts offsets such as (2,0) or (1,1) but not (2,1),
		// which gives 5.
		if(v.sqrMagnitude > 4f) return;
		pig_anim.enabled = true;
		float Ow = pig_anim.GetLayerWeight(1);
		// Each entry moves the layer-1 weight 30% of the way toward a random value in 0.3..1.
		pig_anim.SetLayerWeight(1, Mathf.Lerp(Ow, Random.Range(0.3f,1f),0.3f));
	}
	
	public void onLeaveSquare(Vector2 sq){
		if((mysq - sq).sqrMagnitude > 4f ) return;
		pig_anim.enabled = false;
	}


	void Awake () {
		pig_anim = gameObject.GetComponent<Animator>();
		pig_trans = gameObject.GetComponent<Transform>();
		pig_anim.SetFloat("offset",Random.Range(0f,1f));
		cam = GameObject.Find("View_Cam").transform;
		float Ow = pig_anim.GetLayerWeight(1);
		pig_anim.SetLayerWeight(1, Mathf.Lerp(Ow, Random.Range(0.3f,1f),0.3f));
		if(vars.mainEv==null)vars.mainEv = new GlobalEvents();
		vars.mainEv.onHeroLoad += mainEv_onHeroLoad;
	}

	public void mainEv_onHeroLoad(GameObject newhero){
		h = newhero.GetComponent<Hero>();
		mysq = getmysquare();
		if(h!=null){
			h.onEnterSquare +=onEnterSquare;
			h.onLeaveSquare +=onLeaveSquare;
			onLeaveSquare(mysq);
		}
	}

	void OnDestroy(){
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
