using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Range of integers struct with no extra overhead, as opposed to a class
    /// </summary>
    [System.Serializable]
    public struct RangeOfIntegers
    {
        /// <summary>
        /// Minimum
        /// </summary>
        public int Minimum;

        /// <summary>
        /// Maximum
        /// </summary>
        public int Maximum;
    }
}
