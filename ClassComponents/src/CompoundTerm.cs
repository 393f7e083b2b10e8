/*
 * Plain data holder for one compound term: its id and text, a Pos value, how often it occurs, a
 * CompWeight and a MatchValue score, and the text of a reference term. Properties read and write
 * their fields directly with no checks, so new instances start with zero numbers and null strings.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// compound term class
    /// </summary>
    public class CompoundTerm
    {
        private int termID;
        private string termValue;
        /// <summary>
        /// Occurrence count, stored as given; the setter does not reject negative values.
        /// </summary>
        private int occurrence;
        private string pos;
        private double compWeight;
        /// <summary>
        /// MatchValue and RefTermValue share names and types with AdditionalTerm, but the two
        /// classes have no common base, so code handling both must treat them separately.
        /// </summary>
        private double matchValue;
        private String refTermValue;

        public CompoundTerm()
        {
        }

        public int TermID
        {
            get
            {
                return termID;
            }
            set
            {
                termID = value;
            }

        }

        public string TermValue
        {
            get
            {
                return termValue;
            }
            set
            {
                termValue = value;
            }

        }

        public int Occurrence
        {
            get
            {
                return occurrence;
            }
            set
            {
                occurrence = value;
            }

        }

        public string Pos
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }

        }


        public double CompWeight
        {
            get
            {
                return compWeight;
            }
            set
            {
                compWeight = value;
            }

        }

        public double MatchValue
        {
            get
            {
                return matchValue ;
            }
            set
            {
                matchValue = value;
            }

        }
        public string RefTermValue
        {
            get
            {
                return refTermValue ;
            }
            set
            {
                refTermValue = value;
            }

        }
        
    }
}
