using System;

namespace QueryMatching
{
    /// <summary>
    /// Global term weights of the vector space.
    /// </summary>
    public class TermWeighting
    {
        /// <summary>
        /// Probabilistic inverse document frequency log((N - n) / n) of a term found in n of N
        /// documents: 0 when it is in half of them, negative (minus infinity when n = N) above that.
        /// </summary>
        public double ProbInverseDocumentFrequency(int N, int n)
        {
            return Math.Log10((double)(N - n) / n);
        }
    }
}
