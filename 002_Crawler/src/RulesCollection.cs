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
    /// Rules are kept in a private generic list, so the List inherited from CollectionBase always
    /// stays empty and its members see none of them.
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
        }

        public void Remove(Rule r)
        {
            _Rules.Remove(r);
        }
        public void RemoveAt(int index)
        {
            _Rules.RemoveAt(index);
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
                // The setter ignores the index and appends the value, so c[0] = r on a two-item
                // list makes it three items long.
                _Rules.Add(value);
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
