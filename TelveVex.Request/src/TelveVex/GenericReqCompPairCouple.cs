using System;

namespace TelveVex
{
    /// <summary>
    /// Holds two comparison pairs as an unordered couple. Equals treats (x,y) and (y,x) as the same
    /// couple, so a couple loaded in reverse order matches one already held.
    /// </summary>
    public class GenericReqCompPairCouple
    {
        private GenericReqCompPair first;
        private GenericReqCompPair second;
        private GenericReqCompPair[] couple;
        private decimal meanIntraPairSimilarity;

        public GenericReqCompPairCouple(GenericReqCompPair x, GenericReqCompPair y)
        {
            this.first = x; this.second = y;
        }

        public void reset(GenericReqCompPair x, GenericReqCompPair y)
        {
            this.first = x; this.second = y;
        }

        public GenericReqCompPair First
        {
            get { return this.first; }
            set { this.first = value; }
        }

        public GenericReqCompPair Second
        {
            get { return this.second; }
            set { this.second = value; }
        }

        public GenericReqCompPair[] Couple
        {
            get { return this.couple; }
            set { this.couple = value; }
        }

        public decimal MeanIntraPairSimilarity
        {
            get { return this.meanIntraPairSimilarity; }
            set { this.meanIntraPairSimilarity = value; }
        }

        // Equality test on first and second, but not on relation type
        // The second part of the || clause is so that we don't get double loading, such as the pairing (x,y) and the later pairing of (y,x).  
        public override bool Equals(object compObject)
        {
            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance, and null never equals anything.
            if (compObject == null || GetType() != compObject.GetType())
            {
                return false;
            }
            else
            {
                GenericReqCompPairCouple B = (GenericReqCompPairCouple)compObject;
                        // B.First and B.Second are called on, so both must be set on the compared
                        // couple. A null member on this side simply fails to match.
                        if ( B.First.Equals(this.First) && B.Second.Equals(this.Second)   // left to right match
                            || B.First.Equals(this.Second) && B.Second.Equals(this.First))  // right to left match
                {
                    return true;
                }
            }
            return false;
        }
    }
}
