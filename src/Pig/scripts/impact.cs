/*
 * Turns a weapon trigger contact into a hit on a Hero. A contact counts only while attacker layer
 * 3 weighs at least 0.8, timer 1 is off and the attack ID is new, so each swing lands once. A
 * shielded target loses shield energy instead. Otherwise, when vars.mainhero is involved, the
 * target reacts, is pushed and loses half, dying at 0.
 */
using UnityEngine;

public class impact : myMonoBehaviour {
	public Animator hero_anim;
	public GameObject root;
	private Transform sword;
	public ParticleSystem ps;
	public ParticleSystem ps2;
	private disableAnimator disanim;
	public AudioClip[] clips;
	public AudioSource source;
	private Hero myHeroscript;
	private int oldatackID=-1;
	/// <summary>
	/// Clears the cooldown that OnTriggerEnter arms with interval 200; while it stays enabled,
	/// every contact is dropped.
	/// </summary>
	public void ontimer1(){
		gettimer(1).enabled_ = false;
	}

	void OnTriggerEnter(Collider other){
		//must be playinig animations

		if(gettimer(1).enabled_) return;

		float ow =hero_anim.GetLayerWeight(3);
		if(ow < 0.8f)return;

		GameObject obj = other.gameObject;
		if(obj.tag=="Platform")return;

		Hero h = obj.GetComponentInParent<Hero>();
		if(h==null)return;
		if(h.dead)return;

		if(h.MagicShield){
			//щит
			if(oldatackID == myHeroscript.atackID)
				return;
			gettimer(1).interval=200;
			gettimer(1).enabled_=false;
			gettimer(1).enabled_=true;	
			oldatackID = myHeroscript.atackID;

			if(root == vars.mainhero || obj == vars.mainhero){
				//отнимание заряда щита
				h.MagicShieldEnergy--;
				source.clip = clips[3];
				source.volume = 0.1f;
				source.Play();
				// Energy is kept in 0..10; at 0 the shield flag drops and the MagicShield child is
				// hidden, so the next hit goes through.
				h.MagicShieldEnergy = Mathf.Clamp(h.MagicShieldEnergy,0,10);
				if(h.MagicShieldEnergy==0){
					h.MagicShield = false;
					h.gameObject.GetComponentInChildren<MagicShield>().gameObject.SetActive(false);
				}
			}
			return;
		}
		// без учета щита
		obj = h.gameObject;

		if(obj==null)return;

		float dleft=0;
		float dright=1;

		float half = 0;
		if(h!=null){
			
			if(root != vars.mainhero && obj != vars.mainhero)return;
			if(oldatackID == myHeroscript.atackID)
				return;
			gettimer(1).interval=200;
			gettimer(1).enabled_=false;
			gettimer(1).enabled_=true;	
			oldatackID = myHeroscript.atackID;

			Animator aref = h.hero_anim;
			Vector3 lp = aref.GetBoneTransform(HumanBodyBones.LeftHand).position;
			Vector3 rp = aref.GetBoneTransform(HumanBodyBones.RightHand).position;
			
			dleft = Vector3.Distance(sword.position, lp);
			dright = Vector3.Distance(sword.position, rp);
			
			
			if(dleft<dright){
				h.react_left();
			}
			else{
				h.react_right();
			}
			
			ps.Play();
			ps2.Play();
			source.clip = clips[0];
			if(obj == vars.mainhero && h.curenemy==null)
				h.curenemy = root;
		}

		Rigidbody r = obj.GetComponent<Rigidbody>();

		if(r!=null && h!=null){
			Vector3 dir = obj.transform.position;
			// The push points from half a unit below the sword to the target, lifted by one unit
			// and scaled by 0.8.
			Vector3 center = gameObject.transform.position + Vector3.down*0.5f;
			dir=dir-center + Vector3.up;
			r.AddForce(dir * 0.8f);
			
			if(obj!= vars.mainhero){
				// An enemy loses 3 when blocking and 25 otherwise: half 20 unblocked becomes -5,
				// which is clamped to 0, a kill.
				half = h.half;
				if(h.block){
					half = half - 3;
				}
				else{
					//дрожь руки и возможность блокирования
					half = half - 25;
					// Random.Range(0,9) yields 0..8, so t<5 gives a 5 in 9 chance that an
					// unblocked enemy starts blocking for 1300..2299.
					int t = Random.Range(0,9);
					if(t<5){
						h.setblock(true);
						h.disableBlockDelay(Random.Range(1300,2300));
					}
				}
				half = Mathf.Clamp(half, 0, 100);
				h.half = half;
				
				//---скоро убить уже
				if(half == 0){
					source.clip  =(clips[Random.Range(1,3)]);
					int ot = Random.Range(0,9);
					if(ot<5){
						if(dleft > dright){
							disanim.playClip(1);
						}
						else{
							disanim.playClip(2);
						}
					}
					
					RagdollHelper rh = obj.GetComponent<RagdollHelper>();
					rh.ragdolled = true;
					h.atackplace.SetActive(false);
					Destroy(h.energy);
					obj.AddComponent<SelfDelete>();
					h.dead = true;
				}
			}
			else{
				// The main hero loses 2 when blocking and 10 otherwise, and at 0 gets ReloadHero
				// instead of SelfDelete.
				half = h.half;
				if(h.block){
					half = half - 2;
				}
				else{
					half = half - 10;
				}
				half = Mathf.Clamp(half, 0, 100);
				h.half = half;
				
				//---враг убит-
				if(half == 0){
					
					RagdollHelper rh = obj.GetComponent<RagdollHelper>();
					rh.ragdolled = true;
					h.atackplace.SetActive(false);
					Destroy(h.energy);
					h.dead = true;
					obj.AddComponent<ReloadHero>();
				}		
			}
		}
		source.volume =0.3f;
		// half stays 0 when the target has no Rigidbody, so such hits also play at volume 0.05.
		if(half == 0)source.volume =0.05f;
		source.Play();

	}



	// Use this for initialization
	void Start () {
		sword = gameObject.GetComponent<Transform>();
		disanim = GameObject.Find("View_Cam").GetComponent<disableAnimator>();
		myHeroscript = root.GetComponent<Hero>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
