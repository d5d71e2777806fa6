/*
 * Shows the end-of-round panel. On each activation it credits score/7 in gold and shows the banner
 * ad. Every frame it copies the current score, the best score stored for the scene's mode and the
 * reward amount into its labels. Retry reloads the mode scene that matches the build index after
 * 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverPanelController : MonoBehaviour {
    public Text spinNum;
    public Text bestNum;
    public Transform newBestImg;
    public Transform addMoneyEffect;
    public Text effectTex;
	
	void Start () {
        // These zeros are overwritten by the first Update.
        spinNum.text = "0";
        bestNum.text = "0";
	}
    void OnEnable()
    {
        // The cast truncates, so a score of 50 credits 7 gold; this runs again whenever the panel
        // is re-enabled.
        UIManager.Instance.addMoney((int)(UIManager.Instance.score / 7f));
        //显示横幅广告
        Advertisement.Instance.ShowAdmobBar();
    }
    void Update()
    {
        spinNum.text = UIManager.Instance.scoreTex.text;
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                bestNum.text = PlayerPrefs.GetInt("BEST").ToString();
                break;
            case 3:
                bestNum.text = PlayerPrefs.GetInt("TIMEBEST").ToString();
                break;
            case 4:
                bestNum.text = PlayerPrefs.GetInt("TOSSBEST").ToString();
                break;
            default:
                break;
        }
        effectTex.text=((int)(UIManager.Instance.score/7f)).ToString();
        if (UIManager.Instance.isShowBest)
        {
            showNewBest();
        }
    }
    public void onRetryBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        Invoke("_reLoad",0.2f);
    }
    private void _reLoad()
    {
        // Build indices other than 2, 3 and 4 load nothing.
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                SceneManager.LoadSceneAsync("Scene_Game_Norm");
                break;
            case 3:
                SceneManager.LoadSceneAsync("Scene_Game_Time");
                break;
            case 4:
                SceneManager.LoadSceneAsync("Scene_Game_Toss");
                break;
            default:
                break;
        }
    }
    public void showNewBest()
    {
        this.newBestImg.gameObject.SetActive(true);
    }
    public void onSkinBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        UIManager.Instance.storePanel.gameObject.SetActive(true);        
    }
}
