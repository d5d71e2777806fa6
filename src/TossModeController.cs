/*
 * Runs the toss mode. While the state is Play, a tap within _sensitivity of the object sets act,
 * and the next FixedUpdate applies one upward impulse with a random sideways part, weaker on the
 * first toss. After the first successful tap the score grows every frame during Play. Falling to y
 * <= -8 switches the state to Over, whose effects run once. It also listens for ad rewards and
 * adds the parsed amount to the saved gold.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 抛掷模式
/// </summary>
public class TossModeController : MonoBehaviour
{
    public static TossModeController Instance;
    public float speed;//旋转速度
    public Rigidbody2D Rig;
    public bool act;
    public int count;//抛掷计数
    private bool _isExecuteOnce;//只需执行一次
    private bool _isCountStart;
    private Advertisement _AD;//广告
    private float _sensitivity;//点击敏感度
    //获取点击位置
    public Vector2 clickPos;
    public Vector2 transPos;

    void Awake()
    {
        _AD = Advertisement.Instance;
        // With a single touch, Input.mousePosition follows one finger.
        Input.multiTouchEnabled = false;
    }
    void Start()
    {
        act = false;
        count = 0;
        // sharedMaterial is the physics material asset itself, so every collider using it gets
        // this bounciness.
        transform.GetComponent<CircleCollider2D>().sharedMaterial.bounciness = 0.5f;
        GameState.state = GameState.State.Play;
        _isExecuteOnce = true;
        Advertisement.Instance.HideAdmobBar();
        _isCountStart = false;
        _sensitivity = 0.3f;
    }

    private void OnEnable()
    {
        // Subscribed here and removed again in OnDestroy.
        _AD.GetReward += _getMoney;
    }

    void Update()
    {
        //获取玩家点击的位置
        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transPos = transform.position;
        if (GameState.state == GameState.State.Play)
        {
            // This is a plain Euclidean distance: a click offset by (0.2, 0.2) gives about 0.283
            // and hits, while (0.3, 0.1) gives about 0.316 and misses.
            if (Input.GetMouseButtonDown(0) 
                && Mathf.Sqrt(Mathf.Pow((clickPos.x - transPos.x), 2)
                            + Mathf.Pow((clickPos.y - transPos.y), 2))<=_sensitivity)
            {
                act = true;
                _isCountStart = true;
                FingerFollow.Instance.isClick = false;
                UIManager.Instance.storeBtn.gameObject.SetActive(false);
                UIManager.Instance.backBtn.gameObject.SetActive(false);
                AudioManager.Instance.SpinnerSoundPlay();
                AudioManager.Instance.audioSource.pitch = 1.2f;
            }
            //分数增加
            if (_isCountStart)
            {
                // Each frame adds 300/3600 ≈ 0.083 in UIManager.showScore, about 5 points a second
                // at 60 fps.
                UIManager.Instance.showScore(300);
            }
        }

        //游戏结束
        if (transform.position.y <= -8)
        {
            // Overrides any state, including Empty while the store is open.
            GameState.state = GameState.State.Over;
        }
        //结束效果
        if (GameState.state == GameState.State.Over)
        {
            // _isExecuteOnce limits the panel and sounds to one run; deactivating the object also
            // stops its Update.
            if (_isExecuteOnce)
            {
                transform.gameObject.SetActive(false);
                AudioManager.Instance.audioStop();
                AudioManager.Instance.OverSoundPlay();
                UIManager.Instance.showOverPanel();
                _isExecuteOnce = false;
            }
        }
    }

    void FixedUpdate()
    {
        if (act)
        {
            count += 1;
            // Clearing act makes one tap give one impulse; the integer Random.Range excludes 5, so
            // x is -5..4 and y is 13 on the first toss, 20 afterwards.
            act = false;
            if (count == 1)//第一次(小弧度)
                Rig.AddForce(new Vector2(
                    UnityEngine.Random.Range(-5, 5), 13), ForceMode2D.Impulse);
            else//除第一次(大弧度)
                Rig.AddForce(new Vector2(
                    UnityEngine.Random.Range(-5, 5), 20), ForceMode2D.Impulse);
        }
        // Rotates 3600 degrees per second of fixed step, e.g. 72° with a 0.02 s step, while
        // angularVelocity is reset to 80 on every step.
        doRotate(3600);
        Rig.angularVelocity = 80;
    }
    public void doRotate(float Speed)
    {
        transform.Rotate(Vector3.back, Time.deltaTime * Speed);
    }

    private void _getMoney(string message)
    {
        int money = 0;
        // A message that isn't numeric is logged and adds nothing; the displays below refresh in
        // both branches.
        if (int.TryParse(message, out money))
        {
            int currentNum = PlayerPrefs.GetInt("GoldNum", 0);
            currentNum += money;
            PlayerPrefs.SetInt("GoldNum", currentNum);
            // A zero-length tween to scale 0 hides the get-gold popup at once, then deactivates
            // it.
            StoreManager.Instance.getGoldImg.Find("GetGoldImg").DOScale(0f, 0f).OnComplete(()
                =>{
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
}
