/*
 * Four-string record describing one service: its name, a short and a detailed description, and an
 * exception specification. Every field starts null and is stored exactly as given, and the class
 * holds no logic.
 */
namespace ClassComponents{
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;

	public class ServiceSpec {
		private string serviceName;
		private string description;
		private string detailedDescription;
		private string exceptionSpec;
		
		public ServiceSpec()
		{
		}
		public string ServiceName {
			get { return serviceName;}
			set { serviceName=value;}
		}
		public string Description {
			get { return description;}
			set { description=value;}
		}
		public string DetailedDescription{
			get { return detailedDescription;}
			set { detailedDescription=value;}
		}
		public string ExceptionSpec {
			get { return exceptionSpec ;}
			set { exceptionSpec=value ;}
		}
	}
}
