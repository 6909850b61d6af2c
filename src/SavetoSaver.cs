/*
 * Records the current stage as cleared. It raises the saved highest cleared stage when needed,
 * sets the stage's own clear key, and sends a clear log to the server.
 */
using UnityEngine;

public class SavetoSaver : MonoBehaviour {

	string StageNo;
	
	void Start () {
		// The stage number is the scene name minus its first two characters.
		StageNo = Application.loadedLevelName.Substring(2);
	}
	
	public void StageSave()
	{
		int clear_stage = PlayerPrefs.GetInt("ClearStageNo", 0);
		int cstage = int.Parse(StageNo);
		// The highest cleared number only ever grows, so replaying an earlier stage never lowers
		// it.
		if(cstage > clear_stage){
			PlayerPrefs.SetInt("ClearStageNo", cstage);
		}
		PlayerPrefs.SetString("ClearStage_"+StageNo, "clear");
		ActTransmission.PostData[] pdalist = new ActTransmission.PostData[1]{
			new ActTransmission.PostData("clearstage", StageNo)
		};
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, pdalist));
	}
}
