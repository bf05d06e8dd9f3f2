using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Meteor swarm collision delegate - triggered by each meteor hit
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="meteor">Meteor object that hit</param>
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

    /// <summary>
    /// Meteor swarm script - reports each meteor hit to its subscriber
    /// </summary>
    public class MeteorSwarmScript : MonoBehaviour, ICollisionHandler
    {
        /// <summary>
        /// Called when a meteor hits
        /// </summary>
        public MeteorSwarmCollisionDelegate CollisionDelegate;

        /// <summary>
        /// Handle a collision of a meteor
        /// </summary>
        public void HandleCollision(GameObject obj, Collision c)
        {
            // With no subscriber the meteor hit is ignored.
            if (CollisionDelegate != null)
            {
                // Passes the meteor object rather than a contact point, so subscribers find the
                // hit from the object itself.
                CollisionDelegate(this, obj);
            }
        }
    }
}
