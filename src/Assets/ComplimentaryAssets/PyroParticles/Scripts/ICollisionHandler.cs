using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Interface to handle a projectile with a collision
    /// </summary>
    public interface ICollisionHandler
    {
        /// <summary>
        /// Receives the object involved in the collision along with the collision data.
        /// </summary>
        void HandleCollision(GameObject obj, Collision c);
    }
}
