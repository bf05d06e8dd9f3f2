using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Range of floats struct with no extra overhead, as opposed to a class
    /// </summary>
    [System.Serializable]
    public struct RangeOfFloats
    {
        /// <summary>
        /// Minimum
        /// </summary>
        public float Minimum;

        /// <summary>
        /// Maximum
        /// </summary>
        public float Maximum;
    }
}
