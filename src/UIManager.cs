/*
 * Updates the HUD and the end-of-game panels in the play scenes, branching on
 * GameManager.Instance.sceneNum: 2, 3 and 4 each keep their own best-score key, and they differ in
 * how often ads appear. showScore adds to a running float score and saves the mode's best on each
 * call. showOverPanel increments a persistent failure count under "OverNum", and its tween
 * completion triggers the interstitial check. Gold is kept in PlayerPrefs "GoldNum" and shown by
 * showGoldNum.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// UI 根据玩家操作更新面板显示
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public Text goldNum;
    public Text scoreTex, suduNum;
    public float score;
    public int best;
    public Text swipeNum;//滑屏速度文本
    public Transform swipeTex;
    public Transform doneTex;
    public bool isShowBest;
    /// <summary>
    /// Loaded from PlayerPrefs in Awake, so the count carries across scenes and sessions.
    /// </summary>
    private int _overNum;//记录失败总数，用于插屏广告计时

    public Transform overPanel;//结束面板
    public Transform storePanel;//商店面板
    public Transform storeBtn;
    public Transform endBtn;
    public Transform backBtn;


    void Awake()
    {
        Instance = this;
        score = 0;
        best = 0;
        isShowBest = false;
        _overNum = PlayerPrefs.GetInt("OverNum", 0);
    }
    private void OnEnable()
    {
        showGoldNum();
    }

    //分数显示
    public void showScore(float speed)
    {
        // Example: speed 300 adds 0.0833 and speed -7200 adds 2.
        speed = Mathf.Abs(speed);
        speed /= 3600;
        score += speed;

        scoreTex.text = ((int)(score)).ToString();
        // Parsed back from the truncated text, so currentScore equals (int)score.
        int currentScore = int.Parse(scoreTex.text);//当前分数值
        //记录最高分
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                best = PlayerPrefs.GetInt("BEST", 0);
                break;
            case 3:
                best = PlayerPrefs.GetInt("TIMEBEST", 0);
                break;
            case 4:
                best = PlayerPrefs.GetInt("TOSSBEST", 0);
                break;
        }
        if (best < currentScore)
        {
            best = currentScore;
            // isShowBest is only ever set true here and is reset only in Awake.
            isShowBest = true;
        }
        // The best is written back on every call, even when it has not changed.
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                PlayerPrefs.SetInt("BEST", best);
                break;
            case 3:
                PlayerPrefs.SetInt("TIMEBEST", best);
                break;
            case 4:
                PlayerPrefs.SetInt("TOSSBEST", best);
                break;
        }
    }

    public void showSpeed(float speed)
    {
        // Example: speed -100 shows "130".
        suduNum.text = ((int)(Mathf.Abs(speed) * 1.3f)).ToString();
    }

    //显示记录的滑屏速度
    public void showSwipeNum(float num)
    {
        // In mode 3, "F2" shows two decimals (3.14159 becomes "3.14"); other modes leave the text
        // unchanged.
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                swipeNum.text = num.ToString();
                break;
            case 3:
                swipeNum.text = num.ToString("F2");
                break;
        }
    }

    //隐藏滑屏速度
    public void hideSwipeMessage()
    {
        swipeNum.gameObject.SetActive(false);
        swipeTex.gameObject.SetActive(false);

    }

    public void showOverPanel()
    {
        //隐藏与显示
        backBtn.gameObject.SetActive(true);
        doneTex.gameObject.SetActive(false);
        // The count is saved before the ad check runs, because isShowInterstitialAD reads it back
        // from PlayerPrefs.
        _overNum += 1;
        PlayerPrefs.SetInt("OverNum", _overNum);
        overPanel.gameObject.SetActive(true);
        overPanel.DOScale(1, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            //按失败次数显示插屏广告
            isShowInterstitialAD();

        });
    }

    /// <summary>
    /// 按失败次数显示插屏广告（普通与计时模式每3次，抛掷模式每5次）
    /// </summary>
    public void isShowInterstitialAD()
    {
        var num = PlayerPrefs.GetInt("OverNum", 0);
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
            case 3:
                // Example: the 6th failure shows an ad in modes 2 and 3; mode 4 shows one on the
                // 5th, 10th and so on.
                if (num % 3 == 0 && num > 0)
                {
                    Advertisement.Instance.ShowInterstitial();
                }

                break;
            case 4:
                if (num % 5 == 0 && num > 0)
                {
                    Advertisement.Instance.ShowInterstitial();
                }

                break;
        }

    }
    //打开商店
    public void onStoreBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        storePanel.gameObject.SetActive(true);
        // Empty halts TossModeController's tapping and scoring, which run only in Play;
        // StoreManager.onBackBtnClick restores Play.
        GameState.state = GameState.State.Empty;
    }

    public void showGoldNum()
    {
        goldNum.text = PlayerPrefs.GetInt("GoldNum", 0).ToString();
    }
    //增加金币数
    public void addMoney(int money)
    {
        // This local int shadows the goldNum Text field within the method.
        int goldNum = PlayerPrefs.GetInt("GoldNum", 0);
        goldNum += money;
        PlayerPrefs.SetInt("GoldNum", goldNum);
        showGoldNum();
    }
    //返回主界面
    public void onBackBtnClick()
    {

        // Mode 4 has no case, so no sound flag is cleared there.
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                SpinnerController.Instance.isSound = false;
                break;
            case 3:
                TimeModeController.Instance.isSound = false;
                break;
        }
        AudioManager.Instance.BtnClickSoundPlay();
        // Invoke calls backToMainUI by its string name after 0.2 s.
        Invoke("backToMainUI", 0.2f);
    }

    public void backToMainUI()
    {

        // The asynchronous load is started but not waited on here.
        SceneManager.LoadSceneAsync("Scene_MainUI");
    }
}
