using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections;

namespace Crawler
{
    /// <summary>
    /// Rules are kept in a private generic list, mirrored into the InnerList inherited from
    /// CollectionBase so that its members see them too.
    /// </summary>
    public class RulesCollection : System.Collections.CollectionBase
    {
        private System.Collections.Generic.List<Rule> _Rules;


        public RulesCollection()
        {
            _Rules = new System.Collections.Generic.List<Rule>();
        }

        //There is no "Add" method defined by the Collectionbase

        //We need to define it for the user.
        public void Add(Rule r)
        {
            _Rules.Add(r);
            InnerList.Add(r);
        }

        public void Remove(Rule r)
        {
            _Rules.Remove(r);
            InnerList.Remove(r);
        }
        public void RemoveAt(int index)
        {
            _Rules.RemoveAt(index);
            InnerList.RemoveAt(index);
        }

        protected override void OnClearComplete()
        {
            _Rules.Clear();
        }


        // Define the indexer, which will allow client code
        // to use [] notation on the class instance itself.
        public Rule this[int index]
        {
            get
            {
                // An index at or past the end yields null instead of throwing; a negative index
                // still throws from the list.
                if (index < _Rules.Count)
                    return _Rules[index];
                else
                    return null;
            }
            set
            {
                // The setter replaces the rule at the given index.
                _Rules[index] = value;
                InnerList[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return _Rules.Count;
            }
        }

    }

}
