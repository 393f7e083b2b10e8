/*
 * Serves a web form for editing the measurable fit criteria of one requirement, whose id is read
 * from session state. The first load shows the requirement, fills the characteristic and dimension
 * lists for its type and binds the grid of existing criteria. After that, event handlers do the
 * work: choosing a characteristic refills the dimensions, and choosing a dimension loads default
 * units, bounds, period and description. Add and Edit fill the description template to build a
 * criteria sentence, then insert or update it. A grid edit stores the chosen row id in session
 * under "mfid", and the Edit button reads it back, so a row must be picked before updating.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ClassComponents;
	using DBSelect_;
	using DBInsert_;
	using DBUpdate_;
	using DBDelete_;
	using System.Data.Odbc;

	public class EditMFC : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		/// <summary>
		/// Grid of criteria for the current requirement; its DataKeys hold the row ids that the
		/// delete and edit commands read by item index.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;

		protected System.Web.UI.WebControls.Label tyLab;
		protected System.Web.UI.WebControls.Label reqLab;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox CharLBox;
		protected System.Web.UI.WebControls.TextBox CharDestxt;
		protected System.Web.UI.WebControls.DropDownList DDropDown;
		protected System.Web.UI.WebControls.TextBox DesTxt;
		protected System.Web.UI.WebControls.DropDownList UDropDown;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox MaxVTxt;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox MinVTxt;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox PTimeTxt;
		protected System.Web.UI.WebControls.DropDownList PDropDown;
		protected System.Web.UI.WebControls.TextBox test;
		protected System.Web.UI.WebControls.TextBox context;
		protected System.Web.UI.WebControls.ImageButton EditCriteria;
		protected System.Web.UI.WebControls.Label EditFitCriteria;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label AddFitCriteria;
		protected System.Web.UI.WebControls.ImageButton AddNew;
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button Submit;

		/// <summary>
		/// Running counter for the "C1", "C2", ... labels written during data binding. It starts at
		/// 1 for each page instance and keeps counting if the grid is bound more than once in the
		/// same request.
		/// </summary>
		private int intRow = 1;

		protected void Page_Load(object sender, System.EventArgs e)
		{

			try
			{
				// Setup runs only on the first request. On postbacks the handlers below refill
				// whatever lists they need.
				if (!Page.IsPostBack)
				{
					DBSelect a = new DBSelect();		
					int requirementID=GetRequirementID();
					Requirement r = a.GetRequirement(requirementID);
					tyLab.Text=r.RType;
					reqLab.Text=r.Description;
					// The lists are filled before the grid is bound, so the type from the loaded
					// requirement drives which characteristics appear.
					GetAllMeasureNames(r.RType);
					BindDataGrid();
				}
			}
			catch(Exception ex)
			{
				// Any failure during setup sends the user to the error page, with the message kept
				// in session for that page to show.
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{	
		}

		//bind the datagrid with the information from the mFitcriteria table
		private void BindDataGrid()
		{
			DBSelect a = new DBSelect();
			int requirementID=GetRequirementID();

			DataSet ds = a.GetTheAllMFDS(requirementID);
			PrettyDataGrid1.DataSource=ds;	
			PrettyDataGrid1.DataBind();
		}

		//This method is used to get the information about the requirement type and implements Drill down
		//in the CharDropDown field.
		private void GetAllMeasureNames(string rtype)
		{


			try
			{
				DBSelect a = new DBSelect();
				// Each returned row adds one characteristic to the list box, in reader order.
				OdbcDataReader dr= a.GetAllMeasureNamesDR(rtype);
				while (dr.Read())
				{						
					CharLBox.Items.Add((string)dr["Characteristic"]);
				}
				dr.Close();

				// Read straight after filling, so it is whatever the list box reports as selected
				// at this point, not a user choice.
				string characteristic=	CharLBox.SelectedValue;
				OdbcDataReader dr1 = a.GetAllDimensionNamesDR(rtype,characteristic);
				while (dr1.Read())
				{						
					DDropDown.Items.Add((string)dr1["Dimension"]);
				}
				dr1.Close();

				// A stored dimension name from an earlier page is reselected. A missing or empty
				// value falls back to the placeholder entry.
				if(Session["DimensionName"]!=null)
				{
					if( Session["DimensionName"].ToString()=="")
					{
						DDropDown.SelectedValue ="[Select a Dimension]";
					}
					else
					{
						DDropDown.SelectedValue =Session["DimensionName"].ToString();
					}
				}
				else
				{
					DDropDown.SelectedValue ="[Select a Dimension]";
				}
							
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		//This method is used to implement Drill down in the DimensionDropDownList
		//field
		private void GetAllDimensionNames(string rtype,string measure)
		{
			try
			{
				// Clearing first and then inserting the placeholder at index 0 keeps the rule,
				// used by the handlers, that index 0 means no dimension is chosen.
				DDropDown.Items.Clear();
				DDropDown.Items.Insert(0,"[Select a Dimension]");
				DDropDown.SelectedValue = "[Select a Dimension]";

				DBSelect a = new DBSelect();
				OdbcDataReader dr= a.GetAllDimensionNamesDR(rtype,measure);
				while (dr.Read())
				{						
					this.DDropDown.Items.Add(dr["Dimension"].ToString());
				}
				dr.Close();
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		//get the requirementID from the session state
		private int GetRequirementID()
		{
			//Get the Requirement ID From Session State
			int requirementID=Convert.ToInt32(Session["reqID"]);
			return requirementID;
		}
		protected void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			//delete a row from the mfunctions table
			DBDelete a = new DBDelete();
		
			//Get the primary key from the datagrid 
			int mfuncID=Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			
			//delete the record
			Boolean result=a.DeleteMFC(mfuncID);
			// Once the row is removed, the input fields and the dimension choice are reset and the
			// grid is rebound, so the list reflects the deletion.
			MaxVTxt.Text="";
			MinVTxt.Text="";
			DesTxt.Text="";
			PTimeTxt.Text="";
			DDropDown.SelectedIndex=0;
			test.Text="";
			context.Text="";
			BindDataGrid();

		}

		//get the mfuncID vlue from the session state
		private int GetMFCID()
		{
			//Get the Function ID From Session State
			int mfid=Convert.ToInt32(Session["mfid"]);
			return mfid;
		}
		protected void PrettyDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if  (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Cell 1 is overwritten with a sequential label, so the first data row shows "C1",
				// the second "C2", and so on. Header and footer rows are skipped.
				e.Item.Cells[1].Text = "C"  + intRow;
				intRow++;
			}
		}

		protected void PrettyDataGrid1_ItemDataBound1(object sender, DataGridItemEventArgs e)
		{
			try
			{
				//Add javascipt confirm box when the Delete button is clicked
				if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
				{
					// The delete link in cell 6 gets a browser confirm. If the user cancels, the
					// click returns false and no postback is sent.
					LinkButton lnkbtn1 = (LinkButton)e.Item.Cells[6].FindControl("btnDelete");
					lnkbtn1.Attributes.Add("OnClick", "return confirm('Are you sure to delete this item?')"); 
				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		private void GetAllPeriodOfTimeUnit(string periodoftime)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// A non-empty period text gives a placeholder plus eleven time units. An empty one
			// gives a single blank entry, so the list has nothing to choose.
			if(periodoftime!= "")
			{
				list.Add("[Select a Unit]");
				list.Add("years");
				list.Add("months");
				list.Add("weeks");
				list.Add("days");
				list.Add("hours");
				list.Add("seconds");
				list.Add("minutes");
				list.Add("milliseconds");
				list.Add("microseconds");
				list.Add("nanoseconds");
				list.Add("picoseconds");
			}
			else
			{
				list.Add("");
			}

			PDropDown.DataSource=list;
			PDropDown.DataBind();
		}

		private void GetAllUnitOfTime(string unit)
		{
			DBSelect line = new DBSelect();
			// The unit kind returned by the database picks which list to bind: time units,
			// percent, or frequencies. Any other value leaves UDropDown and the Enabled state of
			// the text boxes as they were.
			if(unit=="UnitOfTime")
			{			
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add("[Select a Unit]");
				list.Add("years");
				list.Add("months");
				list.Add("weeks");
				list.Add("days");
				list.Add("hours");
				list.Add("minutes");
				list.Add("seconds");
				list.Add("milliseconds");
				list.Add("microseconds");
				list.Add("nanoseconds");
				list.Add("picoseconds");
				UDropDown.DataSource=list;
				UDropDown.DataBind();
				
				PTimeTxt.Enabled=true;
				DesTxt.Enabled=true;
			}
			else if (unit== "percent")
			{
				
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add("[Select a Unit]");
				list.Add("percent");
				UDropDown.DataSource=list;
				UDropDown.DataBind();

				PTimeTxt.Enabled=true;
				DesTxt.Enabled=true;
			}
			else if(unit== "UnitOfFrequency")
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add("[Select a Unit]");
				list.Add("perYear");
				list.Add("perMonth");
				list.Add("perWeek");
				list.Add("perDay");
				list.Add("perHour");
				list.Add("perMinute");
				list.Add("perSecond");
				list.Add("perMillisecond");
				list.Add("perMicrosecond");
				list.Add("perNanosecond");
				list.Add("perPicosecond");
				UDropDown.DataSource=list;
				UDropDown.DataBind();

				PTimeTxt.Enabled=true;
				DesTxt.Enabled=true;
			}
		}

		protected void DDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Index 0 is the "[Select a Dimension]" placeholder. Picking it resets the unit,
				// bounds, period and description instead of looking up defaults.
				if (this.DDropDown.SelectedIndex!=0)
				{
					DBSelect line = new DBSelect();
					int requirementID=GetRequirementID();
					Requirement r = line.GetRequirement(requirementID);

					// The lookups key on requirement type, characteristic and dimension. The type
					// comes from the label set on first load.
					ClassComponents.mFitCriteria m = new mFitCriteria();
					m.ReqType= tyLab.Text;
					m.Characteristic=CharLBox.SelectedItem.Value;
					m.Dimension	=DDropDown.SelectedItem.Value;
					
					string time_unit = line.GetPeriodOfTime(m);									
					string unit = line.GetUnit(m);
					string maxv = line.GetMaxValue(m);
					string minv = line.GetMinValue(m);
					string  description = line.GetTheDes(m);
					
					test.Text="";
					context.Text="";
					// The period lists are rebuilt from the looked-up period text before the text
					// box is filled. An empty period therefore leaves PDropDown with only a blank
					// entry.
					this.GetAllPeriodOfTimeUnit(time_unit);
					this.GetAllUnitOfTime(unit);
					MaxVTxt.Text = maxv;
					MinVTxt.Text = minv;
					PTimeTxt.Text = time_unit;
					DesTxt.Text	= description;
				}
				else
				{
					UDropDown.SelectedIndex=0;
					MaxVTxt.Text="";
					MinVTxt.Text="";
					PTimeTxt.Text="";
					DesTxt.Text="";
					PDropDown.SelectedIndex=0;		
				}
			}
			catch(Exception ex)
			{
				// Errors here are written into the page, HTML-encoded, instead of redirecting. The
				// form stays as it was.
				Response.Write(HttpUtility.HtmlEncode(ex.Message));	
			}
			
		}

		//Add a measure, dimensioin and criteria combo to the database iff one has not already been added
		protected void AddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			try
			{
				//select statements
				DBSelect line = new DBSelect();
				
				//insert statements
				DBInsert line1 = new DBInsert();
				
				ClassComponents.mFitCriteria m = new mFitCriteria();
				
				String desString = DesTxt.Text;
				// Nothing is saved or cleared unless both a dimension and a unit other than the
				// placeholders are chosen.
				if(DDropDown.SelectedIndex!=0 && UDropDown.SelectedIndex!=0)
				{
						m.MaxValue = MaxVTxt.Text;
						m.PeriodOfTime = PTimeTxt.Text;
						m.PUnit = PDropDown.SelectedValue;
						m.Dimension = DDropDown.SelectedValue;
						m.MinValue = MinVTxt.Text;  
						m.Unit = UDropDown.SelectedValue;

						m.Characteristic = CharLBox.SelectedValue;
						m.CharSpecification = CharDestxt.Text;
						m.Description = DesTxt.Text;
						m.Test = test.Text;
						m.Context = context.Text;

						String dd1, dd2, dd3, dd4, dd5, dd6, dd7;
						// The description is a template, and placeholders are filled in order.
						// Example: "between [minvalue] and [maxvalue][unit] within [period of
						// time]" with min 2, max 5, unit seconds, period 3 days becomes "between 2
						// and 5 seconds within 3 days". [unit] gets a leading space for this
						// reason.
						if(CharDestxt.Text != "")
						{
							// When a characteristic specification is given, [standard], [training]
							// and [F] are all replaced by that same text.
							dd1 = desString.Replace("[minvalue]", MinVTxt.Text);
							dd2 = dd1.Replace("[maxvalue]", MaxVTxt.Text);
							dd3 = dd2.Replace("[standard]", CharDestxt.Text);
							dd4 = dd3.Replace("[training]", CharDestxt.Text); 

							dd5 = dd4.Replace("[unit]", " " + UDropDown.SelectedItem.Value);
							dd6 = dd5.Replace("[F]", CharDestxt.Text);

							// [period of time] is filled only when both a period amount and a
							// period unit are given. Otherwise the placeholder stays in the
							// criteria text.
							if(PTimeTxt.Text!="" && PDropDown.SelectedIndex != 0)
							{
								dd7 = "";
								dd7 = dd6.Replace("[period of time]", PTimeTxt.Text + " " + PDropDown.SelectedValue);
								m.Criteria = dd7;
							}
							else
							{
								m.Criteria = dd6;
							}
						}

						else
						{
							// Without a characteristic specification, only the bounds, unit and
							// period placeholders are filled; [standard], [training] and [F] stay
							// in the text as they are.
							dd1 = desString.Replace("[minvalue]", MinVTxt.Text);
							dd2 = dd1.Replace("[maxvalue]", MaxVTxt.Text);							

							dd5 = dd2.Replace("[unit]", " " + UDropDown.SelectedValue);
							
							if(PTimeTxt.Text!="" && PDropDown.SelectedIndex != 0)
							{
								dd6 = dd5.Replace("[period of time]", PTimeTxt.Text + " " + PDropDown.SelectedValue);
								m.Criteria = dd6;
							}
							else
							{
								m.Criteria = dd5;
							}
						}

						m.RequirementID = GetRequirementID();					
              			
						//inserting mFitcriterion
						string result;
								
						// For a "Boolean" unit, the row is inserted only if the selected
						// characteristic differs from the name GetCharName returns. For other
						// units, both the characteristic and the dimension must differ from their
						// lookups.
						if (m.Unit == "Boolean")
						{
							if(CharLBox.SelectedValue != line.GetCharName(m))
							{	
								result = line1.insertMFC(m);
							}
						}					
						else
						{	
							if(CharLBox.SelectedValue != line.GetCharName(m) && DDropDown.SelectedValue != line.GetTheDimension(m) )
							{	
								result = line1.insertMFC(m);
							}
						}					
					// The inputs are cleared and the grid is rebound whether or not the insert
					// ran.
					MaxVTxt.Text="";
					MinVTxt.Text="";
					PTimeTxt.Text="";
					DesTxt.Text="";
					CharDestxt.Text="";
					DDropDown.SelectedIndex=0;	
					PDropDown.SelectedIndex=0;			
				
					//Bind data to the data grid
					BindDataGrid();
				}
			}
			catch(Exception ex)
			{
				Response.Write(HttpUtility.HtmlEncode(ex.Message));
			}
		}

		//Get the mfcfic criteria data from the datagrid in the label
		public void PrettyDataGrid1_EditMFC(object source, DataGridCommandEventArgs e)
		{
			try
			{
				// These enables depend on the current selections, checked before the lists below
				// are rebuilt for the chosen row.
				if(UDropDown.SelectedIndex != 0)
					UDropDown.Enabled=true;

				DesTxt.Enabled=true;

				MaxVTxt.Enabled=true;
				PTimeTxt.Enabled=true;
				MinVTxt.Enabled=true;
				
				if(PDropDown.SelectedIndex != 0)
					PDropDown.Enabled=true;				
				

				DBSelect line = new DBSelect();

				//Get the primary key from the datagrid 
				int mfid=Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);

				//save the mfuncID to the session state
				Session["mfid"]=mfid;

				PrettyDataGrid1.SelectedIndex=e.Item.ItemIndex;
				mFitCriteria m = line.GetTheMFC(mfid);


				CharLBox.SelectedValue=m.Characteristic;
				this.CharDestxt.Text=m.CharSpecification;
				
				//Get the requirementID from the session state
				int requirementID = GetRequirementID();
				
				//Get requirement from RequirementID, this returns a class containing a type for the requirement;
				Requirement r = line.GetRequirement(requirementID);

				// The dimensions are refilled for the row's characteristic before
				// DDropDown.SelectedValue is set, so the saved dimension can be found in the list.
				GetAllDimensionNames(r.RType,CharLBox.SelectedItem.Value.ToString());
				
				DDropDown.SelectedValue = m.Dimension;
				DesTxt.Text	= m.Description;
			  
				mFitCriteria m1 = new mFitCriteria();
				m1.Characteristic = m.Characteristic;
				m1.Dimension = m.Dimension;
				m1.ReqType = r.RType;
				// The unit list is rebuilt from the unit kind for this characteristic, dimension
				// and requirement type, and then the row's saved unit is selected.
				string unit = line.GetUnit(m1);
				this.GetAllUnitOfTime(unit);
				UDropDown.SelectedValue = m.Unit;
				
				String time_unit= m.PeriodOfTime;
				this.GetAllPeriodOfTimeUnit(time_unit);
				PDropDown.SelectedValue = m.PUnit;
												
				MaxVTxt.Text = m.MaxValue;
				PTimeTxt.Text = m.PeriodOfTime.ToString();
				MinVTxt.Text = m.MinValue;
				test.Text = m.Test;
				context.Text = m.Context;
			}
			catch(Exception ex)
			{
				Response.Write(HttpUtility.HtmlEncode(ex.Message));
			}
		}

		//Get the values from the label controls and update the database and the datagrid
		protected void EditCriteria_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//update statements
			DBUpdate line = new DBUpdate();
			DBSelect line1 = new DBSelect();

			ClassComponents.mFitCriteria m = new mFitCriteria();
			try
			{
				// Same guard as adding: a placeholder dimension or unit means the click does
				// nothing.
				if(DDropDown.SelectedIndex != 0 && UDropDown.SelectedIndex !=0)
				{
					string desString = DesTxt.Text;
					m.Characteristic= CharLBox.SelectedValue;
					m.CharSpecification = CharDestxt.Text;
					m.Dimension = DDropDown.SelectedValue; 
					m.Description = DesTxt.Text;
					m.Unit = UDropDown.SelectedItem.Value;
					m.MaxValue = MaxVTxt.Text;
					m.MinValue = MinVTxt.Text;
					m.PeriodOfTime = PTimeTxt.Text;
					m.PUnit = PDropDown.SelectedItem.Value;

					// The criteria text is built exactly as in AddNew_Click, so template changes
					// must be made in both places.
					String dd1, dd2, dd3, dd4, dd5, dd6, dd7;
					if(CharDestxt.Text != "")
					{
						dd1 = desString.Replace("[minvalue]", MinVTxt.Text);
						dd2 = dd1.Replace("[maxvalue]", MaxVTxt.Text);
						dd3 = dd2.Replace("[standard]", CharDestxt.Text);
						dd4 = dd3.Replace("[training]", CharDestxt.Text); 

						dd5 = dd4.Replace("[unit]", " " + UDropDown.SelectedItem.Value);
						dd6 = dd5.Replace("[F]", CharDestxt.Text);

						if(PTimeTxt.Text!="" && PDropDown.SelectedIndex != 0)
						{
							dd7 = "";
							dd7 = dd6.Replace("[period of time]", PTimeTxt.Text + " " + PDropDown.SelectedValue);
							m.Criteria = dd7;
						}
						else
						{
							m.Criteria = dd6;
						}
					}

					else
					{
						dd1 = desString.Replace("[minvalue]", MinVTxt.Text);
						dd2 = dd1.Replace("[maxvalue]", MaxVTxt.Text);							

						dd5 = dd2.Replace("[unit]", " " + UDropDown.SelectedItem.Value);
						
						if(PTimeTxt.Text!="" && PDropDown.SelectedIndex != 0)
						{
							dd6 = dd5.Replace("[period of time]", PTimeTxt.Text + " " + PDropDown.SelectedValue);
							m.Criteria = dd6;
						}
						else
						{
							m.Criteria = dd5;
						}
					}
					

					m.Test	= test.Text;
					m.Context = context.Text;
					
					// A missing session value becomes 0.
					int mfuncID=Convert.ToInt32(Session["mfid"]);
					//executr the statemnets
					string results = line.UpdateMFC(m,mfuncID);
					
					//Clear the input controls
					CharDestxt.Text=""; 
					DesTxt.Text="";
					MaxVTxt.Text="";
					MinVTxt.Text="";
					PTimeTxt.Text="";
					DDropDown.SelectedIndex = 0;
					PDropDown.SelectedIndex = 0;
					test.Text="";
					context.Text="";

					//bind to the dtagrid
					BindDataGrid();
				}
			}
			catch(Exception ex)
			{
				// Unlike adding, a failed update redirects to the error page, with the message
				// kept in session.
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		//Updates the CharDestxt textbox with the Char spec
		protected void CharLBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				DBSelect line = new DBSelect();
				DBInsert line1 = new DBInsert();
				int requirementID=GetRequirementID();
				Requirement r = line.GetRequirement(requirementID);

				//get all dimension names
				GetAllDimensionNames(r.RType,CharLBox.SelectedItem.Value.ToString());

				MaxVTxt.Text="";
				MinVTxt.Text="";
				PTimeTxt.Text="";
				DesTxt.Text="";
				
				mFitCriteria m = new mFitCriteria();
				m.RequirementID= GetRequirementID();
				String measure="";
				String charSpec2="";
				
				measure =CharLBox.SelectedValue.ToString();
				m.Characteristic=measure;
				
				// The specification is looked up by requirement id and characteristic. An empty
				// result leaves the specification box blank.
				charSpec2 = line.GetCharSpec(m);

				if(charSpec2 != "")
					CharDestxt.Text = charSpec2;
				else
				{
					CharDestxt.Text ="";
				}
			}
			catch(Exception ex)
			{
				Response.Write(HttpUtility.HtmlEncode(ex.Message));				
			}
		}
		protected void UDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Leaves the page without saving anything that is still in the inputs.
		/// </summary>
		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("EditReqVolere.aspx");
		}

		/// <summary>
		/// Redirects to the same page as Cancel. Changes are written only by the Add, Edit and
		/// delete handlers.
		/// </summary>
		protected void Submit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("EditReqVolere.aspx");
		}
}
}
