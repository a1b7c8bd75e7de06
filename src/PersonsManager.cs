using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the row prefab, the list parent, the resized area and the danger toggle; other scripts
/// reach it through instance.
/// </summary>
public class PersonsManager : MonoBehaviour
{
    public static PersonsManager instance;

    public GameObject newPersonPrefab; //What prefab will be instantiated when we push add
    public Transform newPersonParent; //Where the prefab will be instantiated in the hierarchy

    //Resizing list on add
    public RectTransform resizer; //What will we resize depending on what we have

    public Toggle dangerToggler; //This Toggle will dictate if the kill buttons are active or not, locking you from deleting an entry accidentially

    private void Awake()
    {
        if (instance == null) { //Like a singleton, have instance that sits here to grab what you want to do with PersonsManager, and avoids another necessary way of grabbing it
            instance = this;
        } else {
            // Removes only this component from its object, so any second copy's GameObject stays
            // alive.
            Destroy(this); //If one already exists, destroy to not worry about multiple, as you would get from doing FindObjectOfType or GetComponent<>
        }
    }

    public void Add_Person()
    {
        if (newPersonPrefab != null && newPersonParent != null) //Because this shit sometimes doesnt get picked up in the inspector, I moved it to its own method, which is called upon pressing the ADD button
        {
            Instantiate(newPersonPrefab, newPersonParent); //Does what you would think
        }

        // Passes 0 because the new row is already parented by Instantiate and so is counted.
        Resize_List(0);
    }

    //Wrote this by hand, so it is subject to error (seems counterintuitive because I suck, but you know what I mean; dont trust it)
    public void Resize_List(int modifier)
    {
        if (resizer != null && newPersonParent != null) 
        {
            // This counts every child of the parent, not only rows, so other children add height
            // too.
            int childCount = newPersonParent.childCount + modifier; //Could GetComponentsInChildren<PeepObj>, but this counts all child objects of the parent, and should be incredibly cpu efficient; it is only called on add & kill, so use it well
            float elementHeight = 50; //When I hardcode everything, make sure to write down what the heights were
            float padding = 0;
            // The clamp keeps the gap count at zero or more when there are no rows.
            float wantedSizeY = (childCount*elementHeight) + (Mathf.Clamp(childCount-1, 0, 99999) * padding); //The 99999 put in to prevent some negative value
                
            // Only the height changes; the width is kept as it was.
            resizer.sizeDelta = new Vector2(resizer.sizeDelta.x, wantedSizeY); //Give the resizer a new height to resize accordingly
        }
    }
}
