using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	/// <summary>
	/// Handles a collision with an object
	/// </summary>
	public interface ICollisionHandler
	{
		/// <summary>
		/// Gets the object involved plus Unity's collision contact data.
		/// </summary>
		void HandleCollision(GameObject obj, Collision c);
	}
}
