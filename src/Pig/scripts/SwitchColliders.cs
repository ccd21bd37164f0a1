/*
 * Turns every collider on the object and its children on or off.
 */
using UnityEngine;

public class SwitchColliders : MonoBehaviour {

	public void setactiveColliders(bool enable){
		foreach(Collider c in gameObject.GetComponentsInChildren<Collider>()){
			c.enabled = enable;
		}
	}
}
