using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Meteor swarm collision delegate - triggered by each meteor hit
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="meteor">Meteor object that hit</param>
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);
}
