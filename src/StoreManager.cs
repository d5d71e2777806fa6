/*
 * Runs a shop of 18 skins, with a pair of popups for confirming a purchase and for requesting gold
 * through a rewarded video. Awake caches three overlay objects for each skin: children 1, 2 and 3
 * of each Content item. Ownership, the chosen skin and the gold total live in PlayerPrefs under
 * "Item"+i, "Choose" and "GoldNum". showSureImg records a pending skin and price, and
 * onBuyBtnClick then deducts the price, marks the skin owned and chosen, and refreshes the
 * overlays and both gold texts. Gold from rewarded videos is credited by
 * TossModeController._getMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 商店管理
/// </summary>
public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; TossModeController reaches goldNum and getGoldImg through it.
    /// </summary>
    public static StoreManager Instance;

    public Transform sureImg;//确认购买图片
    public Transform getGoldImg;//获取金币图片
    public Text goldNum;//金币数量

    //皮肤列表
    private GameObject[] _white = new GameObject[18];
    /// <summary>
    /// All three arrays are indexed by skin number 0..17, in the same order as the Content
    /// children.
    /// </summary>
    private GameObject[] _get = new GameObject[18];
    private GameObject[] _select = new GameObject[18];
    /// <summary>
    /// _choose and _price carry the pending purchase from showSureImg to onBuyBtnClick, which uses
    /// whatever the last showSureImg call set.
    /// </summary>
    private int _choose;//玩家即将选择购买使用皮肤
    public int _price;

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i <= 17; ++i)
        {
            // Each of the first 18 Content children must have at least four children, or GetChild
            // throws here.
            _white[i] = transform.Find("ScrollView/Viewport/Content").GetChild(i).GetChild(1).gameObject;
            _get[i] = transform.Find("ScrollView/Viewport/Content").GetChild(i).GetChild(2).gameObject;
            _select[i] = transform.Find("ScrollView/Viewport/Content").GetChild(i).GetChild(3).gameObject;
        }
    }

    private void OnEnable()
    {
        goldNum.text = PlayerPrefs.GetInt("GoldNum", 0).ToString();
        Advertisement.Instance.ShowAdmobBar();
    }

    private void _showMoney()
    {
        goldNum.text = PlayerPrefs.GetInt("GoldNum", 0).ToString();
    }

    public void onBackBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        Advertisement.Instance.HideAdmobBar();
        UIManager.Instance.storePanel.gameObject.SetActive(false);
        showChoose();
        // Invoke finds the method by its string name, so renaming _stateChange silently stops the
        // return to Play.
        Invoke("_stateChange", 0.2f);
    }

    private void _stateChange()
    {
        GameState.state = GameState.State.Play;
    }

    //显示玩家已购物品
    public void showChoose()
    {
        // Defaults to 0, so skin 0 counts as chosen when nothing has been saved.
        int whichSkin = PlayerPrefs.GetInt("Choose", 0);
        for (int i = 0; i <= 17; ++i)
        {
            var itemShow = PlayerPrefs.GetInt("Item" + i);
            // Any stored value above 0 counts as owned; unowned items are left as they are.
            if (itemShow > 0)
                _get[i].SetActive(true);
            _select[i].SetActive(false);
            // whichSkin comes from saved prefs and indexes 0..17; a stored value outside that
            // range makes _select[whichSkin] throw.
            GameManager.Instance.showWhichSpinner(whichSkin);
        }

        // After the loop, the chosen skin shows Select instead of Get.
        _select[whichSkin].SetActive(true);
        _get[whichSkin].SetActive(false);
    }

    public void showSureImg(int whichSkin,int price)
    {
        _choose = whichSkin;
        _price = price;
        sureImg.gameObject.SetActive(true);
        // The popup grows to scale 1 with an overshoot; the close tweens in onBuyBtnClick and
        // onNoBtnClick shrink it back to 0 for the next open.
        sureImg.Find("SureImg").DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }

    public void showGetGoldImg()
    {
        getGoldImg.gameObject.SetActive(true);
        getGoldImg.Find("GetGoldImg").DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }
    //确认购买
    public void onBuyBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        // Example: 500 gold and a price of 200 saves 300.
        int money = PlayerPrefs.GetInt("GoldNum");
        money -= _price;
        PlayerPrefs.SetInt("GoldNum", money);
        _white[_choose].SetActive(false);
        _get[_choose].SetActive(false);//购买后马上佩戴，故不用显示Get
        PlayerPrefs.SetInt("Item" + _choose, 1);
        PlayerPrefs.SetInt("Choose", _choose);
        showChoose();
        _showMoney();
        UIManager.Instance.showGoldNum();
        // The confirm panel is deactivated only once the shrink tween completes.
        sureImg.Find("SureImg").DOScale(0, 0.3f).OnComplete(()=> { sureImg.gameObject.SetActive(false); });
    }
    public void onGetGoldBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        // No gold is added here; the amount arrives through Advertisement's GetReward event.
        Advertisement.Instance.ShowRewardedVideo();
}

    public void onNoBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        sureImg.Find("SureImg").DOScale(0, 0.3f).OnComplete(()=> { sureImg.gameObject.SetActive(false); });
    }

    public void onXBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        getGoldImg.Find("GetGoldImg").DOScale(0, 0.3f).OnComplete(() => { getGoldImg.gameObject.SetActive(false); });
    }

    public void onAddBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        // Same path as onGetGoldBtnClick, from the gold counter's add button.
        Advertisement.Instance.ShowRewardedVideo();
    }
}
