/*
 * Checks the scoreboard through the same scene that Program builds. xUnit makes a new instance for
 * each test, so the field initializers give every test a fresh scene. Each test fills the scene
 * with the four Peeps through Add_Person and typed fields, then drives the sort, danger and close
 * paths. It compares each row's four texts, in order, and the content's height. Dispose destroys
 * the scene's root objects after every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//The managers' instances are static, so each test loads the scene afresh and unloads it after
public class ScoreboardTests : System.IDisposable
{
    /// <summary>
    /// Each entry is name, first score, second score and total, separated by single spaces.
    /// </summary>
    static readonly string[] Peeps = { "Ann 5 4 9", "Bob 8 1 9", "Cy 5 7 12", "Di 2 4 6" };

    readonly GameObject[] scene = Program.Load_Scene();
    readonly PersonsManager persons = PersonsManager.instance;

    public void Dispose()
    {
        foreach (GameObject o in scene) {
            // Destroying the roots drops the content and the rows under it along with the
            // managers, before the next test loads its own.
            Object.Destroy(o);
        }
    }

    PeepObj[] Rows() => persons.newPersonParent.GetComponentsInChildren<PeepObj>();

    string[] Texts() => Rows().Select(p => $"{p.name.text} {p.score1.text} {p.score2.text} {p.total.text}").ToArray();

    //Adds one row for each of Peeps and types its fields
    void Add_Peeps()
    {
        foreach (string peep in Peeps) {
            persons.Add_Person();
            string[] t = peep.Split(' ');
            // The row just added is taken as the last one in hierarchy order.
            PeepObj row = Rows().Last();
            (row.name.text, row.score1.text, row.score2.text, row.total.text) = (t[0], t[1], t[2], t[3]);
        }
    }

    [Fact]
    public void Add_Person_puts_a_row_under_the_list_50_high()
    {
        // The width is set so the test can show that it is kept while only the height grows.
        persons.resizer.sizeDelta = new Vector2(300, 0);
        persons.Add_Person();
        persons.Add_Person();
        Assert.Equal(2, Rows().Length);
        // Two rows at 50 each give a height of 100.
        Assert.Equal(new Vector2(300, 100), persons.resizer.sizeDelta);
    }

    [Fact]
    public void SortBy_First_puts_the_highest_first_score_on_top_and_keeps_ties_in_order()
    {
        Add_Peeps();
        SortingManager.instance.SortBy_First();
        // Ann and Cy tie at 5 and stay in the order they were added.
        Assert.Equal(new[] { "Bob 8 1 9", "Ann 5 4 9", "Cy 5 7 12", "Di 2 4 6" }, Texts());
    }

    [Fact]
    public void SortBy_Second_puts_the_highest_second_score_on_top_and_keeps_ties_in_order()
    {
        Add_Peeps();
        SortingManager.instance.SortBy_Second();
        // By second score: Cy 7, then Ann and Di tied at 4 in added order, then Bob 1.
        Assert.Equal(new[] { "Cy 5 7 12", "Ann 5 4 9", "Di 2 4 6", "Bob 8 1 9" }, Texts());
    }

    [Fact]
    public void Kill_Peep_removes_the_row_and_the_rest_sort_by_the_first_score()
    {
        Add_Peeps();
        Program.Click_DangerToggle();
        Rows()[3].Kill_Peep();
        Assert.Equal(new[] { "Bob 8 1 9", "Ann 5 4 9", "Cy 5 7 12" }, Texts());
        // Three rows left, at 50 each.
        Assert.Equal(150, persons.resizer.sizeDelta.y);
    }

    [Fact]
    public void The_danger_toggle_shows_every_close_button_and_new_rows_follow_it()
    {
        Add_Peeps();
        // The toggle starts off, so every close button starts hidden.
        Assert.All(Rows(), p => Assert.False(p.killButtonObject.activeSelf));
        Program.Click_DangerToggle();
        persons.Add_Person();
        Assert.All(Rows(), p => Assert.True(p.killButtonObject.activeSelf));
    }

    [Fact]
    public void A_blank_or_non_numeric_score_sorts_as_0_and_closing_a_row_still_sorts_and_shrinks()
    {
        Add_Peeps();
        Rows()[2].score1.text = "";
        Rows()[3].score2.text = "x";
        SortingManager.instance.SortBy_First();
        // Cy's blank first score counts as 0, below Di's 2.
        Assert.Equal(new[] { "Bob 8 1 9", "Ann 5 4 9", "Di 2 x 6", "Cy  7 12" }, Texts());
        SortingManager.instance.SortBy_Second();
        // Di's "x" counts as 0, below Bob's 1.
        Assert.Equal(new[] { "Cy  7 12", "Ann 5 4 9", "Bob 8 1 9", "Di 2 x 6" }, Texts());
        Program.Click_DangerToggle();
        // Rows()[1] is Ann here, after the second-score sort.
        Rows()[1].Kill_Peep();
        Assert.Equal(new[] { "Bob 8 1 9", "Di 2 x 6", "Cy  7 12" }, Texts());
        Assert.Equal(150, persons.resizer.sizeDelta.y);
    }

    [Fact]
    public void A_second_PersonsManager_removes_only_its_own_component()
    {
        PersonsManager first = PersonsManager.instance;
        var other = new GameObject();
        PersonsManager second = other.AddComponent<PersonsManager>();
        Assert.Same(first, PersonsManager.instance);
        // The second component is destroyed, and a destroyed object compares equal to null.
        Assert.True(second == null);
        // Only the component goes; its GameObject is still alive.
        Assert.True(other);
        Object.Destroy(other);
    }
}
