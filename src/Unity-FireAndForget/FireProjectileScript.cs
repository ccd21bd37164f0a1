using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	/// <summary> Collision delegate </summary>
	/// <param name="script">FireProjectileScript</param>
	/// <param name="pos">Position</param>
	public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);
}
