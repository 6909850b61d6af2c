/*
 * Lets door animation events notify the assigned GM object, by message name, when the door
 * finishes closing or opening.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour {

    [SerializeField]
    private GameObject GM;

    public void DoorCloseEnd()
    {
        GM.SendMessage("DoorCloseEnd");
    }
    public void DoorOpenEnd()
    {
        GM.SendMessage("DoorOpenEnd");
    }
}
