using Xunit;

// Runs against the site that start.sh brings up on the starting data of db/. Each test maps its
// own lecturer, so the tests do not depend on each other's saves.
public class SiteTests
{
    [Fact]
    public async Task TheScreenAsksForSignInFirst()
    {
        var b = new Browser();
        await b.Get("Default.aspx");
        Assert.EndsWith("/MEFGILogin.aspx", b.Url);
        await b.Post("btnSignIn", ("txtEmpCode", "1001"));
        Assert.EndsWith("/Default.aspx", b.Url);
        Assert.Contains("id=\"SubjectFacultyMapping1_btnView\"", b.Html);
    }
}
