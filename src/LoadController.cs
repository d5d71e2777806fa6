/*
 * Fills a loading bar over four seconds: _scale is capped at 4 and multiplied by 0.25, so the bar
 * reaches full width 1 just as the delayed Invoke loads Scene_MainUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadController : MonoBehaviour {
    public Transform scroll_FG;
    private float _scale;

    void Start()
    {
        _scale = 0f;
        Invoke("_loadSceneMain",4);
    }
	void Update () {
        _scale += Time.deltaTime;
        _scale = _scale >= 4 ? 4:_scale;
        scroll_FG.localScale = new Vector3(_scale*0.25f, 1, 1);
	}
    private void _loadSceneMain()
    {
        SceneManager.LoadSceneAsync("Scene_MainUI");
    }
}
