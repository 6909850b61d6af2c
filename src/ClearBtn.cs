/*
 * Passes a clear-button press on to the GM_Base singleton, and does nothing when that singleton
 * does not exist.
 */
using UnityEngine;

public class ClearBtn : MonoBehaviour {

	public void ClearBtnPush()
    {
        if (Singleton<GM_Base>.Instance != null)
        {
            Singleton<GM_Base>.Instance.ClearBtnPush();
        }
    }
}
