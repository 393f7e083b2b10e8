/*
 * Aggregate record of one use case: its identity, its descriptive text fields, the actors taking
 * part, its requirements split into functional and non-functional lists, and its actions kept in
 * insertion order. It holds Actor, Requirement and ActionComp objects, and the ActionComp objects
 * hold requirement lists of their own, so a use case is the root of that object tree. No property
 * validates or copies its input.
 */
namespace ClassComponents {
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class UseCase {
		/// <summary>
		/// UCID and UseCaseID are two separate ints, and setting one leaves the other unchanged.
		/// </summary>
		private int ucID;//auto num
		private int useCaseID;
		private string domainName;
		private string useCaseName;
		private string author;
		private string source;
		/// <summary>
		/// Each list starts empty, so Actors, FunctReqs, NonFunctReqs and Actions are non-null
		/// until a setter stores null. The getters return the live list, so calling Add on the
		/// result changes this use case directly.
		/// </summary>
		private System.Collections.Generic.List<Actor> actors = new System.Collections.Generic.List<Actor>();
		private string problemStmt;
		private string precis;
		private string addedValue;
		private string justification;
		private string preconditions;
		private string assumptions;
		private string successEnd; //post conditions
		private string failedEnd;
		private string trigger;
		/// <summary>
		/// DateCreated starts at default(DateTime), not null, until it is set.
		/// </summary>
		private System.DateTime dateCreated;
		/// <summary>
		/// UserID and SysID are plain ints that default to 0. Nothing here checks them against any
		/// other object.
		/// </summary>
		private int userID;
		private int sysID;
		private string other;
		private System.Collections.Generic.List< Requirement> functReqs = new System.Collections.Generic.List< Requirement>();
		private System.Collections.Generic.List< Requirement> nonFunctReqs = new System.Collections.Generic.List< Requirement>();
		/// <summary>
		/// Each ActionComp has its own FunctReqList and NonFunctReqList, separate from this use
		/// case's FunctReqs and NonFunctReqs. Adding a requirement to one therefore does not add it
		/// to the other.
		/// </summary>
		private System.Collections.Generic.List<ActionComp> actions = new System.Collections.Generic.List<ActionComp>();

		public UseCase() {
		}
		public int UCID{
			get { return ucID;}
			set { ucID=value ;}
		}
		public int UseCaseID{
			get { return useCaseID;}
			set { useCaseID=value;}
		}
		public string DomainName{
			get { return domainName;}
			set { domainName=value;}
		}
		public string UseCaseName{
			get { return useCaseName;}
			set { useCaseName=value;}
		}
		public string Author{
			get { return author;}
			set { author=value;}
		}
		public string Source{
			get { return source;}
			set { source=value ;}
		}
		public System.Collections.Generic.List<Actor> Actors{
			get { return actors;}
			set { actors=value ;}
		}

		public string ProblemStmt{
			get { return problemStmt;}
			set { problemStmt=value ;}
		}
		public string Precis{
			get { return precis;}
			set { precis=value;}
		}
		public string AddedValue{
			get {return addedValue;}
			set { addedValue=value;}
		}
		public string Justification{
			get { return justification;}
			set { justification=value;}
		}
		public string Preconditions{
			get { return preconditions;}
			set {preconditions=value;}
		}
		public string Assumptions{
			get { return assumptions;}
			set {assumptions=value;}
		}
		public string SuccessEnd{
			get { return successEnd;}
			set { successEnd=value;}
		}
		public string FailedEnd{
			get { return failedEnd;}
			set { failedEnd=value;}
		}
		public string Trigger{
			get {return trigger;}
			set {trigger=value ;}
		}
		public System.DateTime DateCreated{
			get { return dateCreated;}
			set { dateCreated=value;}
		}
		public int UserID{
			get{ return userID;}
			set {userID=value;}
		}
		public int SysID{
			get{ return sysID;}
			set { sysID=value;}
		}
		public string Other{
			get { return other;}
			set { other=value ;}
		}
		public System.Collections.Generic.List< Requirement> FunctReqs{
			get { return functReqs;}
			set { functReqs=value;}
		}
		public System.Collections.Generic.List< Requirement> NonFunctReqs{
			get { return nonFunctReqs;}
			set { nonFunctReqs=value;}
		}
		public System.Collections.Generic.List<ActionComp> Actions{
			get { return actions;}
			set { actions=value;}
		}
	}
}
