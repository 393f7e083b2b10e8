/*
 * Holds one action of a use case as a plain data record: its IDs, its text fields, and the
 * requirements attached to it. The requirements are kept twice, once as untyped ArrayLists and
 * once as typed Requirement lists. UseCase.Actions holds these objects, and no member computes or
 * validates any value.
 */
namespace ClassComponents {
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class ActionComp {
		private int actionID;
		private int actionInNormalCourseID;
		private string natLang;
		private string actor1;
		private string actor2;
		private string actionName;
		private string actionType;
		private string other;
		/// <summary>
		/// All four collections start empty, so their getters return non-null lists until a setter
		/// stores null. Nothing ties the ArrayList pair to the List&lt;Requirement&gt; pair, so an
		/// item added to one never shows up in the other.
		/// </summary>
		private System.Collections.ArrayList functReqs=new System.Collections.ArrayList();
		private ArrayList nonFunctReqs=new System.Collections.ArrayList();
		private System.Collections.Generic.List< Requirement> functReqList = new System.Collections.Generic.List< Requirement>(); 
		private System.Collections.Generic.List< Requirement> nonFunctReqList= new System.Collections.Generic.List< Requirement>(); 
		
		public ActionComp() {
		}
		public int ActionID{
			get { return actionID;}
			set { actionID=value;}
		}
		public int ActionInNormalCourseID{
			get { return actionInNormalCourseID;}
			set { actionInNormalCourseID=value;}
		}

		public string NatLang{
			get { return natLang;}
			set { natLang=value;}
		}
		public string Actor1{
			get { return actor1;}
			set { actor1=value ;}
		}
		public string Actor2{
			get { return actor2;}
			set { actor2=value ;}
		}
		public string ActionName{
			get { return actionName;}
			set { actionName=value ;}
		}
		public string ActionType {
			get { return actionType;}
			set { actionType=value;}
		}
		public string Other{
			get { return other;}
			set { other=value;}
		}
		/// <summary>
		/// The getter hands out the live list, so adding to the returned object changes this
		/// ActionComp's state. The setter replaces the reference and does not copy.
		/// </summary>
		public ArrayList FunctReqs{
			get { return functReqs;}
			set { functReqs=value;}
		}
		public ArrayList NonFunctReqs{
			get { return nonFunctReqs;}
			set { nonFunctReqs=value;}
		}
		public System.Collections.Generic.List< Requirement> FunctReqList{
			get { return functReqList;}
			set { functReqList=value;}
		}
		public System.Collections.Generic.List< Requirement> NonFunctReqList{
			get { return nonFunctReqList;}
			set { nonFunctReqList=value;}
		}
	}
}
