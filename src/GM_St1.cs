/*
 * Adds an opening sequence and a key puzzle on top of GM_Base. Start hides Info and the toolbar
 * and binds Item0 to ItemGet0. Ending the opening fades to black, swaps the opening for the game
 * UI, shows banners and fades back. The key shows only while the bench pillow is lifted, and
 * DoorCloseTap opens the door only when the key is the selected toolbar item, which uses the key
 * up.
 */
using UnityEngine;
using System.Collections;

public class GM_St1 : GM_Base {

    [SerializeField]
    private SpriteRenderer Item;

    [SerializeField]
    private GameObject Opening;

    [SerializeField]
    private GameObject OpeningCollider;
    [SerializeField]
    private GameObject Info;

    [SerializeField]
    private GameObject Toolbar;

    [SerializeField]
    private Animation Label;

    public override void Awake()
    {
        base.Awake();
    }
    public override void Start()
    {
        // base.Start has to run first, because it finds the objects and binds the default handlers
        // that this method adds to.
        base.Start();
        this.Info.SetActive(false);
        this.Toolbar.SetActive(false);
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
    }

    /// <summary>
    /// Called by the base FeadOut once the scene's first fade ends; it plays the Label animation.
    /// </summary>
    public override void StartFeadEnd()
    {
        Label.Play();

    }

    public void OpeningGoEnd()
    {
        AudioController.Play("ボタン");
        StartCoroutine(RetrurnFead());
    }

	public void OpeningEnd()
	{

		StartCoroutine(RetrurnFead());
	}

    /// <summary>
    /// Fades to black with FeadIn and waits for it to finish, so Info, Toolbar and Opening are
    /// swapped while hidden. It then waits 0.5 s, shows banners and fades back in.
    /// </summary>
    IEnumerator RetrurnFead()
    {
        this.FeadBG.SetColor(0);
	    yield return StartCoroutine(this.FeadIn());
	    this.Info.SetActive(true);
	    this.Toolbar.SetActive(true);
	    this.Opening.SetActive(false);
	    yield return new WaitForSeconds(0.5f);

		if (Singleton<AdManager>.Instance != null)
		{
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
		}
       yield return StartCoroutine(RetrurnFeadOut());
    }
	
	IEnumerator RetrurnFeadOut()
	{
        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float diff = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interval = 0.5f;							//フェード完了までの時間

        // Mirrors the base FeadOut but skips InputObj.InitEnd and StartFeadEnd, and also turns off
        // OpeningCollider.
        while(diff<=interval){
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp( 1f, 0f, diff/interval );
            this.FeadBG.SetColor(alpha);
            yield return null;

        }

        FeadCollider.SetActive(false);
        FeadBG.SetActive(false);
        this.OpeningCollider.SetActive(false);
	}

    public override void BenchPillowUp()
    {
        base.BenchPillowUp();
        // The key sprite and its collider follow the pillow, so the key is visible and tappable
        // only while the pillow is lifted.
        Item.enabled = true;
        Item.collider2D.enabled = true;
    }
    public override void BenchPillowDown()
    {
        base.BenchPillowDown();
        Item.enabled = false;
        Item.collider2D.enabled = false;
    }

    private void ItemGet0()
    {
        // Deactivating the object removes the key for the rest of the scene, and the key then
        // moves to the toolbar as item_key_s.
        Item.gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
        Singleton<NGUIManager>.Instance.TextDisp(6);
    }

    public override void DoorCloseTap()
    {
        bool Key = false;

        // The key counts only in a slot that is both pushed and holding item_key_s. The loop reads
        // ItemPushFlg and SpriteName up to ItemBox's length, so all three arrays need the same
        // size.
        for (int i = 0; i < toolT.ItemBox.Length; i++) {
            if (toolT.ItemPushFlg[i]) {
                if (toolT.SpriteName[i] == "item_key_s") {
                    Key = true;
                }
            }
        }
        if (Key)
        {
        AudioController.Play("鍵");
        AudioController.Play("ドア開く");
            // The key is used up and the closed door is swapped for the open one, whose tap the
            // base DoorOpenTap handles.
            toolT.ItemDelete("item_key_s");
            DoorClose.SetActive(false);
            DoorOpen.SetActive (true);
        }
        else
        {
        AudioController.Play("ドア開かない");
            Singleton<NGUIManager>.Instance.TextDisp (0);
        }
    }
}
