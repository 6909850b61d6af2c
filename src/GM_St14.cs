/*
 * Runs another stage: a light steps through a set of pictures, and a three-dial letter lock on an
 * ice base starts a melt sequence when solved. The melt fades a series of Base sprites and makes
 * the key Item[0] visible and tappable. Picking up that key and having it selected is the only
 * condition DoorCloseTap checks. TenkeyTap follows the same stepping and wrapping scheme as the
 * five-dial lock, with three dials.
 */
using System.Collections;
using UnityEngine;

public class GM_St14 : GM_Base
{
    [SerializeField]
    private SpriteRenderer[] Item;

    [SerializeField]
    private SpriteRenderer[] Pics;

    [SerializeField]
    private SpriteRenderer[] IceBase;

    [SerializeField]
    private SpriteRenderer[] Base;

    [SerializeField]
    private GameObject[] Tenkey;

    [SerializeField]
    private SpriteRenderer[] TenkeyBtn;

    [SerializeField]
    private tk2dSprite[] Number;

    /// <summary>
    /// Index of the picture now shown, cycling from 0 to Pics.Length - 1.
    /// </summary>
    private int LightTapCnt;
    private string[] SpriteName = { "a", "u", "c", "h", "t", "i", "e", "o", "z", "r"};
    private int[] SolveCnt = new int[3];
    private int[] AnswerInt = new int[] { 5, 2, 6 };
    /// <summary>
    /// Next Base layer to fade in. It starts at 1 and is only incremented, so IceAnimation's loop
    /// plays through once.
    /// </summary>
    private int cnt = 1;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        stage_group.GetGimmicEvent("Pic").DownEvent = PicUp;
        gimmic_group.GetGimmicEvent("Light").DownEvent = LightTap;
        stage_group.GetGimmicEvent("IceBase0").DownEvent = IceBaseUp;
        stage_group.GetGimmicEvent("IceBase1").DownEvent = IceBaseUp;
        gimmic_group.GetGimmicEvent("Base0").DownEvent = Base0Tap;
        gimmic_group.GetGimmicEvent("IceTenkey").DownEvent = TenkeyUp;
        stage_group.GetGimmicEvent("IceBaseTenkey").DownEvent = TenkeyUp;
        gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;
        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;
        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;
        gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyTap3;
        gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyTap4;
        gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyTap5;
    }

    /// <summary>
    /// Steps dial No up for "T" or down for "B". Values wrap 9 to 0 and 0 to 9. Button colliders
    /// stay off during the 0.25 s flash and come back only while the lock is unsolved.
    /// </summary>
    private IEnumerator TenkeyTap(int No,string Place)
    {
        AudioController.Play("テンキー");
        if (Place == "T")
        {
            // TenkeyBtn holds the up buttons at 0 to 2 and the down buttons at 3 to 5.
            TenkeyBtn[No].enabled = true;
        }
        if (Place == "B")
        {
            TenkeyBtn[No + 3].enabled = true;
        }
        for (int i = 0; i < TenkeyBtn.Length; i++)
        {
            TenkeyBtn[i].collider2D.enabled = false;
        }
        TextForcingClose();
        if (Place == "T")
        {
            SolveCnt[No]++;
        }
        if (Place == "B")
        {
            SolveCnt[No]--;
        }
        if (SolveCnt[No] == SpriteName.Length)
        {
            SolveCnt[No] = 0;
        }
        if (SolveCnt[No] == -1)
        {
            SolveCnt[No] = 9;
        }
        Number[No].SetSprite(SpriteName[SolveCnt[No]]);
        yield return new WaitForSeconds(0.25f);
        if (Place == "T")
        {
            TenkeyBtn[No].enabled = false;
        }
        if (Place == "B")
        {
            TenkeyBtn[No + 3].enabled = false;
        }
        int clearnum = 0;
        for (int i = 0; i < AnswerInt.Length; i++)
        {
            if (SolveCnt[i] == AnswerInt[i])
            {
                clearnum++;
            }
        }
        // On a solve both keypad objects stop taking taps. The text shown here has no close
        // button, and IceAnimation hides it later.
        if (clearnum == AnswerInt.Length)
        {
            Tenkey[0].collider2D.enabled = false;
            Tenkey[1].collider2D.enabled = false;
            NGUIManager.Instance.TextDisp(61);
            toolB.TextCloseBtn.SetActive(false);
            AudioController.Play("正解");
            StartCoroutine(IceAnimation());
        }
        else
        {
            for (int i = 0; i < TenkeyBtn.Length; i++)
            {
                TenkeyBtn[i].collider2D.enabled = true;
            }
        }
    }

    /// <summary>
    /// Blocks the base, menu and hint buttons and waits 1 s. It then closes the gimmick view, sets
    /// GimmicName to "IceBase" and fades each Base layer in over the one below it.
    /// </summary>
    private IEnumerator IceAnimation()
    {
        Base[0].collider2D.enabled = false;
        toolT.MenuBtn.collider2D.enabled = false;
        toolT.BtnHint.collider2D.enabled = false;
        yield return new WaitForSeconds(1f);
        NGUIManager.Instance.GimmicUnDisp();
        GimmicName = "IceBase";
        toolB.Text.gameObject.SetActive(false);
        toolB.UpCloseBtn.SetActive(false);
        // For example, with three Base sprites it fades Base[1] in and hides Base[0], then fades
        // Base[2] and Item[0] in together and hides Base[1].
        while (cnt < Base.Length)
        {
            // starttime and diff reset for each layer. The clip plays only on the first layer.
            float starttime = Time.timeSinceLevelLoad;
            float diff = Time.timeSinceLevelLoad - starttime;
            float interval = 1.5f;
            if (cnt == 1)
            {
                AudioController.Play("氷溶ける");
            }
            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                // Alpha goes linearly from 0 to 1 across 1.5 s. At diff 0.75 it is 0.5, and
                // Mathf.Lerp clamps it to 1 once diff passes the interval, which also ends the
                // loop.
                float alpha = Mathf.Lerp(0f, 1f, diff / interval);
                Base[cnt].color = new Color(1f, 1f, 1f, alpha);
                if (cnt == Base.Length - 1)
                {
                    Item[0].color = new Color(1f, 1f, 1f, alpha);
                }
                yield return null;
            }
            // The lower layer is hidden only after the upper one is fully opaque, so the picture
            // never shows a gap.
            Base[cnt-1].enabled = false;
            yield return new WaitForSeconds(1f);
            cnt++;
        }
        IceBase[0].SetActive(false);
        IceBase[1].SetActive(true);
        // The key becomes tappable only after the melt. Menu and hint are restored at the same
        // time.
        Item[0].collider2D.enabled = true;
        toolT.MenuBtn.collider2D.enabled = true;
        toolT.BtnHint.collider2D.enabled = true;
        NGUIManager.Instance.TextDisp(41);
    }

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

    /// <summary>
    /// Events TenkeyBtn3 to TenkeyBtn5 step dials 0 to 2 down.
    /// </summary>
    private void TenkeyTap3()
    {
        StartCoroutine(TenkeyTap(0, "B"));
    }

    private void TenkeyTap4()
    {
        StartCoroutine(TenkeyTap(1, "B"));
    }

    private void TenkeyTap5()
    {
        StartCoroutine(TenkeyTap(2, "B"));
    }

    private void Base0Tap()
    {
        AudioController.Play("氷タッチ");
        NGUIManager.Instance.TextDisp(40);
    }

    private void TenkeyUp()
    {
        TextForcingClose();
    }

    private void IceBaseUp()
    {

    }

    private void PicUp()
    {

    }

    /// <summary>
    /// Each tap shows only the next picture. LightTapCnt starts at 0, so the first tap shows
    /// Pics[1], and with three pictures the taps go 1, 2, 0, 1. Every landing on index 2 shows the
    /// extra text.
    /// </summary>
    private void LightTap()
    {
        TextForcingClose();
        LightTapCnt++;
        if (LightTapCnt == Pics.Length)
        {
            LightTapCnt = 0;
        }
        for(int i=0;i<Pics.Length;i++)
        {
            Pics[i].enabled = false;
        }
        Pics[LightTapCnt].enabled = true;
        if(LightTapCnt==2)
        {
            NGUIManager.Instance.TextDisp(39);
        }
    }

    private void ItemGet0()
    {
        Item[0].gameObject.SetActive(false);
        NGUIManager.Instance.ItemGet("item_key_s");
        NGUIManager.Instance.TextDisp(6);
    }

    /// <summary>
    /// Opens the door only while a selected slot holds the key. The key is removed through toolT,
    /// and the lock's state itself is not checked.
    /// </summary>
    public override void DoorCloseTap()
    {
        bool key_flg = false;
        for (int i = 0; i < toolT.ItemBox.Length; i++)
        {
            if (toolT.ItemPushFlg[i])
            {
                if (toolT.SpriteName[i] == "item_key_s")
                {
                    key_flg = true;
                }
            }
        }
        if (key_flg)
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
            NGUIManager.Instance.TextDisp(0);
        }
    }

}
