/*
 * Runs one escape-room stage: Start binds tap handlers to named gimmick events, and each handler
 * changes sprites, items, text or sound. The player picks up a lemon, and in the item view taps
 * turn it into a lemon key. With that key selected, the keypad button lights both lamps and sets
 * TenkeyClear, which is what DoorCloseTap checks. A separate five-dial letter lock is stepped up
 * or down by TenkeyTap, and a full match plays TenkeyOk to open the base top.
 */
using System.Collections;
using UnityEngine;

public class GM_St13 : GM_Base
{
    [SerializeField]
    private SpriteRenderer[] Item;

    [SerializeField]
    private GameObject BaseObj;

    [SerializeField]
    private GameObject BaseTopObj;

    [SerializeField]
    private GameObject[] BaseTop;

    [SerializeField]
    private GameObject Tenkey;

    [SerializeField]
    private SpriteRenderer[] TenkeyBtn;

    [SerializeField]
    private SpriteRenderer[] BaseBtn;

    [SerializeField]
    private tk2dSprite[] Number;

    [SerializeField]
    private tk2dSprite[] TenkeyLamp;

    [SerializeField]
    private GameObject[] Lemon;

    private bool TenkeyClear;
    /// <summary>
    /// Letters shown on the dials, indexed by each dial's value 0 to 9.
    /// </summary>
    private string[] SpriteName = { "a", "n", "x", "l", "t", "i", "e", "o", "z", "m" };
    /// <summary>
    /// Current value of each of the five dials, starting at 0. It stays in range 0 to 9 because
    /// TenkeyTap wraps it.
    /// </summary>
    private int[] SolveCnt = new int[5];
    /// <summary>
    /// Target value per dial. TenkeyTap needs all five to match at once.
    /// </summary>
    private int[] AnswerInt= new int[] { 3, 6, 9, 7, 1};

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        stage_group.GetGimmicEvent("Base").DownEvent = BaseUp;
        gimmic_group.GetGimmicEvent("Fruit").DownEvent = FruitUp;
        gimmic_group.GetGimmicEvent("BaseUp").DownEvent = BaseUpTap;
        gimmic_group.GetGimmicEvent("BaseTop").DownEvent = BaseTopUp;
        gimmic_group.GetGimmicEvent("Pole").DownEvent = PoleUp;
        stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
        gimmic_group.GetGimmicEvent("TenkeyBtn").DownEvent = TenkeyBtnPush;
        gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;
        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;
        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;
        gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyTap3;
        gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyTap4;
        gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyTap5;
        gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyTap6;
        gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyTap7;
        gimmic_group.GetGimmicEvent("TenkeyBtn8").DownEvent = TenkeyTap8;
        gimmic_group.GetGimmicEvent("TenkeyBtn9").DownEvent = TenkeyTap9;
        gimmic_item_group.GetGimmicEvent("Lemon0").DownEvent = LemonTap0;
        gimmic_item_group.GetGimmicEvent("Lemon1").DownEvent = LemonTap1;
    }

    /// <summary>
    /// Moves dial No one step, up for "T" and down for "B", then checks the whole lock. All button
    /// colliders are turned off for the 0.25 s press flash, so taps cannot overlap. They come back
    /// on only if the lock is still unsolved, so a solved lock stays frozen.
    /// </summary>
    private IEnumerator TenkeyTap(int No,string Place)
    {
        AudioController.Play("テンキー");
        if (Place == "T")
        {
            // BaseBtn holds the five up buttons at 0 to 4 and the five down buttons at 5 to 9, so
            // it needs at least ten entries.
            BaseBtn[No].enabled = true;
        }
        if (Place == "B")
        {
            BaseBtn[No + 5].enabled = true;
        }
        for (int i = 0; i < BaseBtn.Length; i++)
        {
            BaseBtn[i].collider2D.enabled = false;
        }
        TextForcingClose();
        if(Place=="T")
        {
            SolveCnt[No]++;
        }
        if (Place == "B")
        {
            SolveCnt[No]--;
        }
        // Wraps both ways, so 9 plus one gives 10, which equals SpriteName.Length and becomes 0,
        // and 0 minus one gives -1, which becomes 9. For example, dial 0 reaches its target 3 with
        // three up taps from 0, or with seven down taps (9, 8, 7, 6, 5, 4, 3).
        if (SolveCnt[No] == SpriteName.Length)
        {
            SolveCnt[No] = 0;
        }
        if(SolveCnt[No]==-1)
        {
            SolveCnt[No] = 9;
        }
        Number[No].SetSprite(SpriteName[SolveCnt[No]]);
        yield return new WaitForSeconds(0.25f);
        if (Place == "T")
        {
            BaseBtn[No].enabled = false;
        }
        if (Place == "B")
        {
            BaseBtn[No + 5].enabled = false;
        }
        // Counts dials that equal their targets. Only a count of all five solves the lock.
        int clearnum = 0;
        for(int i=0;i<AnswerInt.Length;i++)
        {
            if(SolveCnt[i]==AnswerInt[i])
            {
                clearnum++;
            }
        }
        if(clearnum==AnswerInt.Length)
        {
            AudioController.Play("正解");
            StartCoroutine(TenkeyOk());
            toolB.UpCloseBtn.SetActive(false);
        }
        else
        {
            for (int i = 0; i < BaseBtn.Length; i++)
            {
                BaseBtn[i].collider2D.enabled = true;
            }
        }
    }

    /// <summary>
    /// Runs after a solve. It closes the current gimmick view, sets GimmicName to "BaseTop" and
    /// sends ButtonDown to BaseTopObj, then 0.5 s later swaps the closed top for the open one.
    /// UpCloseBtn is hidden again after each step.
    /// </summary>
    private IEnumerator TenkeyOk()
    {
        yield return new WaitForSeconds(0.5f);
        GimmicName = "BaseTop";
        NGUIManager.Instance.GimmicUnDisp();
        BaseTopObj.SendMessage("ButtonDown");
        toolB.UpCloseBtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        BaseTop[0].SetActive(false);
        BaseTop[1].SetActive(true);
        toolB.UpCloseBtn.SetActive(false);
    }

    /// <summary>
    /// Events TenkeyBtn0 to TenkeyBtn4 step dials 0 to 4 up, and TenkeyBtn5 to TenkeyBtn9 step the
    /// same dials down.
    /// </summary>
    private void TenkeyTap0()
    {
        StartCoroutine(TenkeyTap(0, "T"));
    }

    private void TenkeyTap1()
    {
        StartCoroutine(TenkeyTap(1, "T"));
    }

    private void TenkeyTap2()
    {
        StartCoroutine(TenkeyTap(2, "T"));
    }

    private void TenkeyTap3()
    {
        StartCoroutine(TenkeyTap(3, "T"));
    }

    private void TenkeyTap4()
    {
        StartCoroutine(TenkeyTap(4, "T"));
    }

    private void TenkeyTap5()
    {
        StartCoroutine(TenkeyTap(0, "B"));
    }
    private void TenkeyTap6()
    {
        StartCoroutine(TenkeyTap(1, "B"));
    }

    private void TenkeyTap7()
    {
        StartCoroutine(TenkeyTap(2, "B"));
    }

    private void TenkeyTap8()
    {
        StartCoroutine(TenkeyTap(3, "B"));
    }

    private void TenkeyTap9()
    {
        StartCoroutine(TenkeyTap(4, "B"));
    }

    private void BaseUp()
    {

    }

    private void BaseUpTap()
    {

    }

    private void BaseTopUp()
    {

    }

    private void PoleUp()
    {

    }

    private void TenkeyUp()
    {

    }

    /// <summary>
    /// Acts only if a selected inventory slot holds the lemon key. Without it the tap does nothing
    /// and shows no text. The loop runs to ItemBox.Length but indexes ItemPushFlg and SpriteName,
    /// so those arrays must be at least that long.
    /// </summary>
    private void TenkeyBtnPush()
    {
        bool key_flg = false;
        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_lemon_key_s")
                {
                    key_flg = true;
                }
            }
        }
        if (key_flg)
        {
            NGUIManager.Instance.ItemDelete("item_lemon_key_s");
            // Turning off the button's collider makes the key usable once. TenkeyClear is the flag
            // that unlocks the door.
            TenkeyBtn[0].collider2D.enabled = false;
            TenkeyBtn[0].enabled = true;
            TenkeyBtn[1].enabled = true;
            TenkeyLamp[0].SetSprite("tenkey_lamp_clear");
            TenkeyLamp[1].SetSprite("tenkey_lamp_clear");
            TenkeyClear = true;
            NGUIManager.Instance.TextDisp(60);
        }
    }

    public override void BenchUp()
    {
        NGUIManager.Instance.TextDisp(36);
    }

    private void FruitUp()
    {
        TextForcingClose();
    }

    /// <summary>
    /// Swaps the first lemon object for the second and shows the item-close button instead of the
    /// gimmick-close one.
    /// </summary>
    private void LemonTap0()
    {
        TextForcingClose();
        AudioController.Play("卵");
        Lemon[0].SetActive(false);
        Lemon[1].SetActive(true);
        toolB.UpCloseBtn.SetActive(false);
        toolB.UpItemCloseBtn.SetActive(true);
    }

    /// <summary>
    /// Replaces the lemon item with the lemon key, the item TenkeyBtnPush looks for.
    /// </summary>
    private void LemonTap1()
    {
        NGUIManager.Instance.ItemDelete("item_lemon_01_s");
        NGUIManager.Instance.ItemGet("item_lemon_key_s");
        NGUIManager.Instance.TextDisp(38);
    }

    private void ItemGet0()
    {
        Item[0].gameObject.SetActive(false);
        NGUIManager.Instance.ItemGet("item_lemon_01_s");
        NGUIManager.Instance.TextDisp(37);
    }

    /// <summary>
    /// Opens the door only after the lemon key has been used on the keypad. Solving the letter lock
    /// alone does not set TenkeyClear.
    /// </summary>
    public override void DoorCloseTap()
    {
        if(TenkeyClear)
        {
            AudioController.Play("ドア開く");
            DoorClose.SetActive(false);
            DoorOpen.SetActive(true);
        }
        else
        {
            AudioController.Play("ドア開かない");
            NGUIManager.Instance.TextDisp(0);
        }
    }
}
