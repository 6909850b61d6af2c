/*
 * Runs one stage's item puzzles, which end in a key for the door. The umbrella and its fitting are
 * collected separately and combined, in either order, into one umbrella. Lending either umbrella
 * to the signboard reveals a book, and collecting the book returns that umbrella, whose name
 * UmbrellaName keeps. Three dials that each count 0 to 9 start BaseAnimation when they show 8, 6,
 * 4. BaseAnimation locks the menu, hint and item slots while the board animates and the ball
 * appears, and ItemGet3 unlocks them when the ball is taken; the ball is then swapped for the key
 * that DoorCloseTap requires.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ名： 校庭
/// </summary>
public class GM_St17 : GM_Base 
{
	[SerializeField]
	private SpriteRenderer[] Item;


    /// <summary>
    /// 傘掛け
    /// </summary>
    [SerializeField]
    private GameObject[] Hock;

    /// <summary>
    /// 黒板のボール
    /// </summary>
    [SerializeField]
    private GameObject[] BaseBall;

    /// <summary>
    /// Screen
    /// </summary>
    [SerializeField]
    private GameObject[] ScreenObj;


    /// <summary>
    /// 傘
    /// </summary>
    [SerializeField]
    private GameObject[] UmbrellaObj;

    /// <summary>
    /// 金庫のランプアニメーション
    /// </summary>
    [SerializeField]
    private tk2dSprite[] TenkeyBtn;


    /// <summary>
    /// Receives the ButtonDown message that BaseAnimation sends to start the board animation.
    /// </summary>
    [SerializeField]
    private GameObject BaseAnime;

    /// <summary>
    /// BaseAnimation shows these three frames in turn, 0 then 1 then 2, half a second apart.
    /// </summary>
    [SerializeField]
    private SpriteRenderer[] BaseAnimationObj;

    /// <summary>
    /// BallTap0 hides this and shows Item[4] in its place.
    /// </summary>
    [SerializeField]
    private GameObject ItemBall;

   

    /// <summary>
    /// Name of the umbrella item that ScreenTap0 takes; ItemGet2 gives back exactly this item. It
    /// stays empty until ScreenTap0 succeeds.
    /// </summary>
    private string UmbrellaName = string.Empty;

    /// <summary>
    /// 金庫の送信カウント
    /// </summary>
    private int[] SolveCnt = new int[3];

    /// <summary>
    /// 金庫の正解
    /// </summary>
    private int[] AnswerInt = new int[] { 8,6,4};

	public override void Awake()
	{
        base.Awake();
		
    }

	public override void Start () 
	{
        // Each handler is bound by object name within the group given here, one of stage_group,
        // gimmic_group or gimmic_item_group. An object moved to another group needs its lookup
        // changed to match.
        base.Start();

        stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;                       // 傘

        gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;                      // 傘に付いてる黒いやつ

        stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;                       // 本

        gimmic_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;                      // 黒板にめり込んでたボール


        gimmic_item_group.GetGimmicEvent("Item4").DownEvent = ItemGet4;                 // 鍵

        gimmic_group.GetGimmicEvent("Hock").DownEvent = HockUp;                         // 傘掛け

        gimmic_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;                     // テンキー

        stage_group.GetGimmicEvent("BaseBall0").DownEvent = BaseUp;                     // 黒板のボール

        gimmic_group.GetGimmicEvent("BaseAnimation").DownEvent = BaseAnimationUp;       // 黒板のアニメーション


        stage_group.GetGimmicEvent("Screen0").DownEvent = ScreenTap0;                   // 立て看板

        stage_group.GetGimmicEvent("Screen1").DownEvent = ScreenTap1;                   // 立て看板

        gimmic_item_group.GetGimmicEvent("Umbrella").DownEvent = UmbrellaTap;           // 傘

        gimmic_item_group.GetGimmicEvent("UmbrellaHock").DownEvent = UmbrellaHockTap;   // 傘金具



        gimmic_item_group.GetGimmicEvent("Umbrella0").DownEvent = UmbrellaTap0;         // 傘に触った時

        gimmic_item_group.GetGimmicEvent("Umbrella1").DownEvent = UmbrellaTap1;         // 開いていない傘に触った時




        gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;                   // 金庫

        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;                   // 金庫

        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;                   // 金庫


        gimmic_item_group.GetGimmicEvent("Ball0").DownEvent = BallTap0;                 // 黒板にめり込んでたボール
	}

    private void BallTap0()
    {
        ItemBall.SetActive(false);

        Item[4].gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 黒板が回ってボールが落ちる
    /// </summary>
    /// <returns></returns>
    private IEnumerator BaseAnimation()
    {

        // Blocks other input for the whole animation: the text close button, menu, hint and every
        // item slot collider are switched off before the first wait.
        toolB.TextCloseBtn.SetActive(false);

        toolT.MenuBtn.GetComponent<Collider2D>().enabled = false;

        toolT.BtnHint.GetComponent<Collider2D>().enabled = false;

        for(int i = 0 ; i < toolT.UseItemBox.Length ; i++)
        {
            toolT.UseItemBox[i].GetComponent<Collider2D>().enabled = false;

        }

        // Leaves the success message on screen for one second before it is force-closed.
        yield return new WaitForSeconds(1.0f);

        TextForcingClose();

        Singleton<NGUIManager>.Instance.GimmicUnDisp();

        // Starts the animation on BaseAnime; the frame swaps below follow in 0.5-second steps.
        BaseAnime.SendMessage("ButtonDown");

        toolB.UpCloseBtn.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        BaseAnimationObj[0].SetActive(false);

        BaseAnimationObj[1].SetActive(true);

        yield return new WaitForSeconds(0.5f);

        BaseAnimationObj[1].SetActive(false);

        BaseAnimationObj[2].SetActive(true);

        BaseBall[0].SetActive(false);

        BaseBall[1].SetActive(true);


        // Only the menu and hint come back here. The item slots stay locked until ItemGet3
        // collects the ball, so the ball must be taken before items can be used again.
        toolT.MenuBtn.GetComponent<Collider2D>().enabled = true;

        toolT.BtnHint.GetComponent<Collider2D>().enabled = true;

    }


    /// <summary>
    /// テンキーをタップした時の処理
    /// </summary>
    /// <param name="No"></param>
    private void TenkeyTap(int No)
    {
        AudioController.Play("テンキー");

        // Each dial counts 0 to 9 and wraps: a tap at 9 gives 10, which resets to 0. The sprite
        // name is the digit itself, so TenkeyBtn needs sprites named 0 through 9.
        SolveCnt[No]++;

        if (SolveCnt[No] == 10)
        {
            SolveCnt[No] = 0;

        }

        TenkeyBtn[No].SetSprite(SolveCnt[No].ToString());

        int Cnt = 0;

        // Every tap checks all three dials. For example, with the dials at 8 and 6, tapping the
        // third from 3 to 4 completes 8, 6, 4 and Cnt reaches 3.
        for (int i = 0; i < AnswerInt.Length; i++)
        {
            if (SolveCnt[i] == AnswerInt[i])
            {
                Cnt++;
            }
        }

        if (Cnt == AnswerInt.Length)
        {
            // Turning off every dial's collider stops taps from changing a solved code and
            // starting BaseAnimation again.
            for (int i = 0; i < TenkeyBtn.Length; i++)
            {
                TenkeyBtn[i].collider2D.enabled = false;
            }

            Singleton<NGUIManager>.Instance.TextDisp(61);

            AudioController.Play("正解");

            StartCoroutine(BaseAnimation());
        }


    }

    /// <summary>
    /// テンキーをタップした時の処理
    /// </summary>
    private void TenkeyTap0()
    {
        TenkeyTap(0);
    }

    /// <summary>
    /// テンキーをタップした時の処理
    /// </summary>
    private void TenkeyTap1()
    {
        TenkeyTap(1);
    }



    /// <summary>
    /// テンキーをタップした時の処理
    /// </summary>
    private void TenkeyTap2()
    {
        TenkeyTap(2);
    }

    /// <summary>
    /// 傘，傘金具の閉じている方をタップして組み合わせる
    /// </summary>
    private void UmbrellaTap()
    {
        // Combining works from either side: UmbrellaTap needs the fitting selected and
        // UmbrellaHockTap needs the umbrella selected. Both remove the two parts and give
        // item_umbrella02_1_s.
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_umbrella_hock_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            //傘とシャフトが合わさった傘を入手
            Singleton<NGUIManager>.Instance.ItemDelete("item_umbrella_hock_s");

            Singleton<NGUIManager>.Instance.ItemDelete("item_umbrella01_s");

            Singleton<NGUIManager>.Instance.ItemGet("item_umbrella02_1_s");

        }

    }

    /// <summary>
    /// 傘金具の閉じている方をタップして組み合わせる
    /// </summary>
    private void UmbrellaHockTap()
    {
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_umbrella01_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            //傘とシャフトが合わさった傘を入手
            Singleton<NGUIManager>.Instance.ItemDelete("item_umbrella01_s");

            Singleton<NGUIManager>.Instance.ItemDelete("item_umbrella_hock_s");

            Singleton<NGUIManager>.Instance.ItemGet("item_umbrella02_1_s");

        }

    }


    /// <summary>
    /// 傘の開いている方をタップして切り替える
    /// </summary>
    private void UmbrellaTap0()
    {
        // UmbrellaObj[0] and UmbrellaObj[1] are two views of the umbrella, and UmbrellaTap0 and
        // UmbrellaTap1 each swap to the other.
        UmbrellaObj[0].SetActive(false);

        UmbrellaObj[1].SetActive(true);


    }

    /// <summary>
    /// 閉じている方をタップして切り替える
    /// </summary>
    private void UmbrellaTap1()
    {
        UmbrellaObj[0].SetActive(true);

        UmbrellaObj[1].SetActive(false);

    }


    /// <summary>
    /// 立て看板にタップした時
    /// </summary>
    private void ScreenTap0()
    {
        bool ChkFlg = false;
        
        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                // Accepts either the plain or the combined umbrella. If several matching slots are
                // selected, the last one in slot order is the one recorded.
                if (toolT.SpriteName[i] == "item_umbrella01_s" || toolT.SpriteName[i] == "item_umbrella02_1_s")
                {
                    ChkFlg = true;
                    UmbrellaName = toolT.SpriteName[i];
                }
            }
        }

        if (ChkFlg)
        {

            Singleton<NGUIManager>.Instance.ItemDelete(UmbrellaName);
            
            ScreenObj[0].SetActive(false);
            
            ScreenObj[1].SetActive(true);

            // Item[2] is the book. It appears whenever the signboard takes an umbrella while the
            // book is hidden, including again after ItemGet2 has hidden it.
            if (!Item[2].gameObject.activeSelf)
            {
                Item[2].gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// 黒板を回す
    /// </summary>
    private void BaseAnimationUp()
    {
    }



    /// <summary>
    /// 立て看板にタップした時
    /// </summary>
    private void ScreenTap1()
    {


    }

    /// <summary>
    /// 校舎にタップした時
    /// </summary>
    private void BaseUp()
    {
    }

    /// <summary>
    /// 傘掛けに触れた時
    /// </summary>
    private void HockUp()
    {
    }

    /// <summary>
    /// 金庫に触れた時
    /// </summary>
    private void TenkeyUp()
    {
        
    }

    /// <summary>
    /// 傘回収
    /// </summary>
    private void ItemGet0()
    {
        Item[0].gameObject.SetActive(false);

        Singleton<NGUIManager>.Instance.ItemGet("item_umbrella01_s");

        Singleton<NGUIManager>.Instance.TextDisp(48);


    }

    /// <summary>
    /// 傘に付いてる黒い金具回収
    /// </summary>
    private void ItemGet1()
    {
        // Collecting the fitting also hides both Hock states.
        Item[1].gameObject.SetActive(false);

        Hock[0].gameObject.SetActive(false);

        Hock[1].gameObject.SetActive(false);

        Singleton<NGUIManager>.Instance.ItemGet("item_umbrella_hock_s");

        Singleton<NGUIManager>.Instance.TextDisp(49);

    }

    /// <summary>
    /// 本回収
    /// </summary>
    private void ItemGet2()
    {
        Item[2].gameObject.SetActive(false);

        // Returns the umbrella that ScreenTap0 took and puts the signboard back in its first
        // state.
        Singleton<NGUIManager>.Instance.ItemGet(UmbrellaName);

        ScreenObj[0].SetActive(true);

        ScreenObj[1].SetActive(false);

    }

    /// <summary>
    /// ボール回収
    /// </summary>
    private void ItemGet3()
    {
        Item[3].gameObject.SetActive(false);

        //ボールを入手
        Singleton<NGUIManager>.Instance.ItemGet("item_ball_01_s");

        //メニューとヒントとアイテム欄を触れるように戻す
        toolT.MenuBtn.GetComponent<Collider2D>().enabled = true;


        toolT.BtnHint.GetComponent<Collider2D>().enabled = true;


        // Turns back on every item slot collider that BaseAnimation left off.
        for (int i = 0; i < toolT.UseItemBox.Length; i++)
        {
            toolT.UseItemBox[i].GetComponent<Collider2D>().enabled = true;

        }


    }


    /// <summary>
    /// 鍵回収
    /// </summary>
    private void ItemGet4()
    {
        // The ball is used up in exchange for the key.
        Singleton<NGUIManager>.Instance.ItemDelete("item_ball_01_s");

        Singleton<NGUIManager>.Instance.ItemGet("item_key_s");

        Singleton<NGUIManager>.Instance.TextDisp(6);
    }


    override public void DoorCloseTap()
    {
        // The key must be selected in the item bar when the door is tapped; it is then removed and
        // the door swaps to open. Without it, the refusal sound and message 0 play.
        bool ChkFlg = false;

        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_key_s")
                {
                    ChkFlg = true;

                }
            }
        }

        if (ChkFlg)
        {
            AudioController.Play("鍵");

            AudioController.Play("ドア開く");

            toolT.ItemDelete("item_key_s");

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
