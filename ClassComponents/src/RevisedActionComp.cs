
/*
 * Holds one action's data as plain read-write properties with no checks or logic. The two
 * requirement lists start empty, so callers can add items without assigning a list first.
 */
namespace ClassComponents
{
	public class RevisedActionComp
	{
		private int actionID;
		private int actionInNormalCourseID;
		private string natLang;
		private string actor1;
		private string actor2;
		private string actionName;
		private string actionType;
		private string other;
		/// <summary>
		/// Setting FunctReqs or NonFunctReqs replaces the whole list rather than copying into it.
		/// Assigning null leaves the property null.
		/// </summary>
		private System.Collections.ArrayList functReqs = new System.Collections.ArrayList();
		private System.Collections.ArrayList nonFunctReqs = new System.Collections.ArrayList();

		public RevisedActionComp()
		{
		}

		/// <summary>
		/// Both ids stay zero until they are set.
		/// </summary>
		public int ActionID 
		{
			get{return this.actionID;}
			set{this.actionID = value;}
		}

		public int ActionInNormalCourseID 
		{
			get{return this.actionInNormalCourseID;}
			set{this.actionInNormalCourseID = value;}
		}

		public string NatLang 
		{
			get{return this.natLang;}
			set{this.natLang = value;}
		}

		public string Actor1 
		{
			get{return this.actor1;}
			set{this.actor1 = value;}
		}

		public string Actor2 
		{
			get{return this.actor2;}
			set{this.actor2 = value;}
		}

		public string ActionName 
		{
			get{return this.actionName;}
			set{this.actionName = value;}
		}

		public string ActionType 
		{
			get{return this.actionType;}
			set{this.actionType = value;}
		}

		public string Other 
		{
			get{return this.other;}
			set{this.other = value;}
		}

		public System.Collections.ArrayList FunctReqs 
		{
			get{return this.functReqs;}
			set{this.functReqs = value;}
		}

		public System.Collections.ArrayList NonFunctReqs 
		{
			get{return this.nonFunctReqs;}
			set{this.nonFunctReqs = value;}
		}
	}
}
