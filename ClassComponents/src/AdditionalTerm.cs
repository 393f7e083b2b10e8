/*
 * Plain data holder for one term: its numeric id and text, a Pos and a Wnsn value, a reference to
 * another term by id and by text, an ExpType label, and the doubles ExpWeight and MatchValue.
 * Every property reads and writes its field directly with no validation, so a new instance has
 * zero numbers and null strings.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// class for comvertins syntactic to semantic variations
    /// </summary>
    public class AdditionalTerm
    {
        private int termID;
        private string termValue;
        private string pos;
        private int wnsn;
        /// <summary>
        /// Id of a related term; RefTermValue carries that term's text separately, and nothing here
        /// keeps the id and the text in step.
        /// </summary>
        private int refTerm;
        private String expType;
        /// <summary>
        /// Both doubles start at 0.0 and accept any value, including negative numbers or NaN,
        /// because the setters check no range.
        /// </summary>
        private double expWeight;
        private double matchValue;
        private String refTermValue;

        public AdditionalTerm()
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

        public int Wnsn
        {
            get
            {
                return wnsn;
            }
            set
            {
                wnsn = value;
            }

        }

        public int RefTerm
        {
            get
            {
                return refTerm;
            }
            set
            {
                refTerm = value;
            }

        }

        public string ExpType
        {
            get
            {
                return expType;
            }
            set
            {
                expType = value;
            }

        }

        public double ExpWeight
        {
            get
            {
                return expWeight;
            }
            set
            {
                expWeight = value;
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
