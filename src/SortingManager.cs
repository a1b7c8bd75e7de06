using System.Collections.Generic; //Needed to create lists
using System.Linq; //Needed for OrderByDescending
using UnityEngine;

/// <summary>
/// Reorders rows by copying their field texts between existing objects rather than moving the
/// objects themselves.
/// </summary>
public class SortingManager : MonoBehaviour
{
    public static SortingManager instance;

    private void Awake()
    {
        if (instance == null) { //Check "PersonsManager.cs" for comments that explain it
            instance = this;
        } else {
            Destroy(this);
        }        
    }

    //Note; This is written by hand, so it is subject to a million errors!
    public void SortBy_First()
    {

        // Sorts highest first by the first score; the order of rows with equal scores is kept, as
        // OrderByDescending is stable.
        if (PersonsManager.instance && PersonsManager.instance.newPersonParent != null) //Sort by 1st score
        {
            PeepObj[] list = PersonsManager.instance.newPersonParent.GetComponentsInChildren<PeepObj>();
            // A blank or non-numeric first score counts as 0, so a new row doesn't stop the sort.
            var sortedList = list.OrderByDescending(x => int.TryParse(x.score1.text, out int score) ? score : 0).ToList(); //Orders the entries by their 1st score, highest first

            string[] names = new string[sortedList.Count];
            string[] score1s = new string[sortedList.Count];
            string[] score2s = new string[sortedList.Count];
            string[] totals = new string[sortedList.Count];

            // All texts are read into arrays before any are written, since writing straight into
            // list would overwrite values still to be read.
            for (int i = 0; i < sortedList.Count; i++) //First copy over the contents to some temp lists
            {
                names[i] = sortedList[i].name.text;
                score1s[i] = sortedList[i].score1.text;
                score2s[i] = sortedList[i].score2.text;
                totals[i] = sortedList[i].total.text;
            }

            // list keeps hierarchy order, so the highest score lands in the topmost row.
            for (int i = 0; i < sortedList.Count; i++) //Then paste over the new order to the actual object fields. Essentially everything gets copied over to new objects with a new order
            {
                list[i].name.text = names[i];
                list[i].score1.text = score1s[i];
                list[i].score2.text = score2s[i];
                list[i].total.text = totals[i];
            }
        }

    }

    //I tried to group it into one, but it just kept adding new objects or deleting other ones.. bleh
    public void SortBy_Second()
    {

        if (PersonsManager.instance && PersonsManager.instance.newPersonParent != null) //Sort by 2st score
        {
            PeepObj[] list = PersonsManager.instance.newPersonParent.GetComponentsInChildren<PeepObj>();
            // A blank or non-numeric second score counts as 0 the same way.
            var sortedList = list.OrderByDescending(x => int.TryParse(x.score2.text, out int score) ? score : 0).ToList(); 

            string[] names = new string[sortedList.Count];
            string[] score1s = new string[sortedList.Count];
            string[] score2s = new string[sortedList.Count];
            string[] totals = new string[sortedList.Count];

            for (int i = 0; i < sortedList.Count; i++) //First copy over the contents to some temp lists
            {
                names[i] = sortedList[i].name.text;
                score1s[i] = sortedList[i].score1.text;
                score2s[i] = sortedList[i].score2.text;
                totals[i] = sortedList[i].total.text;
            }

            for (int i = 0; i < sortedList.Count; i++) //Then the paste over the contents to the sorted list
            {
                list[i].name.text = names[i];
                list[i].score1.text = score1s[i];
                list[i].score2.text = score2s[i];
                list[i].total.text = totals[i]; 
            }
        }

    }

    /// <summary>
    /// Used after a row is destroyed, and always sorts by the first score whichever sort was last
    /// chosen.
    /// </summary>
    public void Sort()
    {
        SortBy_First();
    }

    //This is called by the events of the "dangerToggler" Toggle
    public void Event_Toggled_DangerMode()
    {
        // Guards against the toggle firing before the managers or the list parent exist.
        if (PersonsManager.instance && PersonsManager.instance.newPersonParent != null) //If I didnt do this, then the first run NullReferance's, because the Update will not yet be called because of script execution, and it makes no difference
        {
            PeepObj[] list = PersonsManager.instance.newPersonParent.GetComponentsInChildren<PeepObj>();
            foreach(PeepObj peep in list) //Loops through the list, and updates all kill buttons
            {
                peep.Update_KillButtonStatus();
            }
        }
    }

}
