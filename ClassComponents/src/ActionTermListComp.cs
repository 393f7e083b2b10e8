/*
 * Groups the fields of one action ID so that each field can hold several entries, one ArrayList
 * per field, where ActionComp holds a single string. ActionID is the only scalar member. Every
 * list starts empty and is handed out by reference, so callers fill the lists through the getters.
 */
namespace ClassComponents {
using System.Collections;

	public class ActionTermListComp {
		private int actionID;
		/// <summary>
		/// ArrayList does not fix its element type, so callers must cast entries when reading them.
		/// Entries at the same position in different lists are not linked by anything in this
		/// class.
		/// </summary>
		private System.Collections.ArrayList natLang= new System.Collections.ArrayList();
		private System.Collections.ArrayList actors= new System.Collections.ArrayList();
		private System.Collections.ArrayList actor1= new System.Collections.ArrayList();
		private System.Collections.ArrayList actor2= new System.Collections.ArrayList();
		private System.Collections.ArrayList actionName= new System.Collections.ArrayList();
		private System.Collections.ArrayList actionType= new System.Collections.ArrayList();
		private System.Collections.ArrayList other= new System.Collections.ArrayList();
		private System.Collections.ArrayList functReqs= new System.Collections.ArrayList();
		private System.Collections.ArrayList nonFunctReqs= new System.Collections.ArrayList();

		public ActionTermListComp() {	}
		public int ActionID{
			get { return actionID;}
			set { actionID=value;}
		}
		public System.Collections.ArrayList NatLang{
			get { return natLang;}
			set { natLang=value;}
		}
		/// <summary>
		/// Actors, Actor1 and Actor2 are three independent lists, so writing one leaves the other
		/// two unchanged.
		/// </summary>
		public System.Collections.ArrayList Actors{
			get { return actors;}
			set { actors=value;}
		}
		public System.Collections.ArrayList Actor1{
			get { return actor1;}
			set { actor1=value;}
		}
		public System.Collections.ArrayList Actor2{
			get { return actor2;}
			set { actor2=value;}
		}
		public System.Collections.ArrayList ActionName{
			get { return actionName;}
			set { actionName=value;}
		}
		public System.Collections.ArrayList ActionType{
			get { return actionType;}
			set { actionType=value;}
		}
		public System.Collections.ArrayList Other{
			get { return other;}
			set { other=value;}
		}
		public System.Collections.ArrayList FunctReqs{
			get { return functReqs;}
			set { functReqs=value;}
		}
		public System.Collections.ArrayList NonFunctReqs{
			get { return nonFunctReqs;}
			set { nonFunctReqs=value;}
		}
	}
}
