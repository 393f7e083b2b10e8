 /*
  * Record that places an event by domain name and by the numeric IDs of its use case, scenario and
  * action.
  */
 namespace ClassComponents{

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Event
{
	private int eventID;
	private string domainName;
	private int useCase;
	private int scenario;
	private int action;
	
	public Event()
	{
	}
	
	public int EventID{
		get { return eventID;}
		set { eventID=value;}
	}
	public string DomainName{
		get { return domainName;}
		set { domainName=value;}
	}
	/// <summary>
	/// UseCaseID, ScenarioID and ActionID read fields named useCase, scenario and action. All three
	/// are 0 until set.
	/// </summary>
	public int UseCaseID{
		get { return useCase;}
		set { useCase=value;}
	}
	public int ScenarioID{
		get { return scenario;}
		set{ scenario=value;}
	}
	public int ActionID{
		get { return action;}
		set { action=value;}
	}
}

}
