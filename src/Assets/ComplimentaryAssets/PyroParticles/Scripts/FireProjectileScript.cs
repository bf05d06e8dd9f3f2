using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Fire projectile collided delegate
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="pos">Position of collision</param>
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);
}
