/*
 * Runs a room stage. Awake finds the stage and gimmick groups, the toolbars, the fade overlay and
 * the input trigger by tag. Start then binds each named tap area to a virtual handler and fades
 * the scene in from black. The handlers here give default reactions such as showing text, swapping
 * pillow objects or playing sounds, and many are empty hooks for a stage subclass to override.
 * Clearing follows an order: DoorOpenTap enables the Clear collider, and ClearAnime then sends
 * StageSave, hides the overlay and shows the clear ads. The fade coroutines share FeadBG and
 * FeadCollider, and FeadOut releases input through InputObj.InitEnd only after its fade ends.
 */
using System;
using UnityEngine;
using System.Collections;

public class GM_Base : Singleton<GM_Base> {

    public StageGroup stage_group;
    public GimmicGroup gimmic_group;
    public GimmicItemGroup gimmic_item_group;
    public NGUI_Toolbar_T toolT;
    public NGUI_Toolbar_B toolB;

    public UISprite      FeadBG;
    public GameObject FeadCollider;

    public GameObject DoorClose;
    public GameObject DoorOpen;
    public GameObject BenchUp0;
    public GameObject BenchUp1;
    public GameObject Clear;

    /// <summary>
    /// Holds the last name passed to GimmicDisp, and stays empty until that method is called.
    /// </summary>
    public string GimmicName = string.Empty;

    private string GimmicItemName = string.Empty;

    private InputEventTrigger InputObj;

    public virtual void Awake()
    {
        // FindGameObjectWithTag returns only active objects and null when nothing matches, so
        // every tagged object must be present and active or this chained GetComponent call throws.
        this.stage_group = GameObject.FindGameObjectWithTag("StageGroup").GetComponent<StageGroup>();
        this.gimmic_group = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
        this.gimmic_item_group = GameObject.FindGameObjectWithTag("GimmicItemGroup").GetComponent<GimmicItemGroup>();
        this.toolT = GameObject.FindGameObjectWithTag("Toolbar_T").GetComponent<NGUI_Toolbar_T>();
        this.toolB = GameObject.FindGameObjectWithTag("Toolbar_B").GetComponent<NGUI_Toolbar_B>();
        this.FeadCollider = GameObject.FindGameObjectWithTag("FeadCollider");
        this.FeadBG = GameObject.FindGameObjectWithTag("FeadBG").GetComponent<UISprite>();

        this.InputObj = GameObject.FindGameObjectWithTag("Input").GetComponent<InputEventTrigger>();
    }
    public virtual void Start()
    {

        AudioController.Play("BGM");

        // Banners are skipped in the scene named st1 and whenever no AdManager instance exists.
        if (Application.loadedLevelName != "st1" && Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
        }

        // GameObject.Find returns only active objects, so these lookups must run before DoorOpen
        // and BenchUp1 are deactivated below.
        this.DoorClose = GameObject.Find ("DoorClose");
        this.DoorOpen = GameObject.Find ("DoorOpen");
        this.BenchUp0 = GameObject .Find ("BenchUp0");
        this.BenchUp1 = GameObject .Find ("BenchUp1");
        this.Clear = GameObject .Find ("Clear");

        // Each tap area is looked up by name and given its handler. Because the handlers are
        // virtual, a subclass override is the one that runs, even though the base class binds them
        // here.
        stage_group.GetGimmicEvent("DoorClose").DownEvent = DoorCloseTap;
        stage_group.GetGimmicEvent("DoorOpen").DownEvent = DoorOpenTap;
        stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
        stage_group.GetGimmicEvent("Picture0").DownEvent = Picture0Up;
        stage_group.GetGimmicEvent("Picture1").DownEvent = Picture1Up;
        stage_group.GetGimmicEvent("Picture2").DownEvent = Picture2Up;
        stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;
        stage_group.GetGimmicEvent("GardenTree").DownEvent = GardenTreeUp;
        stage_group.GetGimmicEvent("Bench").DownEvent = BenchUp;

        gimmic_group.GetGimmicEvent("BenchUp0").DownEvent = BenchPillowUp;
        gimmic_group.GetGimmicEvent("BenchUp1").DownEvent = BenchPillowDown;
        gimmic_group.GetGimmicEvent("BenchDown").DownEvent = BenchDownUp;

        stage_group.GetGimmicEvent("Shelf").DownEvent = ShelfUp;

        gimmic_group.GetGimmicEvent("Helicopter").DownEvent = HelicopterUp;
        gimmic_group.GetGimmicEvent("Aquarium").DownEvent = AquariumUp;
        gimmic_group.GetGimmicEvent("Chick").DownEvent = ChickUp;

        // A tap on the Clear area takes the same path as the ClearBtn component, through
        // ClearBtnPush.
        stage_group.GetGimmicEvent("Clear").DownEvent = ClearBtnPush;

        // Sets the starting state of the room: the door is closed and only the lowered-pillow
        // object is shown.
        this.DoorOpen.SetActive(false);
        this.BenchUp1.SetActive(false);

        // The overlay is set to opaque black first so that the first frame is covered, and FeadOut
        // then lowers its alpha to 0.
        this.FeadBG.color = new Color(0f,0f,0f,1f);
        StartCoroutine(FeadOut());
    }

    /// <summary>
    /// Hook that FeadOut calls last, after input is released. It is empty here.
    /// </summary>
    public virtual void StartFeadEnd()
    {

    }

    public virtual void CutinAnimeEnd()
    {

    }

    public virtual void DoorCloseTap()
    {

    }

    public virtual void DoorOpenTap()
    {
        // Turning off the open door's collider stops repeat taps, and turning on Clear's collider
        // is what makes the clear step reachable.
        this.DoorOpen.collider2D.enabled = false;
        this.Clear.collider2D.enabled = true;
    }

    public virtual void TableUp()
    {

    }

    public virtual void Picture0Up()
    {
        Singleton<NGUIManager>.Instance.TextDisp(1);
    }

    public virtual void Picture1Up()
    {
        Singleton<NGUIManager>.Instance.TextDisp(1);
    }

    public virtual void Picture2Up()
    {
        Singleton<NGUIManager>.Instance.TextDisp(1);
    }

    public virtual void WindowUp()
    {
        // Range with int arguments excludes its maximum, so rand is 0 or 1, and texts 2 and 3 each
        // show about half the time.
        int rand = UnityEngine.Random.Range (0, 2);
        if (rand == 0)
        {
            Singleton<NGUIManager>.Instance.TextDisp(2);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(3);
        }
    }

    public virtual void GardenTreeUp()
    {

    }

    public virtual void BenchUp()
    {

    }

    /// <summary>
    /// BenchPillowUp and BenchPillowDown swap BenchUp0 and BenchUp1, so exactly one of the two is
    /// active after either call.
    /// </summary>
    public virtual void BenchPillowUp()
    {
        AudioController.Play("クッション");
        BenchUp0.SetActive(false);
        BenchUp1.SetActive(true);
    }

    public virtual void BenchPillowDown()
    {
        AudioController.Play("クッション");
        BenchUp0.SetActive(true);
        BenchUp1.SetActive(false);
    }

    public virtual void BenchDownUp()
    {
        Singleton<NGUIManager>.Instance.TextDisp(4);
    }

    public virtual void ShelfUp()
    {

    }
    public virtual void HelicopterUp()
    {

    }
    public virtual void AquariumUp()
    {
        AudioController.Play("水槽");
        Singleton<NGUIManager>.Instance.TextDisp(5);
    }

    public virtual void ChickUp()
    {

    }

    public void ClearBtnPush()
    {
        // Running ClearAnime as a coroutine lets its waits pass across frames instead of blocking
        // the frame.
        StartCoroutine(ClearAnime());
    }

    public virtual IEnumerator ClearFead()
    {
        // Shows the overlay and raises its alpha from 0 to 1 over one second, which leaves the
        // screen black.
        this.FeadCollider.SetActive(true);
        FeadBG.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float diff = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interval = 1f;							//フェード完了までの時間

        // Lerp clamps its factor to the range 0 to 1, so the last pass, where diff has just passed
        // interval, still sets exactly 1. Halfway through, at diff 0.5, the alpha is 0.5.
        while(diff<=interval){
                diff = Time.timeSinceLevelLoad - starttime;

                float alpha = Mathf.Lerp( 0f, 1f, diff/interval );

                this.FeadBG.SetColor(alpha);
            yield return null;

        }
    }

    public virtual IEnumerator ClearAnime()
    {
        // Disabled first so that another tap during the waits cannot start a second ClearAnime.
        this.Clear.collider2D.enabled = false;

        Debug.Log("あとで乱数");
        // Find returns null when no active object is named SavetoSaver, and the SendMessage call
        // then throws. The message is sent before any wait.
        GameObject.Find("SavetoSaver").SendMessage("StageSave");

        yield return new WaitForSeconds(0.3f);

        FeadCollider.SetActive(false);
        FeadBG.SetActive(false);

        // adenable defaults to adon when the key was never stored, so the rectangle ad shows
        // unless the settings turn ads off.
        if (Singleton<AdManager>.Instance != null && PlayerPrefs.GetString("adenable", "adon") == "adon")
        {

            Singleton<AdManager>.Instance.RectangleShow("クリア");
        }

        yield return new WaitForSeconds(0.2f);

        // Runs about 0.5 s after the tap: 0.3 s before the overlay is hidden, then 0.2 s more.
        Singleton<NGUIManager>.Instance.RectangleDisp();

    }

    public virtual void GimmicDisp(string Name)
    {
        GimmicName = Name;
    }

    public virtual void GimmicItemDisp(string Name)
    {
        GimmicItemName = Name;
    }

    public virtual void GimmicItemUse(string ItemBoxName)
    {

    }
    public virtual void GimmicItemUnUse(string ItemBoxName)
    {

    }
    /// <summary>
    /// Same ramp as ClearFead but over 0.5 s. It leaves the overlay and its collider active, so the
    /// caller has to hide them afterwards.
    /// </summary>
    public virtual IEnumerator FeadIn()
    {
        this.FeadCollider.SetActive(true);
        FeadBG.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float diff = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interval = 0.5f;							//フェード完了までの時間

        while(diff<=interval){
                diff = Time.timeSinceLevelLoad - starttime;

                float alpha = Mathf.Lerp( 0f, 1f, diff/interval );

                this.FeadBG.SetColor(alpha);
            yield return null;
        }
    }

    public virtual IEnumerator FeadOut()
    {
        // Lowers the alpha from 1 to 0 over 0.5 s; for example, 0.25 s in the alpha is 0.5.
        float starttime = Time.timeSinceLevelLoad;			//現在のtimeSinceLevelLoadを手に入れる
        float diff = Time.timeSinceLevelLoad - starttime;	//カレント時刻からスタート時のtimeSinceLevelLoadを引いて差分を取る。
        float interval = 0.5f;							//フェード完了までの時間

        while(diff<=interval){
                diff = Time.timeSinceLevelLoad - starttime;

                float alpha = Mathf.Lerp( 1f, 0f, diff/interval );

                this.FeadBG.SetColor(alpha);
            yield return null;

        }
        // Only after the fade ends does this run, in order: hide the overlay, initialise input,
        // then call the StartFeadEnd hook.
        this.FeadCollider.SetActive(false);
        FeadBG.SetActive(false);
        this.InputObj.InitEnd();
        this.StartFeadEnd();
    }

    public void TextForcingClose()
    {
        // Acts only while the text is shown: it hides the text and its close button and brings
        // back UpCloseBtn. Otherwise it does nothing.
        if (this.toolB.Text.gameObject.activeSelf)
		{
            this.toolB.Text.gameObject.SetActive(false);
            this.toolB.TextCloseBtn.gameObject.SetActive(false);
            this.toolB.UpCloseBtn.gameObject.SetActive(true);
        }
    }
}
