/*
 * Drives the subject–faculty mapping screen end to end through Browser: sign in as employee 1001,
 * pick a lecturer and View the subjects, then open the mapping popup for one subject row and save
 * theory, lab or workshop hours. The helpers build on each other in that order, so each test
 * starts a fresh session at the step it needs and checks the returned HTML.
 */
using Xunit;

// Runs against the site that start.sh brings up on the starting data of db/. Each test maps its
// own lecturer, so the tests do not depend on each other's saves.
public class SiteTests
{
    static async Task<Browser> SignedIn()
    {
        var b = new Browser();
        await b.SignIn("1001");
        return b;
    }

    /// <summary>
    /// Fills the lecturer box, found by its generated name, and clicks View; the text must carry
    /// the bracketed code for subjects to be listed.
    /// </summary>
    static async Task<Browser> Subjects(string lecturer)
    {
        var b = await SignedIn();
        await b.Click("btnView", (b.Name("txtETdrpLecturer"), lecturer));
        return b;
    }

    /// <summary>
    /// subjectRow picks a Map button by position among the listed subjects, counting from 0, and
    /// posts it with no other changes.
    /// </summary>
    static async Task<Browser> Mapping(string lecturer, int subjectRow)
    {
        var b = await Subjects(lecturer);
        await b.Post(b.Name("btnFacultyMapping", subjectRow));
        return b;
    }

    /// <summary>
    /// Reads the value attribute of the row'th input whose name ends with id, as the page now
    /// renders it.
    /// </summary>
    static string Value(Browser b, string id, int row = 0) => Browser.Attribute(b.Input(b.Name(id, row)), "value");

    static bool Ticked(Browser b, string id, int row = 0) => b.Input(b.Name(id, row)).Contains("checked=");

    [Fact]
    public async Task TheScreenAsksForSignInFirst()
    {
        var b = new Browser();
        await b.Get("Default.aspx");
        // An unsigned visit is redirected to the login page, and the sign-in post returns to
        // Default.aspx with the screen's View button present.
        Assert.EndsWith("/MEFGILogin.aspx", b.Url);
        await b.Post("btnSignIn", ("txtEmpCode", "1001"));
        Assert.EndsWith("/Default.aspx", b.Url);
        Assert.Contains("id=\"SubjectFacultyMapping1_btnView\"", b.Html);
    }

    [Fact]
    public async Task FirstLoadFillsYearsTheEmployeesStreamsAndTheFirstStreamsSemesters()
    {
        var b = await SignedIn();
        Assert.Equal(new[] { "2026-27", "2025-26" }, b.Options("drpAcademicYear"));
        Assert.Equal(new[] { "Computer Engineering", "Mechanical Engineering" }, b.Options("drpCentralStream"));
        Assert.Equal(new[] { "1", "2" }, b.Options("drpSemester"));
        Assert.Contains("value=\"Asha Patel [1001]\"", b.Html);
    }

    [Fact]
    public async Task ViewListsTheSubjectsOnlyForALecturerWithACode()
    {
        // Without the bracketed code the lecturer is not recognised: no Map buttons appear and the
        // heading label stays empty.
        var b = await Subjects("Ravi Shah");
        Assert.Empty(b.Names("btnFacultyMapping"));
        Assert.Equal("", b.Text("lblFacultyNameVD"));

        await b.Click("btnView", (b.Name("txtETdrpLecturer"), "Ravi Shah [1002]"));
        // With the code, three subjects are listed and the heading labels echo the lecturer
        // together with the first year, semester and stream offered on first load.
        Assert.Equal(new[] { "3110005", "3110006", "3110014" }, b.Texts("lblGTUSubjectCodeCurr"));
        Assert.Equal(new[] { "Ravi Shah [1002]", "2026-27", "1", "Computer Engineering" },
            new[] { b.Text("lblFacultyNameVD"), b.Text("lblAcademicYearVD"), b.Text("lblSemesterVD"), b.Text("lblCentralStreamVD") });
    }

    [Fact]
    public async Task MapOpensThePopupWithAnUntickedRowPerClass()
    {
        var b = await Mapping("Nikhil Mehta [1005]", 0);
        Assert.Equal("Block", b.Display("divFaculyMapping"));
        Assert.Equal("Basic Electrical Engineering", b.Text("lblSubjectName"));
        Assert.Contains("<td>CE-1A</td>", b.Html);
        Assert.Contains("<td>CE-1B</td>", b.Html);
        foreach (var activity in new[] { "Theory", "Lab", "WorkShop" })
        {
            Assert.Equal(2, b.Names("chk" + activity).Count);
            Assert.All(b.Names("chk" + activity), name => Assert.DoesNotContain("checked=", b.Input(name)));
            Assert.All(b.Names("txt" + activity + "Hour"), name => Assert.Contains("disabled=", b.Input(name)));
        }
    }

    [Fact]
    public async Task RowSaveNeedsTheoryHoursThenSavesThem()
    {
        var b = await Mapping("Ravi Shah [1002]", 0);
        await b.Click("btnFacultyMappingSave", (b.Name("chkTheory"), "on"));
        Assert.True(b.Alerted("Please enter Theory-Hour(1-100)."));
        // Reopening the popup shows that the refused save stored nothing, so the Theory box is
        // unticked again.
        await b.Post(b.Name("btnFacultyMapping", 0));
        Assert.False(Ticked(b, "chkTheory"));

        await b.Click("btnFacultyMappingSave", (b.Name("chkTheory"), "on"), (b.Name("txtTheoryHour"), "4"));
        Assert.True(b.Alerted("Record Saved Successfully"));
        Assert.Equal("4", Value(b, "txtTheoryHour"));
        Assert.True(Ticked(b, "chkTheory"));
    }

    [Fact]
    public async Task SaveAllChecksEveryRowAndReportsARefusedOne()
    {
        var b = await Mapping("Meera Joshi [1003]", 1);
        // Save all checks every row: a ticked Lab with no hours blocks the save with the workload
        // message.
        await b.Click("btnSaveFinal", (b.Name("chkLab"), "on"));
        Assert.True(b.Alerted("Please enter Work Load (1-100)."));

        await b.Click("btnSaveFinal", (b.Name("chkLab"), "on"), (b.Name("txtLabHour"), "2"),
            (b.Name("chkTheory", 1), "on"), (b.Name("txtTheoryHour", 1), "3"));
        Assert.True(b.Alerted("Record Saved Successfully"));
        Assert.Equal(new[] { "2", "3" }, new[] { Value(b, "txtLabHour"), Value(b, "txtTheoryHour", 1) });
        Assert.True(Ticked(b, "chkLab") && Ticked(b, "chkTheory", 1));

        // 150 lies outside 1-100, so an error is alerted, yet reopening shows row 1 changed from 3
        // to 4 while row 0 kept its earlier 2, so valid rows are still saved.
        await b.Click("btnSaveFinal", (b.Name("txtLabHour"), "150"), (b.Name("txtTheoryHour", 1), "4"));
        Assert.True(b.Alerted("Record Not Saved Error !!!"));
        await b.Post(b.Name("btnFacultyMapping", 1));
        Assert.Equal(new[] { "2", "4" }, new[] { Value(b, "txtLabHour"), Value(b, "txtTheoryHour", 1) });
    }

    [Fact]
    public async Task LecturerListShowsSavedHoursUntilTheActivityIsUnticked()
    {
        var b = await Mapping("Kiran Desai [1004]", 2);
        await b.Click("btnFacultyMappingSave", (b.Name("chkWorkShop"), "on"), (b.Name("txtWorkShopHour"), "5"));
        // The close link is a postback event, not a button, so it is raised through __EVENTTARGET.
        await b.Event("lnkCloseSyllabusDetail");
        Assert.Equal("NONE", b.Display("divFaculyMapping"));

        await b.Post(b.Name("btnFacultyList", 2));
        Assert.Equal("Block", b.Display("divPopFList"));
        Assert.Contains("<td>1004</td><td>Kiran Desai</td><td>CE-1A</td><td>&nbsp;</td><td>&nbsp;</td><td>5</td>", b.Html);
        await b.Event("lnkFacultyList");
        Assert.Equal("NONE", b.Display("divPopFList"));

        await b.Post(b.Name("btnFacultyMapping", 2));
        // Leaving the workshop box out of the post, as a browser does for an unticked box, removes
        // the mapping, so Kiran Desai drops from the list.
        await b.Click("btnFacultyMappingSave", (b.Name("chkWorkShop"), null));
        await b.Post(b.Name("btnFacultyList", 2));
        Assert.DoesNotContain("<td>Kiran Desai</td>", b.Html);
    }

    [Fact]
    public async Task ChoosingAnotherLecturerClearsTheSubjects()
    {
        var b = await Subjects("Ravi Shah [1002]");
        // Changing the lecturer text raises its change event, which clears the listed subjects and
        // the heading.
        await b.Event("txtETdrpLecturer", (b.Name("txtETdrpLecturer"), "Meera Joshi [1003]"));
        Assert.Empty(b.Names("btnFacultyMapping"));
        Assert.Equal("", b.Text("lblFacultyNameVD"));
    }
}
