/*
 * Lets a staff user pick a faculty member and list that person's subjects for the chosen stream,
 * semester and academic year, then open popups to view or edit how faculty are mapped to one
 * subject. All reads go through two stored procedures, and the Type argument of each chooses which
 * list comes back; every write goes through SaveFacultyMapping. Control flows from fillcombo on
 * first load, to btnView_Click and BindGrid for the subject grid, then to
 * grdSubjectListCurrent_RowCommand, which copies the chosen subject's keys into hidden labels and
 * fills the editing grid. The save handlers read those hidden labels to reload the editing grid,
 * so they depend on a mapping popup having been opened first in an earlier postback.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using CSDataAccess;
public partial class Controls_SubjectFacultyMapping : System.Web.UI.UserControl
{
    /// <summary>
    /// One connection object per control instance, looked up by connection-string name when the
    /// control is constructed and handed to SqlHelper on every database call below.
    /// </summary>
    SqlConnection conCampus = new SqlConnection(ConfigurationManager.ConnectionStrings["MELSARIXCampusConnectionString"].ToString());
    public Controls_SubjectFacultyMapping()
    {

    }
    Commom objComm = new Commom();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in employee code every later Session["EmpCode"].ToString() call would
        // throw, so the user is sent to the login page; Response.Redirect(string) ends the
        // response, so fillcombo is not reached.
        if (Session["EmpCode"] == null)
        {
            Response.Redirect("~/MEFGILogin.aspx");
        }
        // Dropdowns are bound only on the first request, so postbacks keep the user's selections
        // through view state instead of resetting them to the first item.
        if (!IsPostBack)
        {
            fillcombo();
        }
    }
    public void fillcombo()
    {
        // Type 5 asks the procedure for the academic-year list; the remaining filters are passed
        // as -1 and IsRights as 0.
        DataTable dt = GetDt(Session["EmpCode"].ToString(), "-1", "-1", "-1", "-1", "5", "0").Tables[0];
        drpAcademicYear.DataSource = dt;
        drpAcademicYear.DataTextField = "AcademicYear";
        drpAcademicYear.DataValueField = "AcademicYear";
        drpAcademicYear.DataBind();

        // The stream list is the only lookup here that passes IsRights as 1; the year and semester
        // calls pass 0.
        int Rights = 1;
        DataTable dtStream = GetDt(Session["EmpCode"].ToString(), "-1", "-1", "-1", "-1", "13", Rights.ToString()).Tables[0];
        drpCentralStream.DataSource = dtStream;
        drpCentralStream.DataTextField = "CentralStreamName";
        drpCentralStream.DataValueField = "CentralStreamId";
        drpCentralStream.DataBind();

        // The semester call must follow the stream DataBind, because it reads
        // drpCentralStream.SelectedValue, which right after binding is the first stream's id, or
        // an empty string when no streams came back.
        DataTable dtSemester = GetDt(Session["EmpCode"].ToString(), drpCentralStream.SelectedValue.ToString().Trim(), "-1", "-1", "-1", "2", "0").Tables[0];
        drpSemester.DataSource = dtSemester;
        drpSemester.DataTextField = "SemesterID";
        drpSemester.DataValueField = "SemesterID";
        drpSemester.DataBind();


    }
    /// <summary>
    /// Sends seven string parameters to procGetCentralStreamForSubjectStream and returns the whole
    /// DataSet; callers only use Tables[0]. In this control Type 5 gives years, 13 streams, 2
    /// semesters and 7 a faculty member's subjects.
    /// </summary>
    public DataSet GetDt(string EmpCode, string CentralStreamId1, string SemesterID, string AcademicYear, string SubjectId, string Type, string IsRights)
    {
        SqlParameter[] paramSql = new SqlParameter[7];
        paramSql[0] = new SqlParameter("@EmpCode", EmpCode);
        paramSql[1] = new SqlParameter("@CentralStreamId1", CentralStreamId1);
        paramSql[2] = new SqlParameter("@SemesterID", SemesterID);
        paramSql[3] = new SqlParameter("@AcademicYear", AcademicYear);
        paramSql[4] = new SqlParameter("@SubjectId", SubjectId);
        paramSql[5] = new SqlParameter("@Type", Type);
        paramSql[6] = new SqlParameter("@IsRights", IsRights);
        return SqlHelper.ExecuteDataset(conCampus, CommandType.StoredProcedure, "procGetCentralStreamForSubjectStream", paramSql);
    }
    /// <summary>
    /// Runs the employee-master procedure in the MEFHR database over the same campus connection,
    /// with no parameters.
    /// </summary>
    public DataSet GetEmployee()
    {
        return SqlHelper.ExecuteDataset(conCampus, CommandType.StoredProcedure, "MEFHR..procGetEmployeeMasterAllRecords");
    }
    /// <summary>
    /// Command names are compared after ToUpper on both sides, so "facultymapping" and
    /// "FacultyMapping" take the same path; any other command name is ignored.
    /// </summary>
    protected void grdSubjectListCurrent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.ToString().ToUpper() == "FacultyMapping".ToUpper().Trim() || e.CommandName.ToString().ToUpper() == "FacultyList".ToUpper().Trim())
        {
            try
            {
                // The cast needs the command to come from a Button; a LinkButton or other source
                // would throw here and end in the alert below.
                GridViewRow row0 = (GridViewRow)((Button)e.CommandSource).NamingContainer;
                // The editing grid is emptied before any lookup, so a failed load does not leave
                // rows from a previously chosen subject on screen.
                grdAddFacultySub.DataSource = null;
                grdAddFacultySub.DataBind();
                string SubjectId = ((Label)row0.Cells[1].FindControl("lblSubjectIDCurr")).Text.ToString();
                // Each key is copied into a hidden label because these survive the postback that a
                // later save causes, and the save handlers rebuild the editing grid from them.
                lblSubjectIdHide.Text = SubjectId.Trim();
                string Year = ((Label)row0.Cells[1].FindControl("lblYearCurr")).Text.ToString();
                lblAcademicYearHide.Text = Year.Trim();
                string CentralStreamId1 = ((Label)row0.Cells[1].FindControl("lblCentralStreamIdCurr")).Text.ToString();
                lblCentralStreamIdHide.Text = CentralStreamId1.Trim();
                string SemesterID = ((Label)row0.Cells[1].FindControl("lblSemesterID")).Text.ToString();
                lblSemesterIdHide.Text = SemesterID.Trim();
                string EmpCode = ((Label)row0.Cells[1].FindControl("lblEmpCode")).Text.ToString();
                lblEmpCodeHide.Text = EmpCode.Trim();
                if (e.CommandName.ToString().ToUpper() == "FacultyMapping".ToUpper().Trim())
                {
                    string SubjectCode = ((Label)row0.Cells[1].FindControl("lblGTUSubjectCodeCurr")).Text.ToString();
                    lblSubjectCode.Text = SubjectCode.Trim();
                    string SubjectShortName = ((Label)row0.Cells[1].FindControl("lblSubjectShortNameCurr")).Text.ToString();
                    lblSubjectShortName.Text = SubjectShortName.Trim();
                    string SubjectName = ((Label)row0.Cells[1].FindControl("lblSubjectCurr")).Text.ToString();
                    lblSubjectName.Text = SubjectName.Trim();


                    // Type 2 with an empty LecType and the row's employee code returns the rows of
                    // the editing grid; binding them fires grdAddFacultySub_RowDataBound for each
                    // row.
                    DataTable dt = GetDt2(lblCentralStreamIdHide.Text.Trim(), lblSemesterIdHide.Text.Trim(), lblAcademicYearHide.Text.Trim(), lblSubjectIdHide.Text.Trim(), "", lblEmpCodeHide.Text.Trim(),"2").Tables[0];
                    grdAddFacultySub.DataSource = dt;
                    grdAddFacultySub.DataBind();
                    // The grid sits in its own update panel, so it is refreshed explicitly before
                    // the popup panel is shown.
                    upAddFacultySub.Update();

                    PopUpShowHide("Block", "FMap");
                }
                else if (e.CommandName.ToString().ToUpper() == "FacultyList".ToUpper().Trim())
                {

                    // The list path passes the untrimmed row values, EmpCode -1 and Type 1, while
                    // the mapping path above uses the trimmed hidden labels, the row's employee
                    // code and Type 2.
                    BindGrid2(CentralStreamId1, SemesterID, Year, SubjectId, "", "-1", "1");
                    PopUpShowHide("Block", "FList");
                }
            }
            catch
            {
                // Any failure from the casts, FindControl lookups or database calls above ends
                // here as one generic browser alert, and no popup opens.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", "Record Not Loaded Error !!!")), false);
            }
        }
    }
    /// <summary>
    /// Fills the read-only faculty list in the list popup from GetDt2 and refreshes the update
    /// panel that is passed to Update here.
    /// </summary>
    public void BindGrid2(string CentralStreamId1, string SemesterID, string AcademicYear, string SubjectId, string LecType, string EmpCode, string Type)
    {
        DataTable dtFacultyList = GetDt2(CentralStreamId1, SemesterID, AcademicYear, SubjectId, LecType, EmpCode, Type).Tables[0];
        grdFacultyListSubjectWise.DataSource = dtFacultyList;
        grdFacultyListSubjectWise.DataBind();
        UpPopUpFaculyMapping.Update();
    }
    /// <summary>
    /// Display is written straight into the CSS display style, so callers pass "Block" or "NONE";
    /// Flag chooses which backdrop and popup pair changes, and any value other than "FMap" or
    /// "FList" does nothing.
    /// </summary>
    public void PopUpShowHide(string Display, string Flag)
    {
        try
        {
            if (Flag == "FMap")
            {
                divFaculyMappingBack.Style.Add("display", Display);
                this.divFaculyMapping.Style.Add("display", Display);
                UpPopUpFaculyMapping.Update();
            }
            else if (Flag == "FList")
            {

                this.divPopBackFList.Style.Add("display", Display);
                this.divPopFList.Style.Add("display", Display);
                upFacltyListPop.Update();
            }
           

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Sends seven string parameters to procGetFacultyMappingWebSe and returns the whole DataSet;
    /// Type 2 feeds the editing grid and Type 1 the faculty list.
    /// </summary>
    public DataSet GetDt2(string CentralStreamId1, string SemesterID, string AcademicYear, string SubjectID, string LecType, string EmpCode, string Type)
    {
        SqlParameter[] paramSql = new SqlParameter[7];
        paramSql[0] = new SqlParameter("@CentralStreamId1", CentralStreamId1);
        paramSql[1] = new SqlParameter("@SemesterID", SemesterID);
        paramSql[2] = new SqlParameter("@AcademicYear", AcademicYear);
        paramSql[3] = new SqlParameter("@SubjectID", SubjectID);
        paramSql[4] = new SqlParameter("@LecType", LecType);
        paramSql[5] = new SqlParameter("@EmpCode", EmpCode);
        paramSql[6] = new SqlParameter("@Type", Type);
        return SqlHelper.ExecuteDataset(conCampus, CommandType.StoredProcedure, "procGetFacultyMappingWebSe", paramSql);
    }
    protected void lnkCloseSyllabusDetail_Click(object sender, EventArgs e)
    {
        // Hides only the mapping popup; the grid rows and the hidden labels stay as they are for
        // the next open.
        PopUpShowHide("NONE", "FMap");
    }
    protected void btnSaveFinal_Click(object sender, EventArgs e)
    {
        try
        {
            // First pass checks every row and stops at the first invalid one; a row is invalid
            // when a checkbox is ticked and its hour box is blank or exactly "0". Only blank gets
            // Trim, so "00" or " 0" passes.
            bool chkBlank = false;
            #region Validation
            foreach (GridViewRow row0 in grdAddFacultySub.Rows)
            {

                string Theory = ((CheckBox)row0.Cells[1].FindControl("chkTheory")).Checked == true ? "1" : "0";
                string TheoryHour = ((TextBox)row0.Cells[1].FindControl("txtTheoryHour")).Text.ToString();
                if (Theory == "1" && (TheoryHour.Trim() == "" || TheoryHour == "0"))
                {
                    chkBlank = true;
                }
                string Lab = ((CheckBox)row0.Cells[1].FindControl("chkLab")).Checked == true ? "1" : "0";
                string LabHour = ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Text.ToString();
                if (Lab == "1" && (LabHour.Trim() == "" || LabHour == "0"))
                {
                    chkBlank = true;
                }

                string WorkShop = ((CheckBox)row0.Cells[1].FindControl("chkWorkShop")).Checked == true ? "1" : "0";
                string WorkShopHour = ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Text.ToString();
                if (WorkShop == "1" && (WorkShopHour.Trim() == "" || WorkShopHour == "0"))
                {
                    chkBlank = true;
                }
                // One invalid row is enough to refuse the whole save, so the loop stops there.
                if (chkBlank == true)
                {
                    break;
                }
            }

            if (chkBlank == true)
            {
                #region

                // Hour boxes of ticked rows are enabled again so the user can correct them,
                // because boxes left empty at bind time were disabled in RowDataBound.
                foreach (GridViewRow row0 in grdAddFacultySub.Rows)
                {
                    if (((CheckBox)row0.Cells[1].FindControl("chkTheory")).Checked == true)
                    {
                        ((TextBox)row0.Cells[1].FindControl("txtTheoryHour")).Enabled = true;
                    }
                    if (((CheckBox)row0.Cells[1].FindControl("chkLab")).Checked == true)
                    {
                        ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Enabled = true;
                    }
                    if (((CheckBox)row0.Cells[1].FindControl("chkWorkShop")).Checked == true)
                    {
                        ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Enabled = true;
                    }
                }
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", "Please enter Work Load (1-100).")), false);
                chkBlank = false;
                #endregion
            }
            else
            {



                #region LoopForSave

                // Each row is saved with a separate procedure call, and a refused row does not
                // stop the others. There is no shared transaction, so an error partway leaves the
                // earlier rows saved.
                bool allSaved = true;
                // Unticked rows are sent too, with their flag as "0" and whatever hour text their
                // box holds.
                foreach (GridViewRow row0 in grdAddFacultySub.Rows)
                {

                    string Theory = ((CheckBox)row0.Cells[1].FindControl("chkTheory")).Checked == true ? "1" : "0";
                    string TheoryHour = ((TextBox)row0.Cells[1].FindControl("txtTheoryHour")).Text.ToString();
                    string Lab = ((CheckBox)row0.Cells[1].FindControl("chkLab")).Checked == true ? "1" : "0";
                    string LabHour = ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Text.ToString();

                    string WorkShop = ((CheckBox)row0.Cells[1].FindControl("chkWorkShop")).Checked == true ? "1" : "0";
                    string WorkShopHour = ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Text.ToString();



                    string StreamID = ((Label)row0.Cells[1].FindControl("lblStreamID")).Text.ToString();
                    string SemesterId = ((Label)row0.Cells[1].FindControl("lblSemesterId")).Text.ToString();
                    string SubjectID = ((Label)row0.Cells[1].FindControl("lblSubjectID")).Text.ToString();
                    string EmpCode = ((Label)row0.Cells[1].FindControl("lblEmpCode")).Text.ToString();
                    string ClassId = ((Label)row0.Cells[1].FindControl("lblClassID")).Text.ToString();
                    string AcademicYear = ((Label)row0.Cells[1].FindControl("lblAcademicYear")).Text.ToString();
                    string CrUser = Session["EmpCode"].ToString();
                    // SaveFacultyMapping returns 0 instead of throwing, so a failed row only
                    // clears allSaved and the loop moves on.
                    if (SaveFacultyMapping(AcademicYear, StreamID, SemesterId, ClassId, SubjectID, EmpCode, CrUser, Theory, TheoryHour, Lab, LabHour, WorkShop, WorkShopHour) == 0)
                    {
                        allSaved = false;
                    }


                }
                #endregion
                // Throwing sends control to the generic catch, so on any failed row the user sees
                // the error alert and the grid is not reloaded.
                if (!allSaved)
                {
                    throw new Exception("Record Not Saved");
                }
                string RetuVal = "Record Saved Successfully";
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", RetuVal)), false);

                // Reloads from the hidden labels set when the popup was opened, so the grid shows
                // what the database now holds, with checkboxes set again by RowDataBound.
                DataTable dt = GetDt2(lblCentralStreamIdHide.Text.Trim(), lblSemesterIdHide.Text.Trim(), lblAcademicYearHide.Text.Trim(), lblSubjectIdHide.Text.Trim(), "", lblEmpCodeHide.Text.Trim(), "2").Tables[0];
                grdAddFacultySub.DataSource = dt;
                grdAddFacultySub.DataBind();
                upAddFacultySub.Update();
            }
            #endregion
        }
        catch (Exception)
        {
            string RetuVal = "Record Not Saved Error !!!";
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                                 "alert", string.Format("<script>alert('{0}');</script>",
                                 string.Format("{0}", RetuVal)), false);
        }

    }
    /// <summary>
    /// A non-empty hour from the database ticks its checkbox and enables the box; an empty hour
    /// only disables the box and leaves the checkbox as the template bound it. Example: TheoryHour
    /// "4", LabHour "" gives Theory ticked and editable, and the lab box disabled.
    /// </summary>
    protected void grdAddFacultySub_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkTheory = e.Row.FindControl("chkTheory") as CheckBox;
            CheckBox chkLab = e.Row.FindControl("chkLab") as CheckBox;
            CheckBox chkWorkShop = e.Row.FindControl("chkWorkShop") as CheckBox;
            TextBox TheoryHour = e.Row.FindControl("txtTheoryHour") as TextBox;
            TextBox LabHour = e.Row.FindControl("txtLabHour") as TextBox;
            TextBox WorkShopHour = e.Row.FindControl("txtWorkShopHour") as TextBox;

            if (TheoryHour.Text != "")
            {
                chkTheory.Checked = true;
                TheoryHour.Enabled = true;
            }
            else
            {
                TheoryHour.Enabled = false;
            }
            if (LabHour.Text != "")
            {
                chkLab.Checked = true;
                LabHour.Enabled = true;
            }
            else
            {
                LabHour.Enabled = false;
            }


            if (WorkShopHour.Text != "")
            {
                chkWorkShop.Checked = true;
                WorkShopHour.Enabled = true;
            }
            else
            {
                WorkShopHour.Enabled = false;
            }
            // All three checkboxes of a row share one client handler that receives the six
            // ClientIDs, so ValidateCheckAtRow can act on that row's boxes; the "return" lets its
            // result cancel the click.
            string getFunction = string.Format("return ValidateCheckAtRow('{0}', '{1}', '{2}', '{3}', '{4}', '{5}');", chkTheory.ClientID,
                chkLab.ClientID, chkWorkShop.ClientID,
                TheoryHour.ClientID,
                LabHour.ClientID,
                WorkShopHour.ClientID);

            chkTheory.Attributes.Add("onclick", getFunction);
            chkLab.Attributes.Add("onclick", getFunction);
            chkWorkShop.Attributes.Add("onclick", getFunction);

        }
    }
    /// <summary>
    /// Saves a single row after checking theory, then lab, then workshop, and stops at the first
    /// failure. Example: theory ticked with a blank hour shows the theory message and enables all
    /// three hour boxes; a lab failure enables only the lab and workshop boxes.
    /// </summary>
    protected void grdAddFacultySub_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.ToString().ToUpper() == "FacultyMappingSave".ToUpper().Trim())
        {
            GridViewRow row0 = (GridViewRow)((Button)e.CommandSource).NamingContainer;

            string Theory = ((CheckBox)row0.Cells[1].FindControl("chkTheory")).Checked == true ? "1" : "0";
            string TheoryHour = ((TextBox)row0.Cells[1].FindControl("txtTheoryHour")).Text.ToString();
            if (Theory == "1" && (TheoryHour.Trim() == "" || TheoryHour == "0"))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", "Please enter Theory-Hour(1-100).")), false);
                ((TextBox)row0.Cells[1].FindControl("txtTheoryHour")).Enabled = true;
                ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Enabled = true;
                ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Enabled = true;

                return;
            }

            string Lab = ((CheckBox)row0.Cells[1].FindControl("chkLab")).Checked == true ? "1" : "0";
            string LabHour = ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Text.ToString();
            if (Lab == "1" && (LabHour.Trim() == "" || LabHour == "0"))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", "Please enter Lab-Hour(1-100).")), false);
                ((TextBox)row0.Cells[1].FindControl("txtLabHour")).Enabled = true;
                ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Enabled = true;
                return;
            }

            string WorkShop = ((CheckBox)row0.Cells[1].FindControl("chkWorkShop")).Checked == true ? "1" : "0";
            string WorkShopHour = ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Text.ToString();
            if (WorkShop == "1" && (WorkShopHour.Trim() == "" || WorkShopHour == "0"))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", "Please enter Workshop-Hour(1-100).")), false);
                ((TextBox)row0.Cells[1].FindControl("txtWorkShopHour")).Enabled = true;
                return;
            }



            // The row's own labels supply the keys, so each row can carry its own class and
            // employee code rather than the hidden popup labels.
            string StreamID = ((Label)row0.Cells[1].FindControl("lblStreamID")).Text.ToString();
            string SemesterId = ((Label)row0.Cells[1].FindControl("lblSemesterId")).Text.ToString();
            string SubjectID = ((Label)row0.Cells[1].FindControl("lblSubjectID")).Text.ToString();
            string EmpCode = ((Label)row0.Cells[1].FindControl("lblEmpCode")).Text.ToString();
            string ClassId = ((Label)row0.Cells[1].FindControl("lblClassID")).Text.ToString();
            string AcademicYear = ((Label)row0.Cells[1].FindControl("lblAcademicYear")).Text.ToString();
            string CrUser = Session["EmpCode"].ToString();
            // SaveFacultyMapping returns 1 or 0 and absorbs exceptions, so this handler decides
            // the message from the number alone.
            int saveResult = SaveFacultyMapping(AcademicYear, StreamID, SemesterId, ClassId, SubjectID, EmpCode, CrUser, Theory, TheoryHour, Lab, LabHour, WorkShop, WorkShopHour);
            string RetuVal = "";
            if (saveResult == 1)
            {
                RetuVal = "Record Saved Successfully";
            }
            else
            {
                RetuVal = "Record Not Saved Error !!!";
            }
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                            "alert", string.Format("<script>alert('{0}');</script>",
                            string.Format("{0}", RetuVal)), false);
            // The grid is reloaded only after a successful save, so a failed row keeps what the
            // user typed.
            if (saveResult == 1)
            {
                DataTable dt = GetDt2(lblCentralStreamIdHide.Text.Trim(), lblSemesterIdHide.Text.Trim(), lblAcademicYearHide.Text.Trim(), lblSubjectIdHide.Text.Trim(), "", lblEmpCodeHide.Text.Trim(), "2").Tables[0];
                grdAddFacultySub.DataSource = dt;
                grdAddFacultySub.DataBind();
                upAddFacultySub.Update();
            }
        }

    }
    /// <summary>
    /// Sends all thirteen values as strings to procSubjectWiseLecturerInsUpWeb. It returns 1
    /// whenever ExecuteNonQuery does not throw, whatever the affected-row count, and 0 for any
    /// exception.
    /// </summary>
    public int SaveFacultyMapping(string AcademicYear, string StreamID, string SemesterID, string ClassID, string SubjectID, string Empcode, string CrUser, string Theory, string TheoryHour, string Lab, string LabHour, string WorkShop, string WorkShopHour)
    {
        try
        {
            SqlParameter[] paramSql = new SqlParameter[13];
            paramSql[0] = new SqlParameter("@AcademicYear", AcademicYear);
            paramSql[1] = new SqlParameter("@StreamID", StreamID);
            paramSql[2] = new SqlParameter("@SemesterID", SemesterID);
            paramSql[3] = new SqlParameter("@ClassID", ClassID);
            paramSql[4] = new SqlParameter("@SubjectID", SubjectID);
            paramSql[5] = new SqlParameter("@Empcode", Empcode);
            paramSql[6] = new SqlParameter("@CrUser", CrUser);
            paramSql[7] = new SqlParameter("@Theory", Theory);
            paramSql[8] = new SqlParameter("@TheoryHour", TheoryHour);
            paramSql[9] = new SqlParameter("@Lab", Lab);
            paramSql[10] = new SqlParameter("@LabHour", LabHour);
            paramSql[11] = new SqlParameter("@WorkShop", WorkShop);
            paramSql[12] = new SqlParameter("@WorkShopHour", WorkShopHour);
            SqlHelper.ExecuteNonQuery(conCampus, CommandType.StoredProcedure, "procSubjectWiseLecturerInsUpWeb", paramSql);
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    protected void lnkFacultyList_Click(object sender, EventArgs e)
    {
        // Hides only the faculty-list popup; its grid keeps the last bound rows.
        PopUpShowHide("NONE", "FList");
    }
    /// <summary>
    /// Commands raised from the faculty-list grid are accepted and take no action.
    /// </summary>
    protected void grdFacultyListSubjectWise_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }
    /// <summary>
    /// The faculty is read from free text in the form "Name [1045]": Split('[')[1] gives "1045]",
    /// and Split(']')[0] then gives "1045". Text without both brackets leaves EmpCode empty.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        string EmpCode = "";
        string FacultyName = txtETdrpLecturer.Text;
        // The heading labels are cleared first, so an unparsable entry leaves them blank while the
        // subject grid keeps its previous rows.
        lblFacultyNameVD.Text = "";
        lblAcademicYearVD.Text = "";
        lblSemesterVD.Text = "";
        lblCentralStreamVD.Text = "";
        if (FacultyName.Contains("[") && FacultyName.Contains("]"))
        {
            try
            {
                EmpCode = FacultyName.Split('[')[1].Split(']')[0];
            }
            catch
            {
                EmpCode = "0";
            }
        }
        // An empty code or the "0" set by the catch skips the lookup, so no request is made for an
        // unparsed name.
        if (EmpCode != "" && EmpCode != "0")
        {

            BindGrid(EmpCode,
                drpCentralStream.SelectedValue.ToString(),
                drpSemester.SelectedValue.ToString(),
                drpAcademicYear.SelectedValue.ToString());


            lblFacultyNameVD.Text = FacultyName;
            // The headings use the dropdown texts, while BindGrid above received their values.
            lblAcademicYearVD.Text = drpAcademicYear.SelectedItem.Text.ToString();
            lblSemesterVD.Text = drpSemester.SelectedItem.Text.ToString();
            lblCentralStreamVD.Text = drpCentralStream.SelectedItem.Text.ToString();



        }
    }
    /// <summary>
    /// Type 7 returns the subjects of one employee for the chosen stream, semester and year. The
    /// same table is put in view state under "dtCurrent", so it is serialized into the page on each
    /// response.
    /// </summary>
    public void BindGrid(string EmpCode, string CentralStream, string Semester, string AcademicYear)
    {
        DataTable dt = GetDt(EmpCode, CentralStream, Semester, AcademicYear, "-1", "7", "0").Tables[0];
        grdSubjectListCurrent.DataSource = dt;
        grdSubjectListCurrent.DataBind();
        upCurrentGrid.Update();
        ViewState["dtCurrent"] = dt;
    }
    protected void HFSubjectTemp_ValueChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Changing the faculty clears the headings, the subject grid and the view-state copy, so no
    /// subject list from the previous faculty stays on screen.
    /// </summary>
    protected void drpFaculty_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblFacultyNameVD.Text = "";
        lblAcademicYearVD.Text = "";
        lblSemesterVD.Text = "";
        lblCentralStreamVD.Text = "";
        grdSubjectListCurrent.DataSource = null;
        grdSubjectListCurrent.DataBind();
        upCurrentGrid.Update();
        ViewState["dtCurrent"] = null;
    }
}
