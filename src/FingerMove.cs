/*
 * Animates the swipe hint in game scenes 2 and 3. Each frame it slides this image between x -100
 * and 100 in the spinner's current direction and shrinks the road trail, then pauses and repeats.
 * It deactivates itself once the mode's swipe or time allowance is used up. isMoveFinish records
 * the last direction, so a change of direction restarts the sweep from the other end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FingerMove : MonoBehaviour {
    public static FingerMove Instance;
    public bool isMoveFinish;
    public Transform swipeImg;
    public Transform roadImg;
    public float xPos;
    public float yPos;
    public float xScale;
    public float duration;
	
	void Awake () {
        Instance = this;
        duration = 0;
        isMoveFinish = true;
	}
	
	void Update () {
        // Build index 2 reads remaining swipes from SpinnerController and 3 reads timeLimit from
        // TimeModeController; any other scene leaves the hint untouched.
        switch (GameManager.Instance.sceneNum)
        {
            case 2:
                if (SpinnerController.Instance.slideLimit>0)
                {
                    if(SpinnerController.Instance.speed>=0)
                    {
                        swipe(true, 400);
                    }
                    else
                    {
                        swipe(false, 400);
                    }
                }
                else
                {
                    hideSwipe();
                }
                break;
            case 3:
                if (TimeModeController.Instance.timeLimit > 0)
                {
                    if (TimeModeController.Instance.speed >= 0)
                    {
                        swipe(true, 400);
                    }
                    else
                    {
                        swipe(false, 400);
                    }
                }
                else
                {
                    hideSwipe();
                }
                break;
            default:
                break;
        }
	}

    public void swipe(bool toRight,int speed)
    {
        // Position is read back every frame, so xPos carries on from the value written at the end
        // of the previous call.
        xPos = this.GetComponent<RectTransform>().anchoredPosition.x;
        yPos = this.GetComponent<RectTransform>().anchoredPosition.y;
        if (toRight)
        {
            // isMoveFinish true means the last sweep ran leftward or none has run since Awake;
            // switching to rightward resets to the left end with full trail scale.
            if (isMoveFinish)
            {
                this.transform.rotation = Quaternion.Euler(0, 0, 0);
                xPos = -100f;
                xScale = 1f;
                isMoveFinish = false;
            }
            // At 400 units per second the sweep from -100 passes 100 in about 0.5 s, the same time
            // the trail scale needs to fall from 1 to 0 at 2 per second.
            if (xPos <= 100)
            {
                xPos += Time.deltaTime * speed;
                xScale -= Time.deltaTime * 2f;
                if (xScale <= 0)
                {
                    xScale = 0;
                }
            }
            else
            {
                // Past the far end the image holds for 0.5 s before jumping back to the start.
                duration += Time.deltaTime;
                if (duration >= 0.5f)
                {
                    xPos = -100f;
                    xScale = 1f;
                    duration = 0;
                }
            }
            // The image turns transparent from x 90 onward, hiding it through the end of the sweep
            // and the pause.
            if (xPos >= 90f)
            {
                this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                
            }
            else
            {
                this.GetComponent<Image>().color = new Color(1, 1, 1, 1);                
            }
        }
        else
        {
            // A first leftward call while the flag is still true from Awake skips this reset and
            // continues from the current position.
            if (!isMoveFinish)
            {
                this.transform.rotation = Quaternion.Euler(0, 180f, 0);
                xPos = 100f;
                xScale = 1f;
                isMoveFinish = true;
            }
            if (xPos >= -100)
            {
                xPos -= Time.deltaTime * speed;
                xScale -= Time.deltaTime * 2f;
                if (xScale <= 0)
                {
                    xScale = 0;
                }
            }
            else
            {
                duration += Time.deltaTime;
                if (duration >= 0.5f)
                {
                    xPos = 100f;
                    xScale = 1f;
                    duration = 0;
                }
            }
            if (xPos <= -90f)
            {                
                this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                this.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }        
        }
        this.GetComponent<RectTransform>().anchoredPosition = new Vector3(xPos, yPos, -1);
        roadImg.localScale = new Vector3(xScale, 1, 1);
    }
    public void hideSwipe()
    {
        // Deactivating the object also stops Update, so the hint stays hidden until something
        // reactivates it.
        this.gameObject.SetActive(false);
    }
}
