/*
 * Sizes a fill bar from the parent Hero's half value and turns this object to face the View_Cam
 * camera, on timer 1 at interval 150 started in Start; it destroys itself under the object named
 * "hero".
 */
using UnityEngine;
using UnityEngine.UI;


public class Bilboard : myMonoBehaviour
{
	public Transform m_Camera ;
	private Transform me;
	private Hero hs ;
	public RectTransform halfimg ;
	private float oldhalf ;


	
	public void ontimer1(){
		gettimer(1).enabled_ = false;
		if(oldhalf != hs.half){
			// Half is read as 0–100, so 50 gives anchorMax (0.5, 1).
			float fill = hs.half / 100f ;
			if (hs == null) {
				fill= 0;
			}
			halfimg.anchorMax = new Vector2(fill, 1 ) ;
			halfimg.anchoredPosition = Vector2.zero;
		}
		oldhalf = hs.half ;
		me.LookAt(me.position + m_Camera.rotation * Vector3.forward, m_Camera.rotation * Vector3.up);
		gettimer(1).enabled_ = true;
	}

	void Start() {

		hs = (Hero) gameObject.GetComponentInParent(typeof(Hero));
		if (hs.gameObject.name == "hero") {
			Destroy(gameObject);
			return;
		}
		m_Camera = GameObject.Find ("View_Cam").GetComponent<Transform> () ;
		me = gameObject.transform;

		gettimer(1).interval = 150;
		gettimer(1).enabled_ = true;
	}


	void Update() {

		
	}
}
