/*
 * Extends GenericReqComp with one more ID, FunctReqID, which is kept separate from the inherited
 * ReqID. Both default to 0.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ClassComponents {
	public class FunctReqComp : GenericReqComp {
		private int functReqID;
		
		public FunctReqComp() {
		}
		public int FunctReqID{
			get { return functReqID;}
			set { functReqID=value;}
		}
	}
}
