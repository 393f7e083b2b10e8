/*
 * Four-string record that names an agent and its type within a domain and a use case. It
 * identifies them by names rather than numeric IDs, holds no logic, and all fields start null.
 */
namespace ClassComponents{
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Agent
{
	private string domainName;
	private string useCaseName;
	private string agentName;
	private string agentType;
	
	public Agent()
	{
	}
	public string DomainName{
		get { return domainName;}
		set { domainName=value;}
	}
	public string UseCaseName{	
		get { return useCaseName ;}
		set { useCaseName=value ;}
	}
	public string AgentName{
		get { return agentName ;}
		set { agentName=value ;}
	}
	public string AgentType{
		get { return agentType ;}
		set { agentType=value ;}
	}
}

}
