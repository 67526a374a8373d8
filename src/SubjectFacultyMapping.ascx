<%@ Control Language="C#" AutoEventWireup="true" CodeFile="SubjectFacultyMapping.ascx.cs" Inherits="Controls_SubjectFacultyMapping" %>
<style type="text/css">
    .popBack { position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0, 0, 0, 0.5); z-index: 10; }
    .pop { position: fixed; top: 10%; left: 15%; width: 70%; background: #fff; padding: 10px; z-index: 11; }
</style>
<script type="text/javascript">
    // A ticked activity enables its hours box; an unticked one clears and disables it.
    function ValidateCheckAtRow(chkTheory, chkLab, chkWorkShop, txtTheoryHour, txtLabHour, txtWorkShopHour) {
        var pairs = [[chkTheory, txtTheoryHour], [chkLab, txtLabHour], [chkWorkShop, txtWorkShopHour]];
        for (var i = 0; i < pairs.length; i++) {
            var chk = document.getElementById(pairs[i][0]);
            var txt = document.getElementById(pairs[i][1]);
            if (!chk.checked) {
                txt.value = '';
            }
            txt.disabled = !chk.checked;
        }
        return true;
    }
</script>
Academic Year <asp:DropDownList ID="drpAcademicYear" runat="server" />
Stream <asp:DropDownList ID="drpCentralStream" runat="server" />
Semester <asp:DropDownList ID="drpSemester" runat="server" />
Lecturer <asp:TextBox ID="txtETdrpLecturer" runat="server" list="lstLecturer" AutoPostBack="true" OnTextChanged="drpFaculty_SelectedIndexChanged" />
<datalist id="lstLecturer">
    <% foreach (System.Data.DataRow emp in GetEmployee().Tables[0].Rows) { %>
    <option value="<%: emp["EmpName"] %> [<%: emp["EmpCode"] %>]"></option>
    <% } %>
</datalist>
<asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
<asp:Label ID="lblSubjectIdHide" runat="server" Visible="false" />
<asp:Label ID="lblAcademicYearHide" runat="server" Visible="false" />
<asp:Label ID="lblCentralStreamIdHide" runat="server" Visible="false" />
<asp:Label ID="lblSemesterIdHide" runat="server" Visible="false" />
<asp:Label ID="lblEmpCodeHide" runat="server" Visible="false" />
<asp:UpdatePanel ID="upCurrentGrid" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <p>
            <asp:Label ID="lblFacultyNameVD" runat="server" />
            <asp:Label ID="lblAcademicYearVD" runat="server" />
            <asp:Label ID="lblCentralStreamVD" runat="server" />
            <asp:Label ID="lblSemesterVD" runat="server" />
        </p>
        <asp:GridView ID="grdSubjectListCurrent" runat="server" AutoGenerateColumns="false" OnRowCommand="grdSubjectListCurrent_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Code">
                    <ItemTemplate>
                        <asp:Label ID="lblGTUSubjectCodeCurr" runat="server" Text='<%# Eval("GTUSubjectCode") %>' />
                        <asp:Label ID="lblSubjectIDCurr" runat="server" Text='<%# Eval("SubjectId") %>' Visible="false" />
                        <asp:Label ID="lblYearCurr" runat="server" Text='<%# Eval("AcademicYear") %>' Visible="false" />
                        <asp:Label ID="lblCentralStreamIdCurr" runat="server" Text='<%# Eval("CentralStreamId") %>' Visible="false" />
                        <asp:Label ID="lblSemesterID" runat="server" Text='<%# Eval("SemesterID") %>' Visible="false" />
                        <asp:Label ID="lblEmpCode" runat="server" Text='<%# Eval("EmpCode") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Short Name">
                    <ItemTemplate><asp:Label ID="lblSubjectShortNameCurr" runat="server" Text='<%# Eval("SubjectShortName") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Subject">
                    <ItemTemplate><asp:Label ID="lblSubjectCurr" runat="server" Text='<%# Eval("SubjectName") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Button ID="btnFacultyMapping" runat="server" Text="Map" CommandName="FacultyMapping" />
                        <asp:Button ID="btnFacultyList" runat="server" Text="Lecturers" CommandName="FacultyList" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="UpPopUpFaculyMapping" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <div id="divFaculyMappingBack" runat="server" class="popBack" style="display: none"></div>
        <div id="divFaculyMapping" runat="server" class="pop" style="display: none">
            <asp:LinkButton ID="lnkCloseSyllabusDetail" runat="server" Text="Close" OnClick="lnkCloseSyllabusDetail_Click" />
            <p>
                <asp:Label ID="lblSubjectCode" runat="server" />
                <asp:Label ID="lblSubjectShortName" runat="server" />
                <asp:Label ID="lblSubjectName" runat="server" />
            </p>
            <asp:UpdatePanel ID="upAddFacultySub" runat="server" UpdateMode="Conditional">
                <ContentTemplate>
                    <asp:GridView ID="grdAddFacultySub" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdAddFacultySub_RowDataBound" OnRowCommand="grdAddFacultySub_RowCommand">
                        <Columns>
                            <asp:BoundField DataField="ClassName" HeaderText="Class" />
                            <asp:TemplateField HeaderText="Theory">
                                <ItemTemplate>
                                    <asp:Label ID="lblStreamID" runat="server" Text='<%# Eval("StreamID") %>' Visible="false" />
                                    <asp:Label ID="lblSemesterId" runat="server" Text='<%# Eval("SemesterId") %>' Visible="false" />
                                    <asp:Label ID="lblSubjectID" runat="server" Text='<%# Eval("SubjectID") %>' Visible="false" />
                                    <asp:Label ID="lblEmpCode" runat="server" Text='<%# Eval("EmpCode") %>' Visible="false" />
                                    <asp:Label ID="lblClassID" runat="server" Text='<%# Eval("ClassID") %>' Visible="false" />
                                    <asp:Label ID="lblAcademicYear" runat="server" Text='<%# Eval("AcademicYear") %>' Visible="false" />
                                    <asp:CheckBox ID="chkTheory" runat="server" />
                                    <asp:TextBox ID="txtTheoryHour" runat="server" Text='<%# Eval("TheoryHour") %>' Width="40" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Lab">
                                <ItemTemplate>
                                    <asp:CheckBox ID="chkLab" runat="server" />
                                    <asp:TextBox ID="txtLabHour" runat="server" Text='<%# Eval("LabHour") %>' Width="40" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Workshop">
                                <ItemTemplate>
                                    <asp:CheckBox ID="chkWorkShop" runat="server" />
                                    <asp:TextBox ID="txtWorkShopHour" runat="server" Text='<%# Eval("WorkShopHour") %>' Width="40" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField>
                                <ItemTemplate><asp:Button ID="btnFacultyMappingSave" runat="server" Text="Save" CommandName="FacultyMappingSave" /></ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnSaveFinal" runat="server" Text="Save All" OnClick="btnSaveFinal_Click" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="upFacltyListPop" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <div id="divPopBackFList" runat="server" class="popBack" style="display: none"></div>
        <div id="divPopFList" runat="server" class="pop" style="display: none">
            <asp:LinkButton ID="lnkFacultyList" runat="server" Text="Close" OnClick="lnkFacultyList_Click" />
            <asp:GridView ID="grdFacultyListSubjectWise" runat="server" OnRowCommand="grdFacultyListSubjectWise_RowCommand" />
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
