/*
 * Pins a hint finger over target's screen position and flips it between two sprites while isClick
 * is true, then hides it once isClick turns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class FingerFollow : MonoBehaviour {
    public static FingerFollow Instance;
    public Transform target;
    private Vector2 _pos;
    public Sprite[] finger = new Sprite[2];
	
	void Awake () {
        Instance = this;
	}
	
	void Start () {
        _pos = Camera.main.WorldToScreenPoint(target.position);
        this.transform.GetComponent<RectTransform>().position = _pos;
        isClick = true;
        _deTime = 0;
	}
    public bool isClick;
    private float _deTime;
	void Update () {
        if (isClick)
        {
            _fingerAct(5);
        }
        else
        {
            this.transform.gameObject.SetActive(false);
        }
	}
    //闪烁动画
    private void _fingerAct(int speed)
    {
        _deTime += Time.deltaTime * speed;
        // At speed 5 the counter advances 5 per second, so each sprite shows for 0.2 s; when the
        // frame would reach 2 it wraps to 0, keeping the index at 0 or 1.
        int _frame = (int)_deTime;
        if (_frame > 1)
        {
            _frame = 0;
            _deTime = 0;
        }
        this.transform.GetComponent<Image>().sprite = finger[_frame];
    }
}
