/*
 * Holds, for one system ID and domain, a list of system names and a list of other entries, each
 * paired with a single string field. The lists start empty and are handed out by reference, while
 * the string fields start null.
 */
namespace ClassComponents{
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class SystemTermListComp
	{
		private int systemID;
		private string domainName;
		private System.Collections.ArrayList systemName=new System.Collections.ArrayList();
		private System.Collections.ArrayList other=new System.Collections.ArrayList();
		/// <summary>
		/// SystemNameText and OtherText are stored on their own. Setting them does not change
		/// SystemName or Other, and setting those lists does not change the strings.
		/// </summary>
		private string systemNameText;
		private string otherText;
		public SystemTermListComp()
		{
		}
		public int SystemID{
			get { return systemID;}
			set { systemID=value;}
		}
		public string DomainName{
			get { return domainName;}
			set { domainName=value; }
		}
		public System.Collections.ArrayList SystemName{
			get { return systemName;}
			set { systemName=value;}
		}
		public System.Collections.ArrayList Other{
			get { return other;}
			set { other=value;}
		}
		public string SystemNameText{
			get { return systemNameText;}
			set { systemNameText=value;}
		}
		public string OtherText{
			get { return otherText;}
			set { otherText=value;}
		}
	}
}
