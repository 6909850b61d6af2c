/*
 * Runs a card and picture popup. Start restores unlocked cards from PlayerPrefs and hides the
 * object. Update opens a picture when a touch ends over one, and CardGetAction unlocks the next
 * card and shows its picture. Card N counts as unlocked when the key CardN holds N, and CardGetCnt
 * holds how many cards have been collected. Opening a picture disables its collider until
 * PicturePopUpOff turns all picture colliders back on.
 */
using UnityEngine;

public class MoviePopUp : MonoBehaviour {
	
	public GameObject MoviePopUpObj;
	public GameObject MovieAllCollider;
	
	public tk2dSprite[] CardSprite;
	private int CardGetCnt;
	

	public GameObject PictureUpObj;
	public GameObject[] PictureObj;
	
	public GameObject PicturePopUpObj;
	
	public tk2dSprite MovieBtn;
	
	public Camera PictureCamera;
	public Camera PicturePopUpCamera;
	
	
	void Start () {
		{
			// Card N is unlocked only when key CardN equals N. A missing key reads as 0, so the
			// card stays locked.
			CardGetCnt=PlayerPrefs.GetInt("CardGetCnt");
			
			if (PlayerPrefs.GetInt("Card1")==1){
			CardSprite[0].collider.enabled = true;
			CardSprite[0].SetSprite("movie_card_1");
			}
			if (PlayerPrefs.GetInt("Card2")==2){
			CardSprite[1].collider.enabled = true;
			CardSprite[1].SetSprite("movie_card_2");
			}
			if (PlayerPrefs.GetInt("Card3")==3){
			CardSprite[2].collider.enabled = true;
			CardSprite[2].SetSprite("movie_card_3");
			}
			// Deactivating itself also stops Update, so touches are not checked until this object
			// is turned back on.
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
	   if (Input.touchCount>0)
	   {
		   if (Input.GetTouch(0).phase==TouchPhase.Ended)
		    {
              // A 3D raycast from PictureCamera, so the pictures need 3D colliders. Only the first
              // touch is read, and only in the frame it ends.
              Ray ray = PictureCamera.ScreenPointToRay(Input.GetTouch(0).position);
             RaycastHit hit;
			  if (Physics.Raycast(ray,out hit,Mathf.Infinity))
			{
					if (hit.transform.name=="picture_1")
					{
					      PictureUp1On();
					
					}
               if (hit.transform.name=="picture_2")
					{
					     PictureUp2On();
					
					}
               if (hit.transform.name=="picture_3")
					{
					       PictureUp3On();
					
					}
				}
            }
		}
	}
	
	
	
	public void MoviePopUpOn()
	{
		MoviePopUpObj.SetActive(true);
	}
	public void MoviePopUpOff()
	{
		MoviePopUpObj.SetActive(false);
	}
	
	public void PicturePopUpOn()
	{
		PicturePopUpObj.SetActive(true);
		MovieAllCollider.collider.enabled = true;
	}
	
	public void PicturePopUpOff()
	{
		PicturePopUpObj.SetActive(false);
		for (int i=0; i < PictureObj.Length; i++)
		{
			PictureObj[i].collider.enabled = true;
		}
	}
	
	
	/// <summary>
	/// Hides every picture and turns MovieAllCollider's collider back off, which undoes
	/// PicturePopUpOn.
	/// </summary>
	public void PictureUpOff()
	{
		PictureUpObj.SetActive(false);
		MovieAllCollider.collider.enabled = false;
		//モニタを表示させないようにする
		for (int i=0;i<PictureObj.Length; i++){
			PictureObj[i].SetActive(false);
		}
	}
	
	
	public void PictureUp1On()
	{
	
		PictureUpObj.SetActive(true);
		
		PictureObj[0].SetActive(true);
		// Disabling the collider stops the shown picture from being hit again; PicturePopUpOff
		// turns it back on.
		PictureObj[0].collider.enabled=false;
		PicturePopUpObj.SetActive (true);
	}
	
	public void PictureUp2On()
	{
		
		PictureUpObj.SetActive(true);
		PictureObj[1].SetActive(true);
		PictureObj[1].collider.enabled=false;
		PicturePopUpObj.SetActive (true);
	}
	
	public void PictureUp3On()
	{
		
		PictureUpObj.SetActive(true);
		PictureObj[2].SetActive(true);
		PictureObj[2].collider.enabled=false;
		PicturePopUpObj.SetActive (true);
	}
	
	
	
	public void CardGetAction()
	{
		// The guard checks the cached count, and then the stored count is reloaded and raised. For
		// example, a stored 1 becomes 2 and Card2 is set to 2.
		if (CardGetCnt<=4)
		{
			CardGetCnt=PlayerPrefs.GetInt("CardGetCnt");
			CardGetCnt++;
			PlayerPrefs.SetInt("CardGetCnt",CardGetCnt);
			PlayerPrefs.SetInt("Card"+CardGetCnt,CardGetCnt);
			
			
		}
		
		
		// The checks run from the highest card down, so the picture shown is that of the highest
		// unlocked card.
		if (PlayerPrefs.GetInt("Card3")==3)
			{
				CardSprite[2].collider.enabled = true;
			CardSprite[2].SetSprite("movie_card_3");
			PictureUpObj.SetActive(true);
			
			PictureObj[2].SetActive(true);
			PicturePopUpObj.SetActive (true);
			
			
			}
		else if (PlayerPrefs.GetInt("Card2")==2)
			{
			CardSprite[1].collider.enabled = true;
			CardSprite[1].SetSprite("movie_card_2");
			PictureUpObj.SetActive(true);
            PictureObj[1].SetActive(true);
			PicturePopUpObj.SetActive (true);
		
			}
		else if (PlayerPrefs.GetInt("Card1")==1)
		{
			CardSprite[0].collider.enabled = true;
			CardSprite[0].SetSprite("movie_card_1");
			PictureUpObj.SetActive(true);
		     PictureObj[0].SetActive(true);
			PicturePopUpObj.SetActive (true);
		}
	}
	
}
