/*
 * Widens the background in Start by the camera's right-edge world x divided by 2.8, keeping a
 * fixed 0.75 height scale.
 */
using UnityEngine;

public class BGController : MonoBehaviour {
	public static BGController Instance;
	public float xScale;
	public float rat;
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		rat = GameManager.Instance.screenWidth/2.8f;
		xScale = 0.75f*rat;
		this.transform.localScale=new Vector3(xScale,0.75f,1);
	}
}
