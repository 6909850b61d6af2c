using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
    IEnumerator StartGame()
    {
        // Waits one second before loading scene "1st".
        yield return new WaitForSeconds(1);
        Application.LoadLevel("1st");
    }
}
