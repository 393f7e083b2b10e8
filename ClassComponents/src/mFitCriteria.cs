/*
 * Record of one fit criterion, linked to a requirement by an int ID, with measure, dimension,
 * scale, operator, level, threshold, value and characteristic fields. Several fields carry inline
 * notes that tie them to particular cases, but the class applies no case logic. Every field is
 * stored as given, and which fields matter is left to callers.
 */
namespace ClassComponents{
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

	public class mFitCriteria {
		private string reqtype;
		private string measure;
		private string dimension;
		private string description;
		/// <summary>
		/// Exposed as ComplThreshold. It is an int, while MaxValue and MinValue are strings, so any
		/// numeric comparison against them needs parsing by the caller.
		/// </summary>
		private int threshold;
		private string scale;
		private string oper;
		private string level;
		/// <summary>
		/// mfid is exposed as FitCrID and reqid as RequirementID. This RequirementID is an int,
		/// unlike Requirement.RequirementID, which is a string; it has the same type as
		/// Requirement.ReqID.
		/// </summary>
		private int mfid;
		private int reqid;
		private string test; //for maximum or minimum
		private string context;// for maximum or minimum
		private string criteria;//for maximum or minimum
		private string maxvalue;// for training
		private string minvalue;//for training
		private string periodoftime;// for quality in use
		private string charname;
		private string charspec;
		private string unit;
		private string punit;//period of time
		
		public mFitCriteria() {
		}
		public string ReqType{
			get { return reqtype;}
			set { reqtype=value;}
		}
		public string Measure{
			get { return measure;}
			set { measure=value;}
		}
		public string Description{
			get { return description;}
			set { description=value;}
		}
		public int ComplThreshold{
			get { return threshold;}
			set { threshold=value;}
		}
		public string Scale{
			get { return scale;}
			set { scale=value;}
		}
		/// <summary>
		/// Operator returns the oper field as a plain string, and nothing here limits which values
		/// it may hold.
		/// </summary>
		public string Operator{
			get { return oper;}
			set { oper=value;}
		}
		public string Level {
			get { return level;}
			set { level=value;}
		}
		public int FitCrID{
			get { return mfid;}
			set { mfid=value;}
		}
		public int RequirementID{
			get { return reqid;}
			set { reqid=value;}
		}
		public string Test {
			get { return test;}
			set { test=value;}
		}
		public string Context{
			get { return context;}
			set { context=value;}
		}
		public string Criteria {
			get { return criteria;}
			set { criteria=value;}
		}
		public string Dimension{
			get { return dimension;}
			set { dimension=value;}
		}
		public string MaxValue {
			get { return maxvalue;}
			set { maxvalue=value;}
		}
		public string MinValue {
			get { return minvalue;}
			set { minvalue=value;}
		}
		public string PeriodOfTime {
			get { return periodoftime;}
			set { periodoftime=value;}
		}
		public string PUnit {
			get { return punit;}
			set { punit=value;}
		}
		public string CharSpecification {
			get {return charspec;}
			set { charspec=value;}
		}
		/// <summary>
		/// Characteristic reads the charname field, and CharSpecification reads the charspec field.
		/// </summary>
		public string Characteristic {
			get { return charname;}
			set { charname=value;}
		}
		public string Unit {
			get { return unit; }
			set { unit=value; }
		}
	}
}
