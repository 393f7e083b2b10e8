/*
 * Serializable record of one requirement, used as the element type of the requirement lists in
 * ActionComp and UseCase. It identifies the requirement both by a string RequirementID and by the
 * int ReqID. Domain, work package and project are named by strings, and the project also has an
 * int ProjectID. Text, status, dates, fit data and classification fields are stored without any
 * checks.
 */
namespace ClassComponents{
	
	using System;
	
	/// <summary>
	/// Every field is a string, int or DateTime, all of which the runtime can serialize, so
	/// instances can be serialized as they stand.
	/// </summary>
	[Serializable()]
	public class Requirement
	{
		private string requirementID;
		private string domainName;
		private string workpackageName;
		private int projectID;
		private string projectName;
		private int reqID;//primary key, may be locally unique only
		private string reqName;
		private string reqType;
		private string source;
		private string owner;
		private string status;
		private string rationale;
		/// <summary>
		/// The DateTime fields default to default(DateTime) rather than null, so readers can't
		/// detect an unset date with a null check.
		/// </summary>
		private System.DateTime lastModified;
		private System.DateTime dateofsdlc;
		private int fitIndex;
		private string fitvalue;
		private string reqClass;
		private string stdNo;
		private string estDownward;
		private string reqText;
		/// <summary>
		/// Index is a separate int from ReqID and FitIndex, and no code here assigns or orders it.
		/// </summary>
		private int index;
		public Requirement()
		{
		}
		public string RequirementID{
			get { return requirementID;}
			set { requirementID=value;}
		}
		public string DomainName {
			get { return domainName;}
			set { domainName=value ;}
		}
		public string WorkpackageName{
			get { return workpackageName;}
			set { workpackageName=value;}
		}
		public int ProjectID{
			get { return projectID;}
			set { projectID=value;}
		}
		public string ProjectName{
			get { return projectName;}
			set { projectName=value;}
		}
		public int ReqID{
			get { return reqID;}
			set { reqID=value;}
		}
		public string ReqName{
			get { return reqName;}
			set { reqName=value;}
		}
		public string ReqType{
			get { return reqType;}
			set { reqType=value;}
		}
		public string Source{
			get {return source;}
			set {source=value ;}
		}
		public string Owner {
			get { return owner;}
			set { owner=value ;}
		}
		public string Status {
			get { return status; }
			set { status=value ;}
		}
		public string Rationale{
			get { return rationale; }
			set { rationale=value;}
		}
		public System.DateTime LastModified{
			get { return lastModified;}
			set { lastModified=value;}
		}
		public System.DateTime DateOfSDLC {
			get {return dateofsdlc ;}
			set { dateofsdlc=value;}
		}
		public int FitIndex {
			get {return fitIndex;}
			set { fitIndex=value;}
		}
		public string ReqClass {
			get { return reqClass; }
			set { reqClass=value; }
		}
		public string FitValue {
			get { return fitvalue; }
			set { fitvalue=value; }
		}
		public string StdNo {
			get { return stdNo; }
			set { stdNo=value; }
		}
		public string EstDownward {
			get { return estDownward; }
			set { estDownward=value; }
		}
		public string ReqText {
			get { return reqText; }
			set { reqText=value; }
		} 
		public int Index {
			get { return index;}
			set { index=value;}
		}
	}
}
