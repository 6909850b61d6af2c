/*
 * Runs a stage with a turning pole knob, a curtain and a lock entered by tilting the device.
 * Turning the knob to index 6 of PoleRote plays PoleClear, which opens the curtain to reveal
 * TrickPicture. While that picture is open and unsolved, Update stores the current tilt as "T" or
 * "B" in Accelera. Each press of the keypad button records Accelera into the next of three slots
 * and lights a pair of lamps. Three correct entries set TenkeyClear, which DoorCloseTap requires.
 */
using System.Collections;
using UnityEngine;

public class GM_St15 : GM_Base
{
    [SerializeField]
    private GameObject Base;

    [SerializeField]
    private GameObject Pole;

    [SerializeField]
    private SpriteRenderer[] Curtain;

    [SerializeField]
    private GameObject Picture2;

    [SerializeField]
    private GameObject PoleBtn;

    private int PoleCnt;
    /// <summary>
    /// Knob angles in degrees, stepped in 45-degree increments. Index 6 is 0 degrees and solves the
    /// knob.
    /// </summary>
    private int[] PoleRote = new int[] { -90, -135, 180, 135, 90, 45, 0, -45};
    [SerializeField]
    private GameObject TrickPicture;
    /// <summary>
    /// Latest tilt, "T" or "B". It is empty until the first strong enough tilt, and an empty entry
    /// never matches.
    /// </summary>
    private string Accelera=string.Empty;
    private string[] Solvestring = new string[] { string.Empty, string.Empty, string.Empty };
    private string[] Answerstring = new string[] { "T", "B", "T" };
    [SerializeField]
    private SpriteRenderer TenkeyBtn;
    [SerializeField]
    private tk2dSprite[] TenkeyLamp;

    private int TenkeyCnt;
    private bool TenkeyClear;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        stage_group.GetGimmicEvent("Curtain0").DownEvent = CurtainTap;
        stage_group.GetGimmicEvent("Base").DownEvent = BaseUp;
        gimmic_group.GetGimmicEvent("Pole").DownEvent = PoleUp;
        gimmic_group.GetGimmicEvent("PoleUp").DownEvent = PoleUpTap;
        gimmic_group.GetGimmicEvent("PoleBtn").DownEvent = PoleBtnPush;
        stage_group.GetGimmicEvent("TrickPicture").DownEvent = TrickPictureUp;
        gimmic_group.GetGimmicEvent("TenkeyBtn").DownEvent = TenkeyBtnPush;
    }

    private void TenkeyBtnPush()
    {
        StartCoroutine(TenkeyBtnPushAnime(Accelera));
    }

    /// <summary>
    /// Records one entry and marks it on lamps TenkeyCnt and TenkeyCnt + 3, so six lamps are
    /// expected. After three entries all lamps are checked: no error lamp solves the lock,
    /// otherwise entries and lamps reset.
    /// </summary>
    private IEnumerator TenkeyBtnPushAnime(string vectol)
    {
        AudioController.Play("テンキー");
        TenkeyBtn.collider2D.enabled = false;
        TenkeyBtn.enabled = true;
        TextForcingClose();
        Solvestring[TenkeyCnt] = vectol;
        // Clearing the parameter affects only this local copy, so Accelera keeps its last tilt and
        // a second press without tilting records the same letter.
        vectol = string.Empty;
        if (Solvestring[TenkeyCnt] == Answerstring[TenkeyCnt])
        {
            TenkeyLamp[TenkeyCnt].SetSprite("tenkey_lamp_clear");
            TenkeyLamp[TenkeyCnt + 3].SetSprite("tenkey_lamp_clear");
        }
        else
        {
            TenkeyLamp[TenkeyCnt].SetSprite("tenkey_lamp_error");
            TenkeyLamp[TenkeyCnt + 3].SetSprite("tenkey_lamp_error");
        }
        TenkeyCnt++;
        yield return new WaitForSeconds(0.25f);
        TenkeyBtn.enabled = false;
        bool clearcheck = true;
        if (TenkeyCnt == Solvestring.Length)
        {
            for (int i = 0; i < TenkeyLamp.Length; i++)
            {
                if (TenkeyLamp[i].GetCurrentSpriteDef().name == "tenkey_lamp_error")
                {
                    clearcheck = false;
                    break;
                }
            }
            if (clearcheck)
            {
                TenkeyClear = true;
                TrickPicture.collider2D.enabled = false;
                NGUIManager.Instance.TextDisp(60);
                AudioController.Play("正解");
                // Leaving here skips re-enabling the button collider, so the solved lock takes no
                // more presses.
                yield break;
            }
            else
            {
                TenkeyCnt = 0;
                for (int i = 0; i < Solvestring.Length; i++)
                {
                    Solvestring[i] = string.Empty;
                }
                NGUIManager.Instance.TextDisp(59);
                AudioController.Play("不正解");
                for (int i = 0; i < TenkeyLamp.Length; i++)
                {
                    TenkeyLamp[i].SetSprite("tenkey_lamp_blanc");
                }
            }
        }
        // Re-enabled after every entry that does not solve the lock, including after a reset.
        TenkeyBtn.collider2D.enabled = true;
    }

    /// <summary>
    /// Each press advances one angle and wraps from 8 to 0. From the start, the sixth press reaches
    /// index 6 (0 degrees), which locks the knob and starts PoleClear.
    /// </summary>
    private void PoleBtnPush()
    {
        AudioController.Play("ひねる");
        PoleCnt++;
        if (PoleCnt == PoleRote.Length)
        {
            PoleCnt = 0;
        }
        PoleBtn.transform.localRotation = Quaternion.Euler(0f, 0f, PoleRote[PoleCnt]);
        if(PoleCnt==6)
        {
            PoleBtn.collider2D.enabled = false;
            StartCoroutine(PoleClear());
        }

    }

    /// <summary>
    /// Scripted cutscene with menu and hint disabled. It closes the gimmick views and moves the
    /// stage two steps left, then opens the curtain and shows TrickPicture with text. After 2 s it
    /// moves back two steps right, sends ButtonDown to Base and Pole, and restores the colliders it
    /// blocked.
    /// </summary>
    private IEnumerator PoleClear()
    {
        toolT.MenuBtn.collider2D.enabled = false;
        toolT.BtnHint.collider2D.enabled = false;
        toolB.UpCloseBtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        NGUIManager.Instance.GimmicUnDisp();
        NGUIManager.Instance.GimmicUnDisp();
        NGUIManager.Instance.GimmicUnDisp();
        toolB.StageArrow("LeftBtn");
        toolB.StageArrow("LeftBtn");
        toolB.LeftBtn.SetActive(false);
        toolB.RightBtn.SetActive(false);
        Curtain[0].collider2D.enabled = false;
        Picture2.collider2D.enabled = false;
        yield return new WaitForSeconds(1f);
        AudioController.Play("カーテン");
        Curtain[0].gameObject.SetActive(false);
        Curtain[1].gameObject.SetActive(true);
        TrickPicture.SetActive(true);
        NGUIManager.Instance.TextDisp(44);
        toolB.TextCloseBtn.SetActive(false);
        yield return new WaitForSeconds(2f);
        toolB.Text.gameObject.SetActive(false);
        toolB.StageArrow("RightBtn");
        toolB.StageArrow("RightBtn");
        Base.SendMessage("ButtonDown");
        Pole.SendMessage("ButtonDown");
        Picture2.collider2D.enabled = true;
        TrickPicture.collider2D.enabled = true;
        toolT.MenuBtn.collider2D.enabled = true;
        toolT.BtnHint.collider2D.enabled = true;
}

    /// <summary>
    /// Polls the accelerometer only while the TrickPicture view is open and the lock is unsolved. y
    /// below -0.5 stores "T", y above 0.5 stores "B", and values between keep the previous letter.
    /// </summary>
    private void Update()
    {
        if(GimmicName=="TrickPicture"&&!TenkeyClear)
        {
            if (Input.acceleration.y < -0.5)
            {
                Accelera = "T";
            }

            if (Input.acceleration.y > 0.5)
            {
                Accelera = "B";
            }
        }
        
    }

    private void TrickPictureUp()
    {
        NGUIManager.Instance.TextDisp(43);
    }

    private void CurtainTap()
    {
        NGUIManager.Instance.TextDisp(42);
    }

    public override void Picture2Up()
    {

    }

    private void BaseUp()
    {

    }

    private void PoleUp()
    {

    }

    private void PoleUpTap()
    {

    }

    /// <summary>
    /// Opens the door only after the tilt lock has been solved.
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
