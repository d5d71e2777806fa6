/*
 * Runs a spin round. Touch drags set a torque value, tog, which FixedUpdate applies to the
 * Rigidbody while decaying it; the resulting angular speed drives the UI readouts, the sound pitch
 * and the game state. The player has five swipes, and each release inside the play band spends
 * one. The round ends once swipes run out and the spinner stops, or earlier if it sits still for a
 * second.
 */
using UnityEngine;
using DG.Tweening;

public class SpinnerController : MonoBehaviour {
    public static SpinnerController Instance;
    public float tog;
    public float speed;
	private float angDrag;
    private Vector2 _currentPos;
    public int slideLimit;
    private bool _isPlayOnlyOnce;
    private bool _isShowOnlyOnce;
    private Advertisement _AD;
    private float _duration;
    private Rigidbody _rb;
    public bool isSound;

	void Awake () {
        // Reading Advertisement.Instance here creates the persistent ad object on first use.
        _AD = Advertisement.Instance;
        Instance = this;
        Input.multiTouchEnabled = false;
        _rb = this.GetComponent<Rigidbody>();
        angDrag = _rb.angularDrag;
	}
	void Start () {
        Application.targetFrameRate = 60;
        // With the cap at 80, speed (angular z times 6) can reach at most 480, which lands in the
        // high-drag band of FixedUpdate.
        _rb.maxAngularVelocity = 80;
        angDrag = 0.3f;
        _rb.angularDrag = angDrag;
        tog = 0f;
        speed = 0f;
        slideLimit = 5;
        _isPlayOnlyOnce = true;
        _isShowOnlyOnce = true;
        _duration = 0;
        GameState.state = GameState.State.Play;
        Advertisement.Instance.HideAdmobBar();
        isSound = true;
	}
    void OnEnable()
    {
        _AD.GetReward += _getMoney;
    }
	void Update () {
        UIManager.Instance.showSpeed(speed);
        UIManager.Instance.showScore(speed);
        UIManager.Instance.showSwipeNum(slideLimit);
        if (GameState.state == GameState.State.Play)
        {
            if (isSound)
            {
                AudioManager.Instance.pitchController(this.speed);
            }            
            // Presses at or beyond world y ±4 are treated as UI taps and ignored.
            if (!onUIClick())
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // Each release inside the play band spends one swipe and restarts the looping
                    // spinner sound.
                    slideLimit--;
                    UIManager.Instance.storeBtn.gameObject.SetActive(false);
                    UIManager.Instance.backBtn.gameObject.SetActive(false);
                    AudioManager.Instance.SpinnerSoundPlay();
                    FingerMove.Instance.hideSwipe();
                }
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        getTog();
                    }
                }
            }
        }
        if (slideLimit <= 0)
        {
            if (_isShowOnlyOnce)
            {
                UIManager.Instance.doneTex.gameObject.SetActive(true);
                UIManager.Instance.hideSwipeMessage();
                Advertisement.Instance.ShowAdmobBar();
                _isShowOnlyOnce = false;
            }

            // After the last swipe the round stays in Moderate while spinning and turns Over only
            // once speed reads exactly 0.
            if (speed != 0)
            {
                AudioManager.Instance.pitchController(speed);
                GameState.state = GameState.State.Moderate;
            }
            else
            {
                GameState.state = GameState.State.Over;
            }
        }
        else if (slideLimit < 5)
        {
            // Between swipes, one second of continuous zero speed ends the round, and any motion
            // resets the timer; before the first swipe this check never runs.
            if (speed == 0)
            {
                _duration += Time.deltaTime;
                if (_duration >= 1)
                {
                    GameState.state = GameState.State.Over;
                }
            }
            else
            {
                _duration = 0;
            }
        }

        // The flag makes the game-over sound and panel fire once, even though state stays Over on
        // later frames.
        if (GameState.state==GameState.State.Over&&_isPlayOnlyOnce)
        {
            AudioManager.Instance.audioStop();
            AudioManager.Instance.OverSoundPlay();
            FingerMove.Instance.hideSwipe();
            UIManager.Instance.showOverPanel();
            _isPlayOnlyOnce = false;
        }
	}

    void FixedUpdate()
    {
        // tog decays first and is then added as a velocity change on z each physics step, so a
        // swipe keeps accelerating the spinner until its tog fades.
        speedDown(3);
        _doRotate(tog);
        speed = _rb.angularVelocity.z;
        speed *= 6;

        // Drag depends on |speed|: 2 up to 10, 0.8 up to 20, 0.6 up to 40, 0.3 below 470 and 3
        // from 470, so a slow spinner stops quickly.
        if (Mathf.Abs(speed) <= 10)
        {
            _rb.angularDrag = 2;
        }
        else if (Mathf.Abs(speed) <= 20)
        {
            _rb.angularDrag = 0.8f;
        }
        else if (Mathf.Abs(speed) <= 40)
        {
            _rb.angularDrag = 0.6f;
        }
        else if (Mathf.Abs(speed) < 470)
        {
            _rb.angularDrag = 0.3f;
        }
        else
        {
            _rb.angularDrag = 3;
        }
    }

    private void _doRotate(float value)
    {
        _rb.AddTorque(-Vector3.forward*value,ForceMode.VelocityChange);
    }
    public void getTog()
    {
        _currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The sign of each axis depends on the touch's side of the screen: at x ≥ 0 and y ≥ 0.6,
        // Mouse Y 1 and Mouse X 0.5 give -1 + 0.5 = -0.5.
        if (_currentPos.x >= 0)
        {
            tog = -Input.GetAxis("Mouse Y");
        }
        else
        {
            tog = Input.GetAxis("Mouse Y");
        }
        if (_currentPos.y >= 0.6f)
        {
            tog += Input.GetAxis("Mouse X");
        }
        else
        {
            tog -= Input.GetAxis("Mouse X");
        }
        tog = Mathf.Clamp(tog, -3f, 3f);
    }
    public void speedDown(int x)
    {
        // Shrinks the magnitude of tog toward 0 by x per second without crossing zero: with x 3, a
        // tog of -3 reaches 0 after one second.
        if (tog < 0f)
        {
            tog = Mathf.Abs(tog);
            tog -= Time.deltaTime * x;
            tog = tog < 0f ? 0f : tog;
            tog = -tog;
        }
        else
        {
            tog -= Time.deltaTime * x;
            tog = tog < 0f ? 0f : tog;
        }
    }
    public bool onUIClick()
    {
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 4f)
        {
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > -4f)
            {
                return false;
            }
        }
        return true;
    }
    void _getMoney(string message)
    {
        int reward = 0;
        if (int.TryParse(message,out reward))
        {
            int num = PlayerPrefs.GetInt("GoldNum", 0);
            num += reward;
            PlayerPrefs.SetInt("GoldNum", num);
            // A zero-duration tween scales the prompt image to 0, and its completion hides the
            // get-gold panel.
            StoreManager.Instance.getGoldImg.Find("GetGoldImg").DOScale(0, 0).OnComplete(()=> { StoreManager.Instance.getGoldImg.gameObject.SetActive(false);});
        }
        else
        {
            Debug.Log("广告信息有误！");
        }
        StoreManager.Instance.goldNum.text = PlayerPrefs.GetInt("GoldNum", 0).ToString();
        UIManager.Instance.showGoldNum();
    }

    void OnDestroy()
    {
        // The ad object survives scene loads, so the handler is removed when this controller is
        // destroyed.
        _AD.GetReward -= _getMoney;
    }
}
