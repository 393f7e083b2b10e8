 /*
  * Record that names one scenario and links it to a use case and a domain. ScenarioID and
  * UseCaseID read fields named scenario and useCase, and both are 0 until set.
  */
 namespace ClassComponents{

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class Scenario
	{
		private string domainName;
		private int scenario;
		private string scenarioName;
		private int useCase;
		
		public Scenario()
		{
		}
		public string DomainName{
			get { return domainName;}
			set { domainName=value;}
		}
		public int ScenarioID{
			get { return scenario;}
			set { scenario=value;}
		}
		public string ScenarioName{
			get { return scenarioName;}
			set { scenarioName=value;}
		}
		public int UseCaseID{
			get { return useCase;}
			set { useCase=value;}
		}
	}
	
}
