/*
 * Lets a user build the fit criteria for one requirement, whose id is kept in session key reqID.
 * Cascading measure, dimension and level drop-downs are filled through DBSelect, and picking a
 * level prefills the operator, threshold, scale and description boxes. The add button saves
 * through DBInsert and the edit button saves through DBUpdate. After each change BindDataGrid
 * reloads the grid, and the grid's two ItemDataBound handlers number the rows C1, C2, … and attach
 * a delete confirmation. Session keys MeasureName, DimensionName and mfid carry the chosen
 * measure, the chosen dimension and the row being edited from one request to the next; most catch
 * blocks store the message in ErrorMsg and redirect to ErrorPage.aspx.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using skmDataGrid;
	using System.Data.SqlClient;
	using System.Data.Odbc;
	using DBSelect_;
	using DBInsert_;
	using DBUpdate_;
	using DBDelete_;
	
	public class MFC : System.Web.UI.Page 
	{
		/// <summary>
		/// Counter for the row labels, starting at 1. ASP.NET builds a new page object for each
		/// request, so labels start again at C1 every time the grid is bound in a new request.
		/// </summary>
		int intRow = 1;	
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Both ItemDataBound handlers run for every grid item, in the order they are added here:
		/// first the row label, then the delete confirmation.
		/// </summary>
		private void InitializeComponent()
		{
			this.PrettyDataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
			this.PrettyDataGrid1.EditCommand += new DataGridCommandEventHandler(this.PrettyDataGrid1_EditMFC);
			this.PrettyDataGrid1.ItemDataBound += new DataGridItemEventHandler(this.PrettyDataGrid1_ItemDataBound);
			this.PrettyDataGrid1.ItemDataBound += new DataGridItemEventHandler(this.PrettyDataGrid1_ItemDataBound1);
			this.AddNew.Click += new System.Web.UI.ImageClickEventHandler(this.AddNew_Click);
			this.EditCriteria.Click += new System.Web.UI.ImageClickEventHandler(this.EditCriteria_Click);
			this.Cancel.Click += new EventHandler(this.Cancel_Click);
			this.Submit.Click += new EventHandler(this.Submit_Click);
		}

		
		#region Control Declarations
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.Label tyLab;
		protected System.Web.UI.WebControls.Label reqLab;
		protected System.Web.UI.WebControls.Label DLab;
		protected System.Web.UI.WebControls.Label LLab;
		protected System.Web.UI.WebControls.DropDownList mDropDown;
		protected System.Web.UI.WebControls.DropDownList DDropDown;
		protected System.Web.UI.WebControls.DropDownList levDropDown;
		protected System.Web.UI.WebControls.TextBox desTxt;
		protected System.Web.UI.WebControls.TextBox opeTxt;
		protected System.Web.UI.WebControls.TextBox thresTxt;
		protected System.Web.UI.WebControls.TextBox scaleTxt;
		protected System.Web.UI.WebControls.TextBox test;
		protected System.Web.UI.WebControls.TextBox context;
		protected System.Web.UI.WebControls.ImageButton EditCriteria;
		protected System.Web.UI.WebControls.Label EditFitCriteria;
		protected System.Web.UI.WebControls.Label AddFitCriteria;
		protected System.Web.UI.WebControls.ImageButton AddNew;
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button Submit;

		#endregion		
		#endregion

		#region 'Load & fill initial value'
		/// <summary>
		/// Page_Load: bind the datagrid. 
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Only the first request loads the labels, lists and grid; postbacks rely on view
				// state to keep them.
				if(!Page.IsPostBack)
				{	AddFitCriteria.Text= "...Add New Fit Criterion";
					DBSelect d= new DBSelect();
					// GetRequirementID gives 0 when no reqID is in session, so the requirement
					// lookup then uses id 0.
					int rID = GetRequirementID();
					ClassComponents.Requirement r=d.GetRequirement(rID);
					tyLab.Text = r.RType;
					reqLab.Text = r.Description;
					
					//get all MNames
					GetAllMeasureNames(r.RType);
					
					// The grid is bound last, after the lists are filled, and it uses the same
					// requirement id.
					BindDataGrid();
				}
	
			}
			catch (Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		#endregion
		
		#region 'select dropdownList'
		
		/// <summary>
		/// Fills the measure list, restores the last measure from session, then fills the dimension
		/// list for that measure and restores the last dimension. It runs only on the first load,
		/// so DDropDown is not cleared before the placeholder is inserted.
		/// </summary>
		private void GetAllMeasureNames(string rtype)
		{
			DBSelect d= new DBSelect();
			
			OdbcDataReader mTemp = d.GetAllMeasureNamesDR(rtype);
			while(mTemp.Read())
			{
				mDropDown.Items.Add((string)mTemp["Characteristic"]); 		
			}
			mTemp.Close();	
			
			// A stored measure that is not in the list makes SelectedValue throw, and Page_Load's
			// catch then redirects.
			if(Session["MeasureName"]!=null)
				mDropDown.SelectedValue = Session["MeasureName"].ToString();

			// If the measure list is empty, SelectedItem is null and this line throws. Otherwise
			// the session always ends up holding the measure that is shown.
			Session["MeasureName"] = mDropDown.SelectedItem.Value;
			
			DDropDown.Items.Insert(0,"[Select a Dimension]");
			
			string measure=mDropDown.SelectedValue;

			OdbcDataReader temp = d.GetAllDimensionNamesDR(rtype,measure);
			while(temp.Read())
			{
				DDropDown.Items.Add((string)temp["Dimension"]); 

			}
			temp.Close();

			// Both a missing dimension and an empty one (the value the two change handlers write
			// first) fall back to the placeholder at index 0.
			if(Session["DimensionName"]==null)
				DDropDown.SelectedValue="[Select a Dimension]";
			else if(Session["DimensionName"].ToString()=="")
				DDropDown.SelectedValue="[Select a Dimension]";
			else
				DDropDown.SelectedValue=Session["DimensionName"].ToString();
			
			
			}


		/// <summary>
		/// Rebuilds the dimension list after the measure changes: it clears the list, puts the
		/// placeholder at index 0 and selects it. The index-0 checks in AddNew_Click and
		/// EditCriteria_Click depend on this placeholder.
		/// </summary>
		private void GetAllDimensionNames(string rtype,string measure)
		{
			DDropDown.Items.Clear();
			DDropDown.Items.Insert(0,"[Select a Dimension]");
			DDropDown.SelectedValue = "[Select a Dimension]";
			
			//get all dimension names
			DBSelect d= new DBSelect();
			OdbcDataReader temp = d.GetAllDimensionNamesDR(rtype,measure);
			while(temp.Read())
			{
				DDropDown.Items.Add(temp["Dimension"].ToString()); 

			}
			temp.Close();

		}
		
		/// <summary>
		/// Rebuilds the level list for the chosen type, measure and dimension. The placeholder at
		/// index 0 is what the save handlers test to decide whether a level was chosen.
		/// </summary>
		private void GetAllLevelNames(string rtype,string measure,string dimension)
		{
			levDropDown.Items.Clear();
			
			levDropDown.Items.Insert(0,"[Select a Level]");
			levDropDown.SelectedValue = "[Select a Level]";

			DBSelect d= new DBSelect();
			OdbcDataReader temp = d.GetAllLevelNamesDR(rtype,measure,dimension);
			while(temp.Read())
			{
				levDropDown.Items.Add(temp["Level"].ToString()); 

			}
			temp.Close(); 
			

		}

		/// <summary>
		/// Returns the requirement ID stored in the session, or 0 if none.
		/// </summary>
		private int GetRequirementID()
		{
			// Returns 0 when the session has no reqID. Convert.ToInt32 throws if the stored value
			// is not a number.
			int reqID = 0;
			if(Session["reqID"]!=null)
				reqID = Convert.ToInt32(Session["reqID"]);
			return reqID;
		}
		
		#endregion

		#region 'dropdownlist selectedindex change'
		/// <summary>
		/// Help the student generate default criteria. Add the criteria into criteria text box once
		/// the student selects a level from the level drop down list.
		/// </summary>
		protected void levDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears any earlier "Required" marker on the level.
			LLab.Text = "";
			try
			{  
				DBSelect dbS = new DBSelect();
				ClassComponents.mFitCriteria mfc = new ClassComponents.mFitCriteria();
				mfc.ReqType = tyLab.Text;
				mfc.Measure = mDropDown.SelectedItem.Value;
				mfc.Dimension = DDropDown.SelectedItem.Value;
				
				// "User Defined" blanks every input so the user can type a criterion. Any other
				// level loads its stored default operator, threshold, scale and description.
				if(levDropDown.SelectedValue=="User Defined")
				{
					opeTxt.Text="";
					thresTxt.Text="";
					scaleTxt.Text="";
					desTxt.Text="";
					
					test.Text ="";
					context.Text="";
				}
				else
				{
                    // Level is set only in this branch, so the four lookups below search by type,
                    // measure, dimension and level.
                    mfc.Level = levDropDown.SelectedItem.Value;
					
					string ope,scale,des;
					int thre;
					ope = dbS.GetOperator(mfc);
					thre = dbS.GetThreshold(mfc);
					scale = dbS.GetScale(mfc);
					des=dbS.GetDes(mfc);
					
					opeTxt.Text = ope;
					// The threshold comes back as an int and is shown as text. AddNew_Click and
					// EditCriteria_Click parse it back with Convert.ToInt16.
					thresTxt.Text = thre.ToString();
					scaleTxt.Text = scale;
					desTxt.Text=des;
					

					test.Text = "";
					context.Text = "";
				}
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}
		
		#endregion
		
		#region 'bind DataGrid'
		/// <summary>
		/// Bind the data grid by using the date set which contains all measures, 
		/// dimensions and criteria for the given requirement. 
		/// </summary>
		private void BindDataGrid()
		{
			// Reloads the criteria for the current requirement. With no rows, it shows one blank
			// row whose only visible column holds a help message.
			DBSelect dbSelect= new DBSelect();
			// The grid lists criteria for the requirement id stored in the session.
			DataSet ds = dbSelect.GetAllMFDS(GetRequirementID());
			
			PrettyDataGrid1.DataSource = ds;
			
			// set the alternate message, hide all columns
			if (ds.Tables[0].Rows.Count == 0)
			{
				//fills the data grid with one emty row
				for (int i = 0; i < 1; i++)
				{
					// Adds a single empty row so the grid still renders a header, which carries
					// the message set below.
					DataRow dr = ds.Tables[0].NewRow ();
					ds.Tables[0].Rows.Add (dr);
				}
				
                // Column visibility stays set across postbacks. The else branch never turns these
                // columns back on, so AddNew_Click turns them on before it binds again.
                PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[1].Visible = false;
			  PrettyDataGrid1.Columns[3].Visible =false;
				PrettyDataGrid1.Columns[4].Visible =false;
				PrettyDataGrid1.Columns[5].Visible =false;
				PrettyDataGrid1.Columns[6].Visible =false;
				PrettyDataGrid1.Columns[7].Visible =false;
				PrettyDataGrid1.RowSelectionEnabled =false;

				PrettyDataGrid1.Columns[2].Visible = true;
				PrettyDataGrid1.Columns[2].HeaderText = "Currently no criteria stored. Please select an option below and click '+' to add new one";
				PrettyDataGrid1.DataSource = ds;
				PrettyDataGrid1.DataBind();
			}
				// show all columns
			else
			{	
				// When there are rows, only the table name is set and the columns are bound as
				// defined in the markup.
				ds.Tables[0].TableName="mfitcriteria"; 
			   PrettyDataGrid1.AutoGenerateColumns=false;
				PrettyDataGrid1.DataSource = ds;
				PrettyDataGrid1.DataBind();
			
			}
			
			
		}

		#endregion

        #region 'Delete/Cancel/Submit'
		/// <summary>
		/// Deletes the measure, dimension and criteria for the given datagridrow
		/// </summary>
		private void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			DBDelete mydb = new DBDelete();

			// The grid's data key for the clicked row is the criterion id passed to DeleteMFC.
			int index = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			
			bool Temp= mydb.DeleteMFC(index);
			
			// Clears the inputs and moves the level back to its placeholder, then rebinds so the
			// deleted row is gone and the labels are numbered again.
			opeTxt.Text="";
			thresTxt.Text="";
			scaleTxt.Text="";
			desTxt.Text="";
			levDropDown.SelectedIndex=0;
			
			test.Text ="";
			context.Text="";
			BindDataGrid();		
		}

		/// <summary>
		/// Cancels the update of the object
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Leaves for the requirement page and sets ReqInserted to "true" first; Submit_Click
			// goes to the same page without setting it.
			Session["ReqInserted"]= "true";
			Response.Redirect("AddReqVolere.aspx");
		}

		/// <summary>
		/// Numbers the criteria rows
		/// </summary>
		private void PrettyDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Only data rows get a label, so the header and footer do not use up numbers. With
				// two rows the labels are C1 and C2.
				e.Item.Cells[1].Text="C"+ intRow.ToString();
				intRow++;
			}
		}

		/// <summary>
		/// Asks for confirmation when the user wants to remove a vanue
		/// from the DataGrid.
		/// </summary>
		private void PrettyDataGrid1_ItemDataBound1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			try
			{
				// The delete link is looked up by its id in column 6. Returning false from confirm
				// stops the postback, so DeleteCommand does not run.
				if (e.Item.ItemType == ListItemType.Item ||
					e.Item.ItemType == ListItemType.AlternatingItem)
				{
					((LinkButton)e.Item.Cells[6].FindControl("btnDelete")).Attributes.Add(
						"OnClick", "return confirm('Are you sure to delete this item?')");
					
				}
			}
			catch (Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		/// <summary>
		/// Return to the requirement page.
		/// </summary>
		private void Submit_Click(object sender, System.EventArgs e)
		{
			try
			{
				Response.Redirect("AddReqVolere.aspx");

			}
			catch(Exception error)
			{
				System.Diagnostics.Trace.TraceError(error.ToString());
				Response.Write("An error occurred.");

			}
		}

        #endregion
        
        #region 'mDropDown_SelectedIndexChanged'
		protected void mDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				
				DBSelect dbSelect= new DBSelect();
				
				// The requirement is read again to get its type, which the dimension lookup needs.
				int rID = GetRequirementID();
				ClassComponents.Requirement r=dbSelect.GetRequirement(rID);
				// Storing the measure lets a later first load of this page select it again through
				// GetAllMeasureNames.
				Session["MeasureName"]="";
				Session["MeasureName"] = mDropDown.SelectedItem.Value.ToString(); 
				
				//Get all dimensions again
				string m= mDropDown.SelectedItem.Value.ToString();
				// Rebuilding the dimensions also resets the selection to the placeholder, so the
				// user has to pick a dimension again before saving.
				GetAllDimensionNames(r.RType,m);	
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		#endregion

		#region 'DDropDown_SelectedIndexChanged'
		protected void DDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				DLab.Text = "";
				DBSelect dbSelect= new DBSelect();
				
				int rID = GetRequirementID();
				ClassComponents.Requirement r=dbSelect.GetRequirement(rID);
				// Storing the dimension lets a later first load select it again. The level list is
				// then rebuilt for the new measure and dimension pair.
				Session["DimensionName"]="";
				Session["DimensionName"] = DDropDown.SelectedItem.Value.ToString(); 

				//Get all levels again
				GetAllLevelNames(r.RType,mDropDown.SelectedItem.Value.ToString(),DDropDown.SelectedItem.Value.ToString());	
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		#endregion
		
		#region 'AddNew_Click'
		private void AddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Turns the data columns on and the message column off before anything else.
			// BindDataGrid hides them again if the table is still empty.
			PrettyDataGrid1.Columns[0].Visible = false;
			PrettyDataGrid1.Columns[1].Visible = true;
			PrettyDataGrid1.Columns[3].Visible =true;
			PrettyDataGrid1.Columns[4].Visible =true;
			PrettyDataGrid1.Columns[5].Visible =true;
			PrettyDataGrid1.Columns[6].Visible =true;
			PrettyDataGrid1.Columns[7].Visible =true;
			PrettyDataGrid1.RowSelectionEnabled =true;
			PrettyDataGrid1.Columns[2].Visible = false;
			
			DBSelect dbSelect= new DBSelect();
			DBInsert dbInsert = new DBInsert();
			ClassComponents.mFitCriteria mFC= new ClassComponents.mFitCriteria();
			
			string temp;
			string temp1;
			int rid;
			string result;
			
			// Builds the criterion text from the inputs. For example, "Response time", "<", "5"
			// and "seconds" give "Response time < 5 seconds".
			temp = desTxt.Text + " "+opeTxt.Text+ " " +thresTxt.Text+" "+scaleTxt.Text;
			
			// Criticality criteria use the level instead, for example "Response time High".
			temp1 = desTxt.Text +" "+levDropDown.SelectedValue;

			try
			{	// if the student select 1 level AND 1 dimension perform the insert
				// Index 0 in both lists is the placeholder, so a real dimension and a real level
				// must both be chosen before an insert.
				if(levDropDown.SelectedIndex!=0 && DDropDown.SelectedIndex!=0)
				{
					//set mFC values
					mFC.Operator = opeTxt.Text;
					// An empty or non-numeric threshold throws FormatException, and a value
					// outside the Int16 range throws OverflowException. Both reach the catch and
					// redirect to the error page.
					mFC.ComplThreshold=Convert.ToInt16(thresTxt.Text);
					mFC.Scale = scaleTxt.Text;
					mFC.Level = levDropDown.SelectedValue;
					mFC.Measure = mDropDown.SelectedValue;
					mFC.Dimension = DDropDown.SelectedValue;
					mFC.Description = desTxt.Text;
					mFC.Test = test.Text;
					mFC.Context = context.Text;
					if(DDropDown.SelectedItem.Value=="Criticality")
					{
						mFC.Criteria = temp1;
						opeTxt.Text="";
					}
					else
					{
						mFC.Criteria = temp;
					}
								
					// The new criterion is linked to the requirement held in session.
					rid = GetRequirementID();
					mFC.RequirementID= rid;
					
					result=dbInsert.insertMFC(mFC);
				}
				else // if no 
				{
					// When the check fails, both markers are shown, nothing is inserted, and the
					// level reset and rebind below still run.
					DLab.Text = "Required";
					LLab.Text = "Required";
				}
				
				//cancel selection
				levDropDown.SelectedIndex = 0;

				// Rebinding shows the new row, or the message row if there is still none.
				BindDataGrid();
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}
		#endregion

		#region 'UpdateCriteria_Click'
		/// <summary>
		/// Builds the same criterion as EditCriteria_Click and updates the row whose id is in
		/// session mfid.
		/// </summary>
		private void UpdateCriteria_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DBUpdate dbU = new DBUpdate();
			DBSelect dbS = new DBSelect();
			ClassComponents.mFitCriteria mfc = new ClassComponents.mFitCriteria();

			
			try
			{  // if the student select 1 level AND 1 dimension perform the update
				if(DDropDown.SelectedIndex!=0 && levDropDown.SelectedIndex!=0)
				{
					string temp;
					string temp1;
					temp = desTxt.Text + " "+opeTxt.Text+ " " +thresTxt.Text+" "+scaleTxt.Text;
					
					temp1 = desTxt.Text +" "+levDropDown.SelectedValue;
					
					mfc.Measure = mDropDown.SelectedValue;
					mfc.Dimension = DDropDown.SelectedValue;
					mfc.Level = levDropDown.SelectedValue;
					
					mfc.Description = desTxt.Text;
					mfc.Operator = opeTxt.Text;
					// An empty threshold is skipped, so ComplThreshold keeps whatever the new
					// mFitCriteria holds.
					if(thresTxt.Text!="")
					{
						mfc.ComplThreshold=Convert.ToInt16(thresTxt.Text);
					}
					mfc.Scale = scaleTxt.Text;
					if(DDropDown.SelectedValue=="Criticality")
						mfc.Criteria = temp1;
					else
						mfc.Criteria = temp;
								
					mfc.Test = test.Text;
					mfc.Context = context.Text;
					
					// The target row is the one picked by PrettyDataGrid1_EditMFC.
					string result = dbU.UpdateMFC(mfc,Convert.ToInt32(Session["mfid"]));

					desTxt.Text="";
					opeTxt.Text="";
					thresTxt.Text="";
					scaleTxt.Text="";
					
					test.Text ="";
					context.Text="";
					levDropDown.SelectedIndex=0;
					
					BindDataGrid();
				}
				else
				{
					DLab.Text = "Required!";
					LLab.Text = "Required!";
				}
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}

			
		}

		#endregion
		
		#region 'EditMFC'

		private void PrettyDataGrid1_EditMFC(object source, DataGridCommandEventArgs e)
		{
			try
			{	
				DLab.Text = "";
				LLab.Text="";
				DBSelect dbSelect= new DBSelect(); 
				
				// The row's data key is stored as mfid so that EditCriteria_Click later knows
				// which criterion to update.
				int mFCID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
				
				Session["mfid"] = mFCID;

				PrettyDataGrid1.SelectedIndex = e.Item.ItemIndex;
				ClassComponents.mFitCriteria mfc = dbSelect.GetMFC(mFCID);
				// The selections are restored in order: the measure, then the dimension list for
				// that measure, then the dimension, then the level list, then the level. Each
				// SelectedValue must already be in its list, or the call throws.
				mDropDown.SelectedValue = mfc.Measure;
				
				// get the current requirement type
				int reqID = GetRequirementID();
				ClassComponents.Requirement r=dbSelect.GetRequirement(reqID);
				
				// get all dimension names
				GetAllDimensionNames(r.RType, mDropDown.SelectedItem.Value.ToString());
				DDropDown.SelectedValue = mfc.Dimension;
				GetAllLevelNames(r.RType, mDropDown.SelectedItem.Value.ToString(), mfc.Dimension);
				levDropDown.SelectedValue = mfc.Level;
			   
				desTxt.Text = mfc.Description;
				// Criticality criteria and user-defined levels show no operator.
				if(DDropDown.SelectedValue=="Criticality" || levDropDown.SelectedValue =="User Defined")
					opeTxt.Text = "";
				else
					opeTxt.Text = mfc.Operator;
				thresTxt.Text = mfc.ComplThreshold.ToString();
				scaleTxt.Text = mfc.Scale;
				
				test.Text =mfc.Test;
				context.Text=mfc.Context;
			}
			catch(Exception error)
			{
				// Unlike most handlers, errors here are traced and a short message is written
				// instead of redirecting.
				System.Diagnostics.Trace.TraceError(error.ToString());
				Response.Write("An error occurred.");
			}
		}
		#endregion
        
        #region 'EditCriteria_Click'
		/// <summary>
		/// Updates the selected mFitCriteria
		/// </summary>
		private void EditCriteria_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DBUpdate dbU = new DBUpdate();
			DBSelect dbS = new DBSelect();
			ClassComponents.mFitCriteria mfc = new ClassComponents.mFitCriteria();

			
			try
			{  // if the student select 1 level AND 1 dimension perform the update
				// The update needs a dimension and a level past their placeholders. It also relies
				// on mfid set by the grid's edit command; with no mfid, Convert.ToInt32(null)
				// gives 0.
				if(DDropDown.SelectedIndex!=0 && levDropDown.SelectedIndex!=0)
				{
					string temp;
					string temp1;
					temp = desTxt.Text + " "+opeTxt.Text+ " " +thresTxt.Text+" "+scaleTxt.Text;
					
					temp1 = desTxt.Text +" "+levDropDown.SelectedValue;
					
					mfc.Measure = mDropDown.SelectedValue;
					mfc.Dimension = DDropDown.SelectedValue;
					mfc.Level = levDropDown.SelectedValue;
					
					mfc.Description = desTxt.Text;
					mfc.Operator = opeTxt.Text;
					// A blank threshold is not parsed; other values go through Convert.ToInt16 and
					// throw if they are not valid 16-bit numbers.
					if(thresTxt.Text!="")
					{
						mfc.ComplThreshold=Convert.ToInt16(thresTxt.Text);
					}
					mfc.Scale = scaleTxt.Text;
					if(DDropDown.SelectedValue=="Criticality")
						mfc.Criteria = temp1;
					else
						mfc.Criteria = temp;
								
					mfc.Test = test.Text;
					mfc.Context = context.Text;
					
					// The result string is not checked. The inputs are cleared and the grid
					// rebound whatever it returns.
					string result = dbU.UpdateMFC(mfc,Convert.ToInt32(Session["mfid"]));

					desTxt.Text="";
					opeTxt.Text="";
					thresTxt.Text="";
					scaleTxt.Text="";
					
					test.Text ="";
					context.Text="";
					levDropDown.SelectedIndex=0;
					
					BindDataGrid();
				}
				else
				{
					// The markers use "Required!" here, while AddNew_Click shows "Required".
					DLab.Text = "Required!";
					LLab.Text = "Required!";
				}
			}
			catch(Exception error)
			{
				Session["ErrorMsg"]= error.Message;
				Response.Redirect("ErrorPage.aspx");
			}

			
		}
		#endregion

	} // class


}
