/*
 * Multi-valued counterpart of UseCase for one use case ID and domain. Its name, actors, problem
 * statement, precis, preconditions, assumptions, success and failed ends, trigger and other
 * entries each appear here as an ArrayList. Each list also has a counterpart ending in Text, which
 * is a string except for ActorsText. The lists start empty and are handed out by reference, while
 * the Text strings start null. The class never derives either form from the other, so callers must
 * fill both.
 */
namespace ClassComponents{
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


	public class UseCaseTermListComp {
		private int useCaseID;
		private string domainName;
		private System.Collections.ArrayList useCaseName= new System.Collections.ArrayList();
		/// <summary>
		/// Actors is paired with ActorsText, which, unlike the other Text members, is itself an
		/// ArrayList and so can hold several entries rather than one string.
		/// </summary>
		private System.Collections.ArrayList actors= new System.Collections.ArrayList();
		private System.Collections.ArrayList problemStmt= new System.Collections.ArrayList();
		private System.Collections.ArrayList precis= new System.Collections.ArrayList();
		private System.Collections.ArrayList preconditions= new System.Collections.ArrayList();
		private System.Collections.ArrayList assumptions= new System.Collections.ArrayList();
		private System.Collections.ArrayList successEnd = new System.Collections.ArrayList();//Post Conditions
		private System.Collections.ArrayList failedEnd= new System.Collections.ArrayList();
		private System.Collections.ArrayList trigger=new System.Collections.ArrayList();
		private System.Collections.ArrayList other = new System.Collections.ArrayList();
		/// <summary>
		/// Each Text field holds one string, starts null, and is independent of the list with the
		/// same base name. For example, adding an entry to Precis and then reading PrecisText still
		/// gives null unless PrecisText was set.
		/// </summary>
		private string useCaseNameText;
		private string precisText;
		private string problemStmtText;
		private string assumptionsText;
		private string preconditionsText;
		private string successEndText;
		private string failedEndText;
		private string triggerText;
		private string otherText;
		/// <summary>
		/// ActorsText starts empty like the other lists and is handed out by reference, so callers
		/// add to it through the getter.
		/// </summary>
		private System.Collections.ArrayList actorsText = new System.Collections.ArrayList();
		
		public UseCaseTermListComp() {	}
		public int UseCaseID{
			get { return useCaseID;}
			set { useCaseID=value;}
		}
		public string DomainName{
			get { return domainName;}
			set { domainName=value;}
		}
		/// <summary>
		/// Entries in these ArrayLists are untyped objects, so readers must cast them. An entry of
		/// the wrong type surfaces only as an InvalidCastException at that cast, not when it is
		/// added.
		/// </summary>
		public System.Collections.ArrayList UseCaseName{
			get { return useCaseName;}
			set { useCaseName=value;}
		}
		public System.Collections.ArrayList Actors{
			get { return actors;}
			set{ actors=value;}
		}
		public System.Collections.ArrayList ProblemStmt{
			get { return problemStmt;}
			set { problemStmt=value;}
		}
		public System.Collections.ArrayList Precis{
			get { return precis;}
			set { precis=value;}
		}
		public System.Collections.ArrayList Preconditions{
			get { return preconditions;}
			set { preconditions=value;}		
		}
		public System.Collections.ArrayList Assumptions{
			get { return assumptions;}
			set { assumptions=value;}
		}
		public System.Collections.ArrayList SuccessEnd{
			get { return successEnd;}
			set { successEnd=value;}
		}
		public System.Collections.ArrayList FailedEnd{
			get { return failedEnd;}
			set { failedEnd=value;}
		}
		public System.Collections.ArrayList Trigger{
			get { return trigger;}
			set { trigger=value;}
		}
		public System.Collections.ArrayList Other{
			get { return other;}
			set { other=value;}
		}
		public string UseCaseNameText{
			get { return useCaseNameText;}
			set { useCaseNameText=value;}
		}
		public string PrecisText{
			get { return precisText;}
			set { precisText=value;}
		}
		public string ProblemStmtText{
			get { return problemStmtText;}
			set { problemStmtText=value;}
		}
		public string AssumptionsText{
			get { return assumptionsText;}
			set { assumptionsText=value;}
		}
		public string PreconditionsText{
			get { return preconditionsText;}
			set { preconditionsText=value;}
		}
		public string SuccessEndText{
			get { return successEndText;}
			set { successEndText=value;}
		}
		public string FailedEndText{
			get { return failedEndText;}
			set { failedEndText=value;}
		}
		public string TriggerText{
			get { return triggerText;}
			set { triggerText=value;}
		}
		public string OtherText{
			get { return otherText;}
			set { otherText=value;}
		}
		public System.Collections.ArrayList ActorsText{
			get { return actorsText;}
			set { actorsText=value;}
		}
	}
}
