/*
 * Holds a group of ActionComp objects in an ArrayList and compares groups by content rather than
 * by reference. Two clusters are equal when they have the same runtime type and the same member
 * count, and each member of this one is found in the other by Contains.
 */
namespace TelveVex
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ClassComponents;
    using System.Security.Cryptography;

    public class ActionCluster
    {
        private ArrayList members = new ArrayList();

        public ActionCluster()
        {

        }

        public void Add(ActionComp action)
        {
            members.Add(action);
        }

        public ArrayList Members
        {
            get { return members; }
            // The setter replaces the whole list, and later Add calls append to the replacement.
            set { members = value; }
        }

        public override bool Equals(object compObject)
        {
            if (compObject == null || this.GetType() != compObject.GetType())
            {
                return false;
            }

            ActionCluster other = (ActionCluster)compObject;
            if (this.Members.Count != other.Members.Count)
            {
                return false;
            }

            foreach (ActionComp ac in members)
            {
                // Contains relies on each ActionComp's Equals, so member equality decides cluster
                // equality.
                if (!other.Members.Contains(ac))
                {
                    return false;
                }
            }

            return true;
        }
    }
   
}
