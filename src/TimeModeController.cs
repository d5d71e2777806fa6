/*
 * Runs a timed spinner mode: swipes spin a Rigidbody about z, and a 20 second countdown starts on
 * the first input. Update reads input and drives the UI, audio and game state, while FixedUpdate
 * decays the swipe value tog, applies it as torque, derives speed and picks angular drag by speed
 * band. When time runs out, a still-spinning spinner coasts in Moderate state with a banner shown;
 * once it stops, or the end button is pressed, the state becomes Over. Ad rewards add to stored
 * gold through an event subscribed in OnEnable, which relies on _AD being set in Awake first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeModeController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; a later instance replaces it.
    /// </summary>
    public static TimeModeController Instance;

    private Advertisement _AD;  
    private Rigidbody _rb;  //刚体对象  
    [HideInInspector]
    public float tog, speed;
    private float angDrag;  //角阻力
    private Vector2 _currentPos;
    /// <summary>
    /// Reset to 20 in Start; it counts down only after _startCount is set by input.
    /// </summary>
    public float timeLimit;

    /// <summary>
    /// Guards one-shot actions: the over sound and panel, and the banner show.
    /// </summary>
    private bool _isPlayOnlyOnce, _isShowOnlyOnce;
    private bool _startCount;
    /// <summary>
    /// Seconds spent with time up and the spinner stopped; at 1 second the game is over.
    /// </summary>
    private float _duration;

    [HideInInspector]
    public bool spinnerPlay;

    [HideInInspector]
    public bool isSound;

    private void Awake()
    {

        _AD = Advertisement.Instance;
        Instance = this;
        Input.multiTouchEnabled = false;
        _rb = GetComponent<Rigidbody>();
        // Overwritten in Start.
        angDrag = _rb.angularDrag;
    }
    // Use this for initialization  
    void Start()
    {
        Application.targetFrameRate = 60;
        _rb.maxAngularVelocity = 80;//设置陀螺的最大角速度  
        angDrag = 0.3f; //设置阻力  
        _rb.angularDrag = angDrag;

        tog = 0;
        speed = 0;
        timeLimit = 20;
        _isPlayOnlyOnce = true;
        _isShowOnlyOnce = true;
        _startCount = false;
        _duration = 0;

        GameState.state = GameState.State.Play;
        Advertisement.Instance.HideAdmobBar();

        spinnerPlay = true;
        isSound = true;

    }

    private void OnEnable()
    {
        _AD.GetReward += _getMoney;
    }

    void Update()
    {

        UIManager.Instance.showSpeed(speed);
        UIManager.Instance.showScore(speed);
        UIManager.Instance.showSwipeNum(timeLimit);

        if (_startCount == true)
        {
            // Clamped at 0 so the display never goes negative.
            timeLimit -= Time.deltaTime;
            if (timeLimit < 0)
            {
                timeLimit = 0.0f;
            }

        }

        // 2.游戏开始  
        if (GameState.state == GameState.State.Play)
        {

            if (isSound)
            {
                AudioManager.Instance.pitchController(speed);
            }

            // Input only counts when the pointer is within world y -4..4.
            if (onUIClick() == false)
            {
                
                if (Input.GetMouseButtonUp(0))
                {
                    UIManager.Instance.storeBtn.gameObject.SetActive(false);
                    UIManager.Instance.backBtn.gameObject.SetActive(false);
                    AudioManager.Instance.SpinnerSoundPlay();
                    _startCount = true;
                    FingerMove.Instance.hideSwipe();
                }
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    _startCount = true;
                    getTog();
                }
            }

        }

        // While still spinning and not ended, audio follows speed and the banner is shown once;
        // the Moderate state also stops Play-state input.
        if (timeLimit <= 0)
        {
            if (speed != 0 && spinnerPlay)
            {
                AudioManager.Instance.pitchController(speed); //timeLimit为0自动陀螺继续运转

                if (_isShowOnlyOnce)
                {
                    Advertisement.Instance.ShowAdmobBar();
                    GameState.state = GameState.State.Moderate;
                    _isShowOnlyOnce = false;
                }

            }
            else
            {
                _duration += Time.deltaTime;
                if (_duration >= 1f)
                {
                    GameState.state = GameState.State.Over;
                }

            }
        }

        // Needs at least 2 seconds used (20 minus 18) and a slow spinner.
        if (Mathf.Abs(speed) <= 20 && timeLimit <= 18)
        {
            UIManager.Instance.endBtn.gameObject.SetActive(true);
        }
        else
        {
            UIManager.Instance.endBtn.gameObject.SetActive(false);
        }
        if (GameState.state == GameState.State.Over && _isPlayOnlyOnce)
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
        // Decay comes before torque; at a 0.02 s step, a full swipe of 3 loses 0.06 per step and
        // reaches zero in 50 steps.
        speedDown(3);      //spinner速度下降速度
        _doRotate(tog);
        speed = _rb.angularVelocity.z;
        // Max angular velocity 80 caps speed at 480, so the band at 470 or above (about 78 rad/s)
        // gets heavy drag.
        speed = speed * 6;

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

    void _doRotate(float value)
    {
        // Vector3.back is -z, so a positive tog spins the body negatively about z.
        _rb.AddTorque(Vector3.back * value, ForceMode.Impulse); //根据拖头量和方向给刚体施加角速度()  
    }

    public void getTog()
    {
         _currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
 
         // The sign depends on the screen region, so circular swipes add up; on the right half,
         // moving up by 1 gives tog -1.
         if (_currentPos.x >= 0)
         {
             tog = -Input.GetAxis("Mouse Y");
         }
         else
         {
             tog = Input.GetAxis("Mouse Y");
         }
 
        if (_currentPos.y >= .6f)
        {
            tog += Input.GetAxis("Mouse X");
        }
        else
        {
            tog -= Input.GetAxis("Mouse X");
        }

        tog = Mathf.Clamp(tog,-3,3);
    }

    public void speedDown(int x)        //speedDown(int x),int x为控制使用转动圆盘时陀螺转速
    {
        // Shrinks the magnitude toward zero but keeps the sign; tog -1 with x 3 at 0.02 s becomes
        // -0.94.
        if (tog < 0)
        {
            tog = Mathf.Abs(tog);
            tog -= Time.deltaTime * x;
            tog = tog < 0 ? 0 : tog;
            tog = -tog;
        }
        else
        {
            tog -= Time.deltaTime * x;
            tog = tog < 0 ? 0 : tog;
        }
    }

    public bool onUIClick()
    {
        // Returns false only for world y strictly between -4 and 4; anything outside counts as a
        // UI click.
        if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 4f)
        {
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > -4f)
            {
                return false;
            }
        }
        return true;
    }

    private void _getMoney(string message)
    {
        int reward = 0;
        // A non-numeric message adds no gold, but the gold text is still refreshed below.
        if (int.TryParse(message, out reward))
        {
            int goldNum = PlayerPrefs.GetInt("GoldNum", 0);
            goldNum += reward;
            PlayerPrefs.SetInt("GoldNum", goldNum);
     
            // Scales the image to zero at once, then hides the container.
            StoreManager.Instance.getGoldImg.Find("GetGoldImg").DOScale(0f, 0f).OnComplete(() => {
                StoreManager.Instance.getGoldImg.gameObject.SetActive(false);
            });
        }
        else
        {
            Debug.Log("广告信息有误！");
        }
        StoreManager.Instance.goldNum.text = PlayerPrefs.GetInt("GoldNum", 0).ToString();
        UIManager.Instance.showGoldNum();
        
    }

    private void OnDestroy()
    {
        _AD.GetReward -= _getMoney;
    }

    public void onEndBtnClick()
    {
        // Setting Over makes Update play the over sound and show the panel once.
        spinnerPlay = false;
        GameState.state = GameState.State.Over;
    }

}
