/*
 * Pairs two requirement components and carries the similarity scores set for them. Equality
 * ignores order, so a pair of A and B equals a pair of B and A. IsMember and SameRequirements
 * answer membership and self-pair questions with the same == comparison.
 */
using System;
using ClassComponents;

namespace TelveVex
{
    
    public class GenericReqCompPair
    {
        private GenericReqComp first;
        private GenericReqComp second;
        /// <summary>
        /// Set only through the Pair property; the constructor and reset leave it null.
        /// </summary>
        private GenericReqComp[] pair;
        private double descriptionScore;
        private double rationaleScore;
        private double timeCreatedScore;
        private double orderEnteredScore;
        /// <summary>
        /// The scores are plain stored values, and nothing in this class computes them.
        /// </summary>
        private double meanPairSimilarityScore;

        public GenericReqCompPair(GenericReqComp x, GenericReqComp y)
        {
            first = x;
            second = y;
        }


        /// <summary>
        /// Swaps in new members but keeps all five scores, so they still hold the old pair's values
        /// until they are set again.
        /// </summary>
        public void reset(GenericReqComp x, GenericReqComp y)
        {
            first = x;
            second = y;
        }


        public GenericReqComp First
        {
            get
            {
                return first;
            }
            set { first = value; }
        }
        
        public GenericReqComp Second
        {
            get
            {
                return second;
            }
            set { second = value; }
        }

        public GenericReqComp[] Pair
        {
            get 
            { 
                return pair; 
            }
            set
            {
                pair = value;
            }
        }

        public double DescriptionScore
        {
            get
            {
                return descriptionScore;
            }
            set { descriptionScore = value; }

        }

        public double RationaleScore
        {
            get
            {
                return rationaleScore;
            }
            set { rationaleScore = value; }

        }

        public double TimeCreatedScore
        {
            get
            {
                return timeCreatedScore;
            }
            set { timeCreatedScore = value; }

        }

        public double OrderEnteredScore
        {
            get
            {
                return orderEnteredScore;
            }
            set { orderEnteredScore = value; }

        }

        public double MeanPairSimilarityScore
        {
            get
            {
                return meanPairSimilarityScore;
            }
            set { meanPairSimilarityScore = value; }

        }

        /// <summary>
        /// True when req matches either member by ==; a null req therefore matches a pair that has
        /// a null slot.
        /// </summary>
        public bool IsMember(GenericReqComp req)
        {
            if((req == first) || (req == second))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Types must match exactly, so an instance of a subclass never equals a
        /// GenericReqCompPair. Members match in either order: (A, B) equals (B, A), while (A, B)
        /// and (A, C) differ.
        /// </summary>
        public override bool Equals(Object compObject)
        {
            // If parameter is null or not the proper type return false.
            if (compObject == null || GetType() != compObject.GetType())
            {
                return false;
            }
            else
            {
                GenericReqCompPair pairObject = (GenericReqCompPair)compObject;
                if (((pairObject.First == First) && (pairObject.Second == Second)) || ((pairObject.First == Second) && (pairObject.Second == First)))
                {
                    return true;
                }
                
                else
                    return false;
            }
        }
        /// <summary>
        /// True when both slots hold the same component, as in a pair built from (A, A).
        /// </summary>
        public Boolean SameRequirements()
        {
            if (First == Second)
            {
                return true;
            }

            else
                return false;
        }
    } // end class

}
