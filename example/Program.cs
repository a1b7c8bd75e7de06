/*
 * Runs the scoreboard from the console. Load_Scene builds the managers, the list content, the
 * danger toggle and a row prefab in code. Main then reads one command per line and turns it into
 * the call a click or a keystroke would make. Row numbers in commands count the active PeepObj
 * rows under the content in hierarchy order, and the rows are looked up afresh for every line.
 * After each line, whether or not it threw, every row's four fields are printed with a mark for a
 * shown close button, followed by the content's height.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Does the engine's part: builds what the scene and the row prefab hold, and turns typed lines
/// into clicks and typing.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed for any unknown command, and for a set or kill whose row number or field did not
    /// resolve.
    /// </summary>
    const string Commands = "Commands: add | set ROW FIELD [TEXT] (FIELD: name, score1, score2, total) | sort1 | sort2 | danger | kill ROW (1 is the top row)";

    //Returns the scene's root objects, the managers first
    public static GameObject[] Load_Scene()
    {
        var managers = new GameObject();
        PersonsManager persons = managers.AddComponent<PersonsManager>();
        managers.AddComponent<SortingManager>();

        var content = new GameObject(); //The list's content is both the parent and the resizer
        // One RectTransform serves as both, so the rows added under it and the height written to
        // the resizer are read from the same object by Main and by the tests.
        persons.newPersonParent = persons.resizer = content.AddComponent<RectTransform>();

        var toggle = new GameObject();
        persons.dangerToggler = toggle.AddComponent<Toggle>(); //Off

        //The row prefab: four input fields and the close button on child objects
        var row = new GameObject();
        PeepObj peep = row.AddComponent<PeepObj>();
        peep.name = Add_Child(row).AddComponent<TMP_InputField>();
        peep.score1 = Add_Child(row).AddComponent<TMP_InputField>();
        peep.score2 = Add_Child(row).AddComponent<TMP_InputField>();
        peep.total = Add_Child(row).AddComponent<TMP_InputField>();
        peep.killButtonObject = Add_Child(row);
        persons.newPersonPrefab = row;

        return new[] { managers, content, toggle };
    }

    static GameObject Add_Child(GameObject parent)
    {
        var child = new GameObject();
        child.transform.SetParent(parent.transform);
        return child;
    }

    //A click flips the toggle, then its event runs
    public static void Click_DangerToggle()
    {
        PersonsManager.instance.dangerToggler.isOn = !PersonsManager.instance.dangerToggler.isOn;
        // The toggle raises no event when isOn changes, so the handler is called by hand, after
        // the flip.
        SortingManager.instance.Event_Toggled_DangerMode();
    }

    public static void Main()
    {
        Load_Scene();
        PersonsManager persons = PersonsManager.instance;
        string line;
        while ((line = Console.ReadLine()) != null) {
            // Splitting into at most four words lets the text of set keep its spaces: "set 2 name
            // Ann Lee" gives words[3] = "Ann Lee".
            string[] words = line.Trim().Split(' ', 4);
            PeepObj[] rows = persons.newPersonParent.GetComponentsInChildren<PeepObj>();
            // Rows count from 1. A missing, non-numeric or out-of-range number leaves peep null,
            // as "kill 5" does with four rows, and the guarded cases below then fall through to
            // the help text.
            PeepObj peep = words.Length > 1 && int.TryParse(words[1], out int i) && i >= 1 && i <= rows.Length ? rows[i - 1] : null;
            // An unknown field name, or a line of fewer than three words, leaves field null in the
            // same way.
            TMP_InputField field = peep == null || words.Length < 3 ? null : words[2] switch {
                "name" => peep.name,
                "score1" => peep.score1,
                "score2" => peep.score2,
                "total" => peep.total,
                _ => null
            };
            try {
                switch (words[0]) {
                    case "add": persons.Add_Person(); break;
                    // With no TEXT the field is emptied.
                    case "set" when field != null: field.text = words.Length > 3 ? words[3] : ""; break;
                    case "sort1": SortingManager.instance.SortBy_First(); break;
                    case "sort2": SortingManager.instance.SortBy_Second(); break;
                    case "danger": Click_DangerToggle(); break;
                    case "kill" when peep != null:
                        // Closing goes through the row's own path only while its close button is
                        // shown, since only then could it be clicked.
                        if (peep.killButtonObject.activeSelf) {
                            peep.Kill_Peep();
                        } else {
                            Console.WriteLine("The close button of row " + words[1] + " is hidden; turn danger on first");
                        }
                        break;
                    default: Console.WriteLine(Commands); break;
                }
            } catch (Exception e) {
                // The exception is logged rather than rethrown, so one failing command does not
                // end the loop and the rows are still printed.
                Debug.LogException(e);
            }

            foreach (PeepObj p in persons.newPersonParent.GetComponentsInChildren<PeepObj>()) {
                Console.WriteLine($"{p.name.text} | {p.score1.text} | {p.score2.text} | {p.total.text}" + (p.killButtonObject.activeSelf ? "  [x]" : ""));
            }
            Console.WriteLine("height " + persons.resizer.sizeDelta.y);
        }
    }
}
