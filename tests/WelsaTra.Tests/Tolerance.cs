/*
 * Treats doubles as equal when they differ by at most a fixed absolute tolerance.
 */
using System;
using System.Collections.Generic;

namespace WelsaTra.Tests
{
    /// <summary>Compares numbers to within an absolute tolerance.</summary>
    class Tolerance : IEqualityComparer<double>
    {
        readonly double tolerance;
        public Tolerance(double tolerance) { this.tolerance = tolerance; }
        public bool Equals(double x, double y) => Math.Abs(x - y) <= tolerance;
        /// <summary>
        /// A constant hash keeps near-equal values in one bucket, so hashed lookups fall back to
        /// Equals.
        /// </summary>
        public int GetHashCode(double value) => 0;
    }
}
