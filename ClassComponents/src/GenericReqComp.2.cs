/*
 * Base record of requirement fields, extended by FunctReqComp, that only stores what callers set
 * and checks nothing. Unlike Requirement it carries a UseCaseID, held as a string while
 * UseCase.UseCaseID is an int, so callers must convert between the two.
 */
namespace ClassComponents{
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class GenericReqComp {
		private int reqID;
		private int domainID;
		private string reqName;
		private int projectID;
		private string source;
		private string requirementor;
		private string useCaseID;
		private string status;
		private int reqIndex;
		private string rationale;
		/// <summary>
		/// Both DateTime fields are value types that start at default(DateTime), not null. An unset
		/// date therefore can't be told apart from that value.
		/// </summary>
		private System.DateTime lastModified;
		private System.DateTime dateOfSDLC;
		/// <summary>
		/// FitMeasure is an int, whereas FitValue is a string, and no code here relates the two.
		/// </summary>
		private int fitMeasure;
		private string fitvalue;
		
		public GenericReqComp() {
		}
		public int ReqID{
			get { return reqID;}
			set { reqID=value;}
		}
		public int DomainID {
			get { return domainID;}
			set { domainID=value;}
		}
		public string ReqName {
			get { return reqName;}
			set { reqName=value;}
		}
		public int ProjectID {
			get { return projectID;}
			set { projectID=value;}
		}
		public string Source{
			get { return source;}
			set { source=value;}
		}
		public string Requirementor {
			get { return requirementor;}
			set { requirementor=value;}
		}
		public string UseCaseID {
			get { return useCaseID;}
			set { useCaseID=value;}
		}
		public string Status {
			get { return status;}
			set { status=value;}
		}
		public int ReqIndex {
			get { return reqIndex;}
			set { reqIndex=value;}
		}
		public string Rationale {
			get { return rationale;}
			set { rationale=value;}
		}
		public System.DateTime LastModified {
			get { return lastModified;}
			set { lastModified=value;}
		}
		public System.DateTime DateOfSDLC {
			get { return dateOfSDLC;}
			set { dateOfSDLC=value;}
		}
		public int FitMeasure {
			get { return fitMeasure;}
			set { fitMeasure=value;}
		}
		public string FitValue {
			get { return fitvalue;}
			set { fitvalue=value;}
		}
	}
}
