/*
 * Declares a callback type that takes a MeteorSwarmScript and a meteor GameObject.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);
}
