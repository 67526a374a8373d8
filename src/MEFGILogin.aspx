<%@ Page Language="C#" %>
<%-- Sign-in stand-in: stores the typed employee code in Session["EmpCode"]. No password, no lookup. --%>
<script runat="server">
    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        if (txtEmpCode.Text.Trim() != "")
        {
            Session["EmpCode"] = txtEmpCode.Text.Trim();
            Response.Redirect("~/Default.aspx");
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        Employee code <asp:TextBox ID="txtEmpCode" runat="server" />
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
    </form>
</body>
</html>
