/*
 * Sets up each game scene on Awake. It records the build index that other controllers use to tell
 * modes apart, applies the chosen spinner sprite, seeds GoldNum, and caches the world coordinates
 * of the screen's top-right corner.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager Instance;
    public Transform spinner;
    public int sceneNum;
    public float screenWidth;
    public float screenHight;
    public List<Sprite> spinsprite = new List<Sprite>();
	
	void Awake () {
        Instance = this;
        sceneNum = SceneManager.GetActiveScene().buildIndex;
        // Choose defaults to 0, and the saved index must lie inside spinsprite.
        showWhichSpinner(PlayerPrefs.GetInt("Choose", 0));
        if (!PlayerPrefs.HasKey("GoldNum"))
        {
            PlayerPrefs.SetInt("GoldNum", 0);
        }
        this.screenWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        this.screenHight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y;
	}
    public void showWhichSpinner(int index)
    {
        spinner.GetComponent<SpriteRenderer>().sprite = spinsprite[index];
    }
}
