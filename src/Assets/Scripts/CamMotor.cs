/*
 * Drives the View_Cam_null transform toward a point behind and above the player each FixedUpdate,
 * receiving the player through the onHeroLoad event. A raycast pulls it in front of blocking
 * geometry.
 */
using UnityEngine;

public class CamMotor: MonoBehaviour {
	

	private Transform camnull ;
	public Transform player ;
	private Vector3 newpos ;
	private float newz ;
	private disableAnimator disanim ;

	public void mainEv_onHeroLoad (GameObject newhero){
		player = newhero.GetComponent<Transform> () ;
	}

	private void Awake () {
		if (vars.mainEv == null) {
			vars.mainEv = new GlobalEvents();
		}
		// Awake creates vars.mainEv if absent, so the subscription always has an event object.
		vars.mainEv.onHeroLoad +=mainEv_onHeroLoad ;

	}

	private void OnDestroy () {
		vars.mainEv.onHeroLoad -=mainEv_onHeroLoad ;
	}

	void Start () {
		camnull = GameObject.Find ("View_Cam_null").GetComponent<Transform> () ;
		disanim = GameObject.Find ("View_Cam").GetComponent<disableAnimator>() ;
		Camera mycam =GameObject.Find ("View_Cam").GetComponent<Camera>() ;
		// Layers 11–16 get their own cull distances; a zero entry keeps the camera's far clip
		// plane.
		float[] culldistances = new float[32]{
			0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f,
			0f, 0f, 0f, 40f, 100f, 90f, 50f, 40f,
			70f, 0f, 0f, 0f, 0f, 0f, 0f, 0f,
			0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
		};
		mycam.layerCullDistances=culldistances;
	}

	public void moveCamNull () {

		if (player == null) {
			return ;
		}
		float speed = 0.8f ;
		float camhight= 1.9f ;
		bool ishit = false ;
		float lerpspeed = 0.05f ;

		// Layer 3's animator weight above 0.1 counts as a hit and halves both speeds.
		ishit =vars.mainhero_script.hero_anim.GetLayerWeight(3) > 0.1f ;
		if (Time.timeScale < 1f ){
			speed *= 2f ;
			lerpspeed = 0.05f ;
		}

		if (ishit) {
			speed *= 0.5f ;
			lerpspeed *= 0.5f ;
		}
		newpos = player.position - (player.forward * 3.2f) + Vector3.up * camhight;

		
		Vector3 hit_direction = camnull.position - newpos ;
		// Position moves 0.9 × 0.05 = 0.045 of the gap per step, or 0.0225 when hit.
		newpos= Vector3.Lerp (camnull.position , newpos, 0.9f * lerpspeed) ;
		// Rotation blends by speed × lerpspeed: 0.04 normally, 0.08 with timeScale below 1.
		camnull.rotation =Quaternion.Lerp ( camnull.rotation, Quaternion.Euler( 5 ,player.rotation.eulerAngles.y , 0  )  , speed *lerpspeed );
		// The mask covers layers 0 and 12.
		int lmask= 1 ;
		lmask |= 1<<12 ;
		Ray ray = new Ray(player.position + Vector3.up * 1.2f, newpos - (player.position + Vector3.up * 1.2f));
		RaycastHit hit ;
		if (Physics.Raycast(ray, out hit, 100, lmask)) {
			hit_direction = (newpos - ray.origin) ;
			// The hit point is used only when the hit is closer than the target.
			if (hit.distance  > hit_direction.magnitude ) {
				camnull.position = newpos ;
			}else {
				camnull.position = hit.point ;
			}
		}else {
			camnull.position = newpos ;
		}
	}
	void LateUpdate () {
	    
	}
	void FixedUpdate () {
		// Skipped during a swipe or while the camera animator runs.
		if (vars.swipefingerid == -1 && !disanim.anim.enabled) {
			moveCamNull ();
		}
		
	}
	void Update () {

	}

}
