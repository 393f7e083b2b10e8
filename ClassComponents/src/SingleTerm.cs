/*
 * Record of one term with the same ten fields as QueryTerm plus an InGlossary flag. RefTerm holds
 * another term's ID and RefTermValue holds its text. Nothing here keeps the two in agreement, so a
 * caller that changes one must also set the other.
 */
namespace ClassComponents{
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class SingleTerm {
		private int termID;
		private string termValue;
		private int occurrence;
		private string pos;
		private int wnsn;
		private int refTerm;
		private string expType;
		private double expWeight;
		private double matchValue;
		private string refTermValue;
		/// <summary>
		/// A bool defaults to false, so a SingleTerm reads as not in the glossary until a caller
		/// sets the flag.
		/// </summary>
		private bool inGlossary;
		
		public SingleTerm() {
		}
		public int TermID{
			get { return termID;}
			set { termID=value;}
		}
		public string TermValue{
			get { return termValue;}
			set { termValue=value;}
		}
		public int Occurrence {
			get { return occurrence;}
			set { occurrence=value;}
		}
		public string Pos {
			get { return pos;}
			set { pos=value;}
		}
		public int Wnsn{
			get { return wnsn;}
			set { wnsn=value;}
		}
		public int RefTerm {
			get { return refTerm;}
			set {refTerm=value;}
		}
		public string ExpType {
			get { return expType;}
			set { expType=value;}
		}
		public double ExpWeight {
			get { return expWeight;}
			set { expWeight=value;}
		}
		public double MatchValue {
			get { return matchValue;}
			set { matchValue=value;}
		}
		public string RefTermValue {
			get { return refTermValue;}
			set { refTermValue=value;}
		}
		public bool InGlossary {
			get { return inGlossary;}
			set { inGlossary=value;}
		}
	}
}
