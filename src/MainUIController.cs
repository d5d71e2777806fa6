/*
 * Runs the main menu. Awake shows the banner ad, which also creates the Advertisement singleton on
 * first use. Each time the menu is enabled, the sound buttons are set to match the Mute
 * preference. A game-mode button plays the click and loads its scene 0.2 s later through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainUIController : MonoBehaviour {
    public static MainUIController Instance;
    public Transform soundOnBtn;
    public Transform soundOffBtn;
    public Transform soundBtn;
	
	void Awake () {
        Instance = this;
        Advertisement.Instance.ShowAdmobBar();
	}
    void OnEnable()
    {
        _showWhichSoundBtn(PlayerPrefs.GetInt("Mute",0));
    }

    public void onClassicBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        StartCoroutine(delayLoadScene(0.2f, "Scene_Game_Norm"));
    }
    public void onTimeBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        StartCoroutine(delayLoadScene(0.2f, "Scene_Game_Time"));
    }
    public void onTossBtnClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        StartCoroutine(delayLoadScene(0.2f, "Scene_Game_Toss"));
    }
    /// <summary>
    /// Tapping the on button mutes: it swaps to the off button, stores Mute 1 and silences the
    /// shared AudioSource.
    /// </summary>
    public void onSoundOnBtnClick()
    {
        this.soundOnBtn.gameObject.SetActive(false);
        soundOffBtn.gameObject.SetActive(true);
        PlayerPrefs.SetInt("Mute",1);
        AudioManager.Instance.audioMute(1);
    }
    public void onSoundOffBtnClick()
    {
        soundOnBtn.gameObject.SetActive(true);
        soundOffBtn.gameObject.SetActive(false);
        AudioManager.Instance.BtnClickSoundPlay();
        // Storing Mute 0 lets AudioManager.Start and _showWhichSoundBtn restore the unmuted state
        // in later scenes.
        PlayerPrefs.SetInt("Mute", 0);
        AudioManager.Instance.audioMute(0);        
    }
    private void _showWhichSoundBtn(int muteSet)
    {
        // Only 1 counts as muted; any other stored value shows the on button.
        if (muteSet == 1)
        {
            soundOffBtn.gameObject.SetActive(true);
            soundOnBtn.gameObject.SetActive(false);
        }
        else
        {
            soundOffBtn.gameObject.SetActive(false);
            soundOnBtn.gameObject.SetActive(true);
        }
    }

    IEnumerator delayLoadScene(float delay,string SceneName)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadSceneAsync(SceneName);
    }
}
