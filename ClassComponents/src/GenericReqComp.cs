/*
 * Abstract base holding the fields shared by requirement components: a description string, a
 * rationale, a creation time, an entry order number and a list-based Description. Subclasses such
 * as NonFunctReqComp add their own id and type on top of these.
 */
using System;
using System.Collections;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for GenericReqComp.
    /// </summary>
    public abstract class GenericReqComp
    {
        private string descriptionString;
        private string rationale;
        /// <summary>
        /// Defaults to DateTime.MinValue until set; nothing here stamps the current time.
        /// </summary>
        private DateTime timeCreated; 
        private int orderEntered;

        protected GenericReqComp()
        {
        }

        public string DescriptionString
        {
            get
            {
                return descriptionString;
            }
            set
            {
                descriptionString = value;
            }
        }
        
        public string Rationale
        {
            get
            {
                return rationale;
            }
            set
            {
                rationale = value;
            }
        }

        public DateTime TimeCreated
        {
            get
            {
                return timeCreated;
            }
            set
            {
                timeCreated = value;
            }
        }

        public int OrderEntered
        {
            get
            {
                return orderEntered;  
            }
            set
            {
                orderEntered = value;
            }
        }

        /// <summary>
        /// Separate from DescriptionString: an untyped ArrayList whose setter replaces the whole
        /// list and accepts null.
        /// </summary>
        public ArrayList Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Created when the object is constructed, so a fresh instance returns an empty list rather
        /// than null.
        /// </summary>
        private ArrayList description = new ArrayList();
    }
}
