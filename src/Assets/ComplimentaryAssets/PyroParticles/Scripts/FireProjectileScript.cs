using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Fire projectile collided delegate
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="pos">Position of collision</param>
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);

    /// <summary>
    /// Fire projectile script - reports the projectile's collision to its subscriber
    /// </summary>
    public class FireProjectileScript : MonoBehaviour, ICollisionHandler
    {
        /// <summary>
        /// Called when the projectile collides
        /// </summary>
        public FireProjectileCollisionDelegate CollisionDelegate;

        /// <summary>
        /// Handle a collision of the projectile
        /// </summary>
        public void HandleCollision(GameObject obj, Collision c)
        {
            // With no subscriber the collision is ignored.
            if (CollisionDelegate != null)
            {
                // Only the first contact point is reported, so the collision must carry at least
                // one contact.
                CollisionDelegate(this, c.contacts[0].point);
            }
        }
    }
}
