using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A timer of a myMonoBehaviour: while enabled_, its object's ontimer<n>() is called every interval ms of game time.
public class timer {
	public int interval;
	public int tagint;
	public float count;
	private bool on;

	public bool enabled_ {
		get { return on; }
		set {
			if (value) count = 0;
			on = value;
		}
	}
}

public class myMonoBehaviour : MonoBehaviour {
	private Dictionary<int, timer> timers;

	public timer gettimer(int n){
		if (timers == null) {
			timers = new Dictionary<int, timer>();
			StartCoroutine(runtimers());
		}
		timer t;
		if (!timers.TryGetValue(n, out t)) {
			t = new timer();
			timers[n] = t;
		}
		return t;
	}

	IEnumerator runtimers(){
		while (true) {
			yield return null;
			foreach (int n in new List<int>(timers.Keys)) {
				timer t = timers[n];
				if (!t.enabled_) continue;
				t.count += Time.deltaTime * 1000;
				if (t.count < t.interval) continue;
				t.count = 0;
				System.Reflection.MethodInfo m = GetType().GetMethod("ontimer" + n);
				if (m != null) m.Invoke(this, null);
			}
		}
	}

	// The object's square of the map: the map is cut into 10 m squares.
	public Vector2 getmysquare(){
		Vector3 p = transform.position;
		return new Vector2(Mathf.Floor(p.x / 10f), Mathf.Floor(p.z / 10f));
	}

	// finger in fractions of the screen; contact: its place in the element, 0..1 on each axis.
	public bool ISfingerOnElement(RectTransform el, Vector2 finger, out Vector2 contact, bool round){
		Vector2 size = el.anchorMax - el.anchorMin;
		contact = new Vector2((finger.x - el.anchorMin.x) / size.x, (finger.y - el.anchorMin.y) / size.y);
		if (round) {
			return (contact - new Vector2(0.5f, 0.5f)).sqrMagnitude <= 0.25f;
		}
		return contact.x >= 0 && contact.x <= 1 && contact.y >= 0 && contact.y <= 1;
	}
}
