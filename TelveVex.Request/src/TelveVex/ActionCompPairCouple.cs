using System;

namespace TelveVex
{
    /// <summary>
    /// Unordered couple of two action comparison pairs. Equals matches (x,y) against (y,x), so the
    /// same two actions paired in either order count as one couple.
    /// </summary>
    public class ActionCompPairCouple
    {
        private ActionCompPair first;
        private ActionCompPair second;
        private ActionCompPair[] couple;
        private decimal meanIntraPairSimilarity;

        public ActionCompPairCouple(ActionCompPair x, ActionCompPair y)
        {
            this.first = x; this.second = y;
        }

        public void reset(ActionCompPair x, ActionCompPair y)
        {
            this.first = x; this.second = y;
        }

        public ActionCompPair First
        {
            get { return this.first; }
            set { this.first = value; }
        }

        public ActionCompPair Second
        {
            get { return this.second; }
            set { this.second = value; }
        }

        public ActionCompPair[] Couple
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
            // The runtime types must match exactly, so subclasses never compare equal, and null
            // never equals anything.
            if (compObject == null || GetType() != compObject.GetType())
            {
                return false;
            }
            else
            {
                ActionCompPairCouple B = (ActionCompPairCouple)compObject;
                // Equals is called on B.First and B.Second, so both must be non-null on the
                // compared couple. A null here on this side just fails to match.
                if (B.First.Equals(this.First) && B.Second.Equals(this.Second)   // left to right match
                    || B.First.Equals(this.Second) && B.Second.Equals(this.First))  // right to left match
                {
                    return true;
                }
            }
            return false;
        }

    }
}
