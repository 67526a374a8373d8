<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="SubjectFacultyMapping" Src="~/SubjectFacultyMapping.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Subject Faculty Mapping</title></head>
<body>
    <form id="form1" runat="server">
        <%-- Full postbacks: the control registers its alerts on itself, outside its UpdatePanels,
             so a partial postback would drop them. --%>
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
        <uc:SubjectFacultyMapping ID="SubjectFacultyMapping1" runat="server" />
    </form>
</body>
</html>
