// A stand-in for RagdollHelper, a third-party ragdoll script: ragdolled turns the object's Animator
// off (the body falls loose) or back on. No physics of the limbs.
using UnityEngine;

public class RagdollHelper : MonoBehaviour {
	public bool ragdolled {
		get { return !GetComponent<Animator>().enabled; }
		set { GetComponent<Animator>().enabled = !value; }
	}
}
