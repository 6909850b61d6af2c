/*
 * Moves this object onto the position of the assigned Btn object once, when it starts.
 */
using UnityEngine;

public class BtnPos : MonoBehaviour {

    [SerializeField]
    private GameObject Btn;
    void Start()
    {
        this.gameObject.transform.position = Btn.transform.position;
    }
}
