// A stand-in for the PyroParticles effects package (DigitalRuby): the delegates in
// src/Unity-FireAndForget name these scripts, nothing calls them.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour {
	}

	public class MeteorSwarmScript : MonoBehaviour {
	}
}
