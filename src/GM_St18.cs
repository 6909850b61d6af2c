/*
 * Runs one stage in which a three-dial lock yields a pencil that, once sharpened, opens the door.
 * Each dial counts 0 to 5, and showing 3, 1, 5 starts BaseAnimation, which grows the pencil into
 * view and only then makes it tappable. The collected pencil and sharpener are combined in either
 * order through ItemDokking. Using the result on the lock's pen slot in TenkeyPenTap sets
 * TenkeyClear, the only flag DoorCloseTap checks.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ名： 給食室
/// </summary>
public class GM_St18 : GM_Base 
{


	/// <summary>
	/// ItemGet0 turns Item[0] into the sharpener item and ItemGet1 turns Item[1] into the pencil
	/// item; Item[1] is also the object BaseAnimation scales up.
	/// </summary>
	[SerializeField]
	private GameObject[] Item;




    /// <summary>
    /// 金庫のランプアニメーション
    /// </summary>
    [SerializeField]
    private tk2dSprite[] TenkeyBtn;

    /// <summary>
    /// 金庫のランプアニメーション
    /// </summary>
    [SerializeField]
    private GameObject Tenkey;

    /// <summary>
    /// 金庫のランプアニメーション
    /// </summary>
    [SerializeField]
    private tk2dSprite[] TenkeyLamp;

    /// <summary>
    /// 金庫の正解判定
    /// </summary>
    private bool TenkeyClear = false;

    /// <summary>
    /// 金庫の送信カウント
    /// </summary>
    private int[] SolveCnt = new int[3];

    /// <summary>
    /// 金庫の正解
    /// </summary>
    private int[] AnswerInt = new int[] { 3,1,5};

    /// <summary>
    /// 金庫の鉛筆
    /// </summary>
    [SerializeField]
    private SpriteRenderer[] TenkeyPen;


	public override void Awake()
	{
        base.Awake();
		
    }

	public override void Start () 
	{
        base.Start();

        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;                  // 机の奥にあるやつ

        gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;

        gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;                   // 金庫の0

        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;                   // 金庫の１

        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;                   // 金庫の2

        gimmic_group.GetGimmicEvent("TenkeyPen").DownEvent = TenkeyPenTap;                  // 金庫に穴あける

        stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;                    // 金庫の本体

        stage_group.GetGimmicEvent("Base").DownEvent = BaseUp;                      // 部屋


        gimmic_item_group.GetGimmicEvent("Pencil0").DownEvent = PencilTap;              // 鉛筆をタップした時

        gimmic_item_group.GetGimmicEvent("Sharpener").DownEvent = SharpenerTap;         // 鉛筆削りにタップした時
	}


    /// <summary>
    /// 鉛筆と鉛筆削りの当たり判定処理
    /// </summary>
    private void ItemDokking()
    {
        // Called from PencilTap or SharpenerTap once the other part is selected; both parts are
        // removed and replaced by the sharpened pencil, item_pencil_s.
        Singleton<NGUIManager>.Instance.ItemDelete("item_pencil_01_s");

        Singleton<NGUIManager>.Instance.ItemDelete("item_sharpener_s");

        Singleton<NGUIManager>.Instance.ItemGet("item_pencil_s");

        Singleton<NGUIManager>.Instance.TextDisp(72);

    }

    /// <summary>
    /// 鉛筆と削りの判定
    /// </summary>
    private void PencilTap()
    {
        // Searches the selected item slots for the sharpener. SharpenerTap does the same the other
        // way round, so either tap merges the two.
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_sharpener_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            ItemDokking();

        }
    }

    /// <summary>
    /// 鉛筆と削りの判定
    /// </summary>
    private void SharpenerTap()
    {
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_pencil_01_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            ItemDokking();

        }
    }


    private IEnumerator BaseAnimation()
    {

        // The close button stays hidden until the pencil has finished growing.
        toolB.TextCloseBtn.SetActive(false);

        yield return new WaitForSeconds(1.0f);

        TextForcingClose();

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;


        // Scales Item[1] from 0 to 1 over 0.5 seconds; for example, at a diff of 0.25 the scale is
        // 0.5. On the last frame diff can pass 0.5, where Mathf.Lerp clamps to 1.
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            float scale = Mathf.Lerp(0, 1.0f, diff / interval);

            Item[1].transform.localScale = new Vector3(scale, scale, 1.0f);

            yield return null;
        }

        // The collider is turned on only after the growth, so the pencil cannot be collected while
        // it is still growing.
        Item[1].GetComponent<Collider2D>().enabled = true;

        toolB.TextCloseBtn.SetActive(true);


    }


    /// <summary>
    /// テンキーの種類の処理
    /// </summary>
    /// <param name="No"></param>
    private void TenkeyTap(int No)
    {
        AudioController.Play("テンキー");

        // Each dial counts 0 to 5 and wraps from 6 back to 0; the sprite is Graphic_ plus the
        // digit, so Graphic_0 through Graphic_5 must exist. For example, dial 0 needs three taps
        // from 0 to show 3.
        SolveCnt[No]++;

        if (SolveCnt[No] == 6)
        {
            SolveCnt[No] = 0;

        }

        TenkeyBtn[No].SetSprite("Graphic_" + SolveCnt[No]);

        int Cnt = 0;

        for (int i = 0; i < AnswerInt.Length; i++)
        {
            if (SolveCnt[i] == AnswerInt[i])
            {
                Cnt++;
            }
        }

        // Solving the dials turns them off and starts BaseAnimation but does not set TenkeyClear;
        // the door still waits for TenkeyPenTap.
        if (Cnt == AnswerInt.Length)
        {
            for(int i = 0 ; i <TenkeyBtn.Length ; i++ )
            {
                TenkeyBtn[i].collider2D.enabled = false;
            }

            Singleton<NGUIManager>.Instance.TextDisp(61);

            StartCoroutine(BaseAnimation());
        }
      

    }

    private void TenkeyTap0()
    {
        TenkeyTap(0);
    }

    private void TenkeyTap1()
    {
        TenkeyTap(1);
    }

    private void TenkeyTap2()
    {
        TenkeyTap(2);
    }

    /// <summary>
    /// 金庫本体
    /// </summary>
    private void TenkeyUp()
    {
    }

    /// <summary>
    /// 部屋本体
    /// </summary>
    private void BaseUp()
    {
        
    }

    /// <summary>
    /// 金庫のペンを管轄する
    /// </summary>
    private void TenkeyPenTap()
    {
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                // Requires the sharpened item_pencil_s; the unsharpened item_pencil_01_s is not
                // accepted here.
                if (toolT.SpriteName[i] == "item_pencil_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            Singleton<NGUIManager>.Instance.ItemDelete("item_pencil_s");

            TenkeyLamp[0].SetSprite("tenkey_lamp_clear");

            TenkeyLamp[1].SetSprite("tenkey_lamp_clear");

            Singleton<NGUIManager>.Instance.TextDisp(60);

            // Turning off the pen slot and lock colliders stops the solved lock from taking
            // another tap.
            TenkeyPen[0].collider2D.enabled = false;

            TenkeyPen[0].renderer.enabled = true;
            TenkeyPen[1].renderer.enabled = true;

            Tenkey.collider2D.enabled = false;

            TenkeyClear = true;

            AudioController.Play("正解");

        }
    }

    public override void Picture1Up()
    {
        Singleton<NGUIManager>.Instance.TextDisp(51);
    }


    /// <summary>
    /// 鉛筆削り回収
    /// </summary>
    private void ItemGet0()
    {
        Item[0].SetActive(false);

        Singleton<NGUIManager>.Instance.ItemGet("item_sharpener_s");

        Singleton<NGUIManager>.Instance.TextDisp(50);

    }

    /// <summary>
    /// 鉛筆回収
    /// </summary>
    private void ItemGet1()
    {
        Item[1].SetActive(false);

        Singleton<NGUIManager>.Instance.ItemGet("item_pencil_01_s");

        Singleton<NGUIManager>.Instance.TextDisp(52);

    }




    override public void DoorCloseTap()
    {

        // Opens only once TenkeyPenTap has set TenkeyClear; otherwise the refusal sound and
        // message 0 play.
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
