using UnityEngine;

public class weapon : MonoBehaviour {

	public AudioClip[] Clips;
	private AudioSource src;

	public void soundFireMid(){
		// The guard keeps repeated calls from restarting the loop while it plays.
		if(!src.isPlaying){
			src.clip = Clips[0];
			src.loop = true;
			src.Play();
		}
	}

	public void soundFireStop(){
		src.clip = Clips[1];
		src.loop = false;
		src.Play();
	}

	// Use this for initialization
	void Start () {
		src = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
