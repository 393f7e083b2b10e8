/*
 * Collects the actor names for one domain and use case name, with a single ActorType string shared
 * by every name in the list.
 */
namespace ClassComponents {
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class ActorTermList {
		private string domainName;
		private string useCaseName;
		private string actorType;
		/// <summary>
		/// The list starts empty, so ActorName is non-null by default. The getter returns the live
		/// list, so callers add names through it directly.
		/// </summary>
		private System.Collections.ArrayList actorName= new System.Collections.ArrayList();

	public ActorTermList()
	{
	}
	public string DomainName{
		get { return domainName;}
		set { domainName=value; }
	}
	public string UseCaseName{
		get { return useCaseName;}
		set { useCaseName=value;}
	}
	public System.Collections.ArrayList ActorName{
		get { return actorName;}
		set { actorName=value;}
	}
	public string ActorType{
			get { return actorType;}
			set {actorType=value;}
		}
}
}
