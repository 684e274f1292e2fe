/*
 * A single pop-up panel that shows one of four child views at a time: a short toast, a yes/no
 * hint, and two coin panels. Each show method activates the root object, turns on its own child
 * and turns the others off. Every click handler hides the root again. The static _instance is set
 * in Awake, so the most recently awakened panel is reachable through it. Hint stores the two
 * callbacks that ClickYes and ClickNo later invoke.
 */
using DG.Tweening;
using SnakeBalls;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PromitView : MonoBehaviour
{
    public static PromitView _instance;
    public Text ToastText;
    public Text HintText;
    public Text YesBtnText;
    public Text NoBtnText;
    public GameObject ToastObj;
    public GameObject HintObj;

    private GameObject dicfeCoin;
    public GameObject dicfeCoin2;
    public Text freeCoin;
    public bool isShow;
    public Action YesAct, NoAct;
    // Use this for initialization
    void Awake()
    {
        _instance = this;

        // Both coin panels are looked up by child name and start hidden, so only the show methods
        // reveal them.
        dicfeCoin = transform.Find("deficeCoin").gameObject;
        dicfeCoin2 = transform.Find("deficeCoin2").gameObject;
        dicfeCoin.SetActive(false);
        dicfeCoin2.SetActive(false);
    }

    public void Hint(string msg, Action yes, Action no, string yesText, string noText)
    {
        gameObject.SetActive(true);
        HintText.text = msg;
        this.YesAct = yes;
        this.NoAct = no;
        YesBtnText.text = yesText;
        NoBtnText.text = noText;
        ToastObj.SetActive(false);
        HintObj.SetActive(true);
        this.dicfeCoin.SetActive(false);
        this.dicfeCoin2.SetActive(false);
    }

    public void Toast(string msg)
    {
        gameObject.SetActive(true);
        ToastText.text = msg;
        HintObj.SetActive(false);
        ToastObj.SetActive(true);
        this.dicfeCoin.SetActive(false);
        this.dicfeCoin2.SetActive(false);
    }


    public void ClickOk()
    {
        gameObject.SetActive(false);
    }

    public void ClickYes()
    {
        // The panel is hidden before the stored callback runs, so a callback that opens another
        // pop-up on this same panel is not hidden again afterwards.
        this.gameObject.SetActive(false);
        YesAct();
    }
    public void ClickNo()
    {
        this.gameObject.SetActive(false);
        NoAct();
    }

    public void ShowDeficCoin()
    {
        gameObject.SetActive(true);
        this.dicfeCoin.SetActive(true);
        HintObj.SetActive(false);
        ToastObj.SetActive(false);
        this.dicfeCoin2.SetActive(false);
    }
    public void ShowDeficCoin2()
    {
        gameObject.SetActive(true);
        this.dicfeCoin2.SetActive(true);
        HintObj.SetActive(false);
        ToastObj.SetActive(false);
        this.dicfeCoin.SetActive(false);
        // isShow is set only here and cleared only by OnCloseClick2.
        this.isShow = true;
        freeCoin.text = "免费金币" + PrefData.ADTimes + "/5";
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
        this.dicfeCoin.SetActive(false);
    }
    public void OnCloseClick2()
    {
        gameObject.SetActive(false);
        this.dicfeCoin2.SetActive(false);
        this.isShow = false;
    }
    public void OnBuyCoinClick()
    {
        gameObject.SetActive(false);
        HintObj.SetActive(false);
        ToastObj.SetActive(false);
        this.dicfeCoin2.SetActive(false);
        this.dicfeCoin.SetActive(false);
        UISceneManager.Instance.OnBuyCoinView();
    }
}
