using UnityEngine;
using TMPro;

/// <summary>
/// One row of the scoreboard, holding a name, two scores and a total as text fields; the close
/// button's visibility follows the danger toggle.
/// </summary>
public class PeepObj : MonoBehaviour
{
    public TMP_InputField name;
    public TMP_InputField score1;
    public TMP_InputField score2;
    public TMP_InputField total;

    [Space(5)]
    public GameObject killButtonObject; //The Close button

    private void Awake()
    {
        
        Update_KillButtonStatus(); //If this object is new, and we are INITIALIZING, make the kill button visible or not, depending if the dangerToggler said we are in Danger Mode
    }

    public void Kill_Peep()
    {
        Destroy(gameObject); //This is dead simple, but moved to a method so I can tweak it etc later
    }

    /// <summary>
    /// Runs while the row is still a child of the list parent, so the resize passes -1 to leave it
    /// out of the count.
    /// </summary>
    private void OnDestroy() //Update sorts and resizes when destroyed
    {
        // Checked because the managers may already be destroyed when the scene unloads.
        if (SortingManager.instance) {
            SortingManager.instance.Sort();
        }
        if (PersonsManager.instance) {
            PersonsManager.instance.Resize_List(-1);
        }
    }

    //Updates the state of the close button
    public void Update_KillButtonStatus() //Called by the dangerToggler's event, and when a new object wakes up
    {
        //If we have all objects, update it without using NullRef's
        if (killButtonObject && PersonsManager.instance != null && PersonsManager.instance.dangerToggler != null) {
            killButtonObject.SetActive(PersonsManager.instance.dangerToggler.isOn); //Make it grab the isOn bool of the Toggle and using that to make the kill button appear or not
        }

    }

}
