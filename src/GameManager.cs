/*
 * Wires tap handlers to named gimmicks and animates the scene's props in response. Start looks up
 * each gimmick by name, assigns a method to its DownEvent, then records rest poses and hides the
 * objects that begin hidden. Several handlers swap two alternate objects or toggle a transform
 * between a saved and a raised pose. The sink and toilet handlers start coroutines that fade
 * sprite alpha using Time.timeSinceLevelLoad, and the sink handlers share the two-flag waterEarn
 * array that WaterEarnCheck reads.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
 
	[SerializeField]
	private GimmicGroup gimmic_group;

	[SerializeField]
	private StageGroup stage_group;

	//ShinkTap ---
	[SerializeField]
	private GameObject sink_tap;
	
	/// <summary>
	/// Index 0 is shown by ShinkCapOn and index 1 by ShinkCapOff; Start hides index 0, matching
	/// waterEarn[1] starting false.
	/// </summary>
	[SerializeField]
	private GameObject[] sink_cap;
	
	[SerializeField]
	private GameObject sink_water;

	[SerializeField]
	private SpriteRenderer sink_cap_sprite;
	//------

	//ToliletCode ---
	[SerializeField]
	private GameObject toilet_code;

	/// <summary>
	/// CoverOn shows index 0 and hides index 1, and CoverOff does the reverse; Start hides index 0.
	/// </summary>
	[SerializeField]
	private GameObject[] toilet_cover;

	[SerializeField]
	private SpriteRenderer[] toilet_water;
	//------

	//Tank ---
	[SerializeField]
	private GameObject tank_cover;

	/// <summary>
	/// Closed pose captured in Start; TankCoverAction compares against it to tell which way to
	/// toggle.
	/// </summary>
	private Vector3 tank_coverpos;
	//--

	//BedSheet ---
	[SerializeField]
	private SpriteRenderer[] bed_sheets;

	[SerializeField]
	private GameObject bed_pillow;

	/// <summary>
	/// Rest pose captured in Start, which PillowAction uses the same way.
	/// </summary>
	private Vector3 bed_pillowpos;
	//--

	//Hole ---
	[SerializeField]
	private GameObject hole;

	[SerializeField]
	private GameObject hole_cover;
	//--

	private bool[] waterEarn = new bool[2];


	void Start () {

		//GimmicEventInput-----
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;

		//検証用
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;
		gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		//--------------------

		sink_cap[0].SetActive (false);
		sink_water.SetActive (false);
		toilet_cover[0].SetActive (false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive (false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
	}

	void HoleCoverTap()
	{
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	void PillowAction()
	{
		// Vector3 == in Unity is approximate, so the pillow counts as resting when within a tiny
		// distance of the saved pose. From there it is lifted to y = 3.7, and from any other pose
		// it goes back to rest.
		if (bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		}
		else
		{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

	void BedSheetsOn()
	{
		bed_sheets [0].SetActive (false);
		bed_sheets [1].SetActive (true);
	}

	void BedSheetsOff()
	{
		bed_sheets [0].SetActive (true);
		bed_sheets [1].SetActive (false);
	}

	void TankCoverAction()
	{
		if (tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			// Raised to y = 1.58 and turned to 355° about z (5° clockwise); the else branch
			// restores the saved position and zero rotation.
			tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos ;
			tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
		}
	}

	/// <summary>
	/// waterEarn[0] tracks whether sink_water is shown, and each toggle restarts WaterEarnCheck so
	/// the cap sprite can react.
	/// </summary>
	void TapAction()
	{
		if (sink_water.activeSelf)
		{
			sink_water.SetActive (false);
			waterEarn[0] = false;
			StartCoroutine(WaterEarnCheck());
		} 
		else
		{
			sink_water.SetActive (true);
			waterEarn[0] = true;
			StartCoroutine(WaterEarnCheck());
		}
	}

	void ShinkCapOn()
	{
		sink_cap[0].SetActive (true);
		sink_cap[1].SetActive (false);
		waterEarn [1] = true;
		StartCoroutine(WaterEarnCheck ());
	}

	void ShinkCapOff()
	{
		sink_cap[0].SetActive (false);
		sink_cap[1].SetActive (true);
		waterEarn [1] = false;
		StartCoroutine(WaterEarnCheck ());
	}

	/// <summary>
	/// Fades sink_cap_sprite in over 1 s when the water runs, the cap is on and the sprite is fully
	/// clear. It fades out when the cap is off and the sprite is fully opaque. Turning the water
	/// off with the cap on matches neither branch, so the sprite keeps its alpha.
	/// </summary>
	IEnumerator WaterEarnCheck()
	{
		if (waterEarn [0] && waterEarn [1])
		{
			if (sink_cap_sprite.color.a == 0)
			{
				// The tap and both caps stop taking taps during the fade, so no second check can
				// run a competing fade on the same sprite.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;
				// Mathf.Lerp clamps t to 1, so the pass made once diff exceeds 1 sets alpha to
				// exactly 1 (or 0 in the fade-out below). The exact == 0 and == 1 tests depend on
				// that.
				while( diff <= interval )
				{
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp( 0 , 1 , diff/interval );
					sink_cap_sprite.color = new Color( 1 , 1 ,1 , alpha );
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		} 
		else if (waterEarn [1] == false)
		{
			if (sink_cap_sprite.color.a == 1)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;
				while( diff <= interval )
				{
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp( 1 , 0 , diff/interval );
					sink_cap_sprite.color = new Color( 1 , 1 ,1 , alpha );
					yield return null;
				}
				
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// The two coroutines run side by side. The pulse lasts about 0.1 s while ToiletWaterAnime
	/// keeps the code's collider off for about 4 s, so a new tap can't overlap a running sequence.
	/// </summary>
	void CodeAction()
	{
		StartCoroutine (ToiletCodeScale ());
		StartCoroutine (ToiletWaterAnime ());
	}

	IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime;
			// Grows x and y to 1.02 over 0.05 s, and the second loop shrinks them back to 1.
			float value = Mathf.Lerp( 1 , 1.02f , diff/interval );
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp( 1.02f , 1 , diff/interval );
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
	}

	/// <summary>
	/// Timeline: index 1 fades in over 0.5 s, a 0.5 s pause, both fade out over 1.5 s, a 0.5 s
	/// pause, then index 0 fades back in over 1 s, about 4 s in total.
	/// </summary>
	IEnumerator ToiletWaterAnime()
	{
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0 , 1 , diff/interval );
			toilet_water[1].color = new Color( 1,1,1 , alpha );
			yield return null;
		}

		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 1 , 0 , diff/interval );
			toilet_water[0].color = new Color( 1,1,1 , alpha );
			toilet_water[1].color = new Color( 1,1,1 , alpha );
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);
		interval = 1;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0 , 1 , diff/interval );
			toilet_water[0].color = new Color( 1,1,1 , alpha );
			yield return null;
		}

		yield return null;

		toilet_code.collider2D.enabled = true;
	}

	void CoverOn()
	{
		toilet_cover [0].SetActive (true);
		toilet_cover [1].SetActive (false);
	}

	void CoverOff()
	{
		toilet_cover [0].SetActive (false);
		toilet_cover [1].SetActive (true);
	}

	public void ItemGet(GameObject obj)
	{
		Debug.Log ("ItemGet");
	}

	/// <summary>
	/// These empty handlers still matter: GimmicEventBase.ButtonDown shows its UpObj only when
	/// DownEvent is non-null, so assigning one enables that view switch.
	/// </summary>
	void ChairUp()
	{

	}

	void Chair2Up()
	{

	}

	void TableUp()
	{

	}

	void TableCenterUp()
	{

	}

	void TableLeftUp()
	{

	}

	void TableRightUp()
	{

	}

	void TableTopUp()
	{

	}

	void TrushUp()
	{

	}

	void SinkUp()
	{

	}

	void ToiletUp()
	{

	}

	void TankUp()
	{
		
	}

	void PipeUp()
	{
		
	}

	void WindowUp()
	{
		
	}

	void Bed_B_Up()
	{
		
	}

	void Bed_T_Up()
	{
		
	}


	void HoleUp()
	{
		
	}


	void PosterUp()
	{
		
	}
}
