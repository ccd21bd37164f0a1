using UnityEngine;

public class Fade : MonoBehaviour {
	public GameObject root ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroys root, which need not be this object.
	/// </summary>
	public void fade() {
		Destroy (root);
	}
}
