/*
 * Runs one stage's puzzle chain: collecting the paper item, using it on the calendar, then
 * entering a tilt sequence by tipping the device, which unlocks the door. MemoTap uses up the
 * paper item and sets Acclera. From then on, Update watches the accelerometer while the Picture1
 * view is open. Each tilt starts the Shake coroutine, which records the direction at SolveCnt and
 * lights the matching lamps. Five correct entries set TenkeyClear, which DoorCloseTap checks.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ名： お化け屋敷
/// </summary>
public class GM_St16 : GM_Base {



    [SerializeField]
    private SpriteRenderer[] Item;

    /// <summary>紙</summary>
    [SerializeField]
    private SpriteRenderer Note;

    /// <summary>花</summary>
    [SerializeField]
    private GameObject[] Flower;

    /// <summary>カレンダー</summary>
    [SerializeField]
    private SpriteRenderer[] Memo;





    /// <summary>
    /// Stays false until MemoTap uses up the paper item; Update reads no tilt input before that.
    /// </summary>
    private bool Acclera = false;



    // 正解の動作
    private string[] SolveString = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    // Solveのカウント
    private int SolveCnt = 0;
    // Solveのカウント
    private int SolveOkCnt = 0;

    /// <summary>
    /// 正解
    /// </summary>
    private string[] AnswerString = new string[] { "R", "L", "L", "R", "L" };

    /// <summary>
    /// 金庫のランプアニメーション
    /// </summary>
    [SerializeField]
    private tk2dSprite[] Lamp;

    /// <summary>
    /// 金庫の正解判定
    /// </summary>
    private bool TenkeyClear = false;

    /// <summary>
    /// 金庫の画像
    /// </summary>
    [SerializeField]
    private GameObject PictureUp;

    /// <summary>
    /// シェイク判定フラグ
    /// </summary>
    private bool ShakeFlg = true;


    /// <summary>
    /// 蝶のカレンダー上げて移動
    /// </summary>
    [SerializeField]
    private GameObject Butterfly;

    public override void Awake()
    {
        base.Awake();
    }

	public override void Start () 
	{
        base.Start();

        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;                          //紙(レースのとこ)

        gimmic_group.GetGimmicEvent("Note").DownEvent = NoteTap;                            // 紙

        gimmic_group.GetGimmicEvent("Flower0").DownEvent = FlowerTap0;                      // 花
        gimmic_group.GetGimmicEvent("Flower1").DownEvent = FlowerTap1;                      // 花

        stage_group.GetGimmicEvent("BaseFlower").DownEvent = BaseFlowerUp;                  // 絵画の額の花

        gimmic_group.GetGimmicEvent("FlowerMark").DownEvent = FlowerMarkUP;                 // 絵画の額の花？

        gimmic_group.GetGimmicEvent("Memo").DownEvent = MemoTap;                            // カレンダー
	}

    void Update()
    {

        // All three must hold: the Picture1 view is showing, MemoTap has set up the calendar, and
        // no Shake coroutine is running. Shake clears ShakeFlg before its first yield, so a held
        // tilt starts one coroutine rather than one per frame.
        if (GimmicName == "Picture1" && Acclera && ShakeFlg)
        {
            Vector3 dir = Input.acceleration;

            // Only a lateral reading beyond 0.5 either way counts, so a near-level device records
            // nothing.
            if (dir.x > 0.5f)
            {
                StartCoroutine(Shake("R"));

            }
            else if (dir.x < -0.5f)
            {
                StartCoroutine(Shake("L"));

            }
        }
    }

    IEnumerator Shake(string vectol)
    {
        AudioController.Play("テンキー");

        TextForcingClose();
        ShakeFlg = false;

        SolveString[SolveCnt] = vectol;

        // A right tilt swings the picture to -5 degrees around z, and a left tilt to +5.
        int tartget = (vectol == "R") ? -5 : 5;

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.2f;

        while(diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            float rote = Mathf.Lerp(0, tartget,diff / interval); 

            PictureUp.transform.localRotation = Quaternion.Euler(0,0,rote);

            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            float rote = Mathf.Lerp(tartget, 0, diff / interval);

            PictureUp.transform.localRotation = Quaternion.Euler(0, 0, rote);
            
            yield return null;
        }

        // Checks only the position just entered. For example, entering R, L, R, R, L against R, L,
        // L, R, L marks positions 0, 1, 3 and 4 clear and position 2 as an error, leaving
        // SolveOkCnt at 4.
        if (SolveString[SolveCnt] == AnswerString[SolveCnt])
        {
            // Lamp holds two rows of five: entry n lights Lamp[n] and Lamp[n + 5], so the array
            // needs at least ten elements.
            Lamp[SolveCnt].SetSprite("tenkey_lamp_clear");
            Lamp[SolveCnt + 5].SetSprite("tenkey_lamp_clear");
            SolveOkCnt++;
        }
        else
        {
            Lamp[SolveCnt].SetSprite("tenkey_lamp_error");
            Lamp[SolveCnt + 5].SetSprite("tenkey_lamp_error");
        }

        SolveCnt++;

        if (SolveCnt == SolveString.Length)
        {
            yield return new WaitForSeconds(0.5f);
            if (SolveOkCnt == SolveString.Length)
            {
               
                Singleton<NGUIManager>.Instance.TextDisp(60);
                // ShakeFlg stays false on success, so Update ignores any further tilts in this
                // stage.
                TenkeyClear = true;
                AudioController.Play("正解");
                yield break;
            }
            else
            {
                // Any mistake resets every lamp, every entry and both counters, so the sequence
                // restarts at position 0.
                for (int i = 0; i < Lamp.Length; i++)
                {
                    Lamp[i].SetSprite("tenkey_lamp_blanc");

                }

                for (int i = 0; i < SolveString.Length; i++)
                {
                    SolveString[i] = string.Empty;

                }

                SolveOkCnt = 0;

                SolveCnt = 0;

                Singleton<NGUIManager>.Instance.TextDisp(59);
                AudioController.Play("不正解");
                yield return new WaitForSeconds(0.5f);
                // Tilt input resumes only after the failure message and a half-second pause.
                ShakeFlg = true;
            }

           

        }
        else
        {
            // Between entries, tilt input stays blocked for a further 0.25 seconds after the
            // picture returns to level.
            yield return new WaitForSeconds(0.25f);
            ShakeFlg = true;
        }


    }

    /// <summary>
    /// 蝶がカレンダーに張り付いた後の処理
    /// </summary>
    public void ButterflyMoveEnd()
    {
        // MemoTap moves Memo[0] under PictureUp, so once this activates it, the calendar swings
        // with the picture.
        Memo[0].gameObject.SetActive(true);

    }


    public override void Picture1Up()
    {
        return;
    }

    /// <summary>
    /// 絵画の額の花
    /// </summary>
    private void BaseFlowerUp()
    {
        return;

    }

    /// <summary>
    /// 絵画の額？の花
    /// </summary>
    private void FlowerMarkUP()
    {
    }



    private void FlowerTap0()
    {
        // Flower[0] and Flower[1] are two states of one flower, and each tap handler shows the
        // other state.
        Flower[0].SetActive(false);
        Flower[1].SetActive(true);

    }

    private void FlowerTap1()
    {
        Flower[0].SetActive(true);
        Flower[1].SetActive(false);

    }

    /// <summary>
    /// 紙に触れた時
    /// </summary>
    private void NoteTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(46);
    }

    /// <summary>
    /// カレンダーに触れた時
    /// </summary>
    private void MemoTap()
    {
        // Looks for the paper item among the selected item slots; the loop has no break, so any
        // selected matching slot is enough.
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_memo_s")
                {
                    ChkFlg = true;
                }
            }
        }

        if (ChkFlg)
        {
            Singleton<NGUIManager>.Instance.ItemDelete("item_memo_s");

            // Turning off the calendar's collider stops the paper from being applied twice.
            Memo[0].collider2D.enabled = false;

            Memo[0].renderer.enabled = true;
            Memo[1].renderer.enabled = true;

            Singleton<NGUIManager>.Instance.TextDisp(47);

            // Reparenting the calendar and the butterfly under PictureUp makes both rotate with
            // the picture during Shake.
            Memo[0].transform.parent = PictureUp.transform;

            Butterfly.transform.parent = PictureUp.transform;

            Acclera = true;

        }

    }



    /// <summary>
    /// 紙回収
    /// </summary>
    private void ItemGet0()
    {
        AudioController.Play("紙");

        Item[0].gameObject.SetActive(false);

        Singleton<NGUIManager>.Instance.ItemGet("item_memo_s");

        // Showing the note and turning on its collider lets NoteTap respond only after the paper
        // has been collected.
        Note.renderer.enabled = true;

        Note.collider2D.enabled = true;

        Singleton<NGUIManager>.Instance.TextDisp(45);

    }

    /// <summary>
    /// ドアに触れた時
    /// </summary>
    override public void DoorCloseTap()
    {

        // The door opens only after the tilt sequence is entered correctly; otherwise the refusal
        // sound and message 0 play.
        if (TenkeyClear)
        {

            AudioController.Play("ドア開く");

            DoorClose.SetActive(false);
            DoorOpen.SetActive(true);

        }
        else
        {
            AudioController.Play("ドア開かない");
            Singleton<NGUIManager>.Instance.TextDisp(0);
        }
    }
	
}
