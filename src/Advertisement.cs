using UnityEngine;

/// <summary>
/// Wraps calls into the Android host activity as a single object. Every call goes through
/// currentActivity, so CreateAdmob must run before any other method.
/// </summary>
public class Advertisement : MonoBehaviour
{
	//Definition of delegate https://docs.microsoft.com/zh-cn/dotnet/csharp/programming-guide/delegates/
	public delegate void rewardDelegate(string message);
	
	//Define an instance of the delegate
	public rewardDelegate GetReward;
	
	public AndroidJavaClass jc;
	public AndroidJavaObject currentActivity;
	private static Advertisement advertisement;
	/// <summary>
	/// The private constructor stops callers from using new; the only instance comes from
	/// AddComponent in Instance.
	/// </summary>
	private Advertisement() { }
	private static readonly object syncObject=new object();
	public static Advertisement Instance
	{
		get
		{
			// The outer check skips the lock once the object exists.
			if (advertisement == null)
			{
				lock (syncObject)
				{
					// The inner check stops a second object from being made when two callers both
					// passed the outer check.
					if (advertisement == null)
					{
						var singletonObject = new GameObject ("Advertisement");
						advertisement = singletonObject.AddComponent<Advertisement>();
						// Must come before the hide calls, because they use currentActivity.
						advertisement.CreateAdmob();
						advertisement.HideAdmobIntertitial ();
						advertisement.HideRectAdmob ();
						// Keeps the object across scene loads, so the Java handles and GetReward
						// subscribers stay alive.
						DontDestroyOnLoad(singletonObject);
					}
				}
			}
			return advertisement;
		}
	}

	//Create advertisement object
	public void CreateAdmob()
	{
		print("--------CreatAd");
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	//Show bar ad
	public void ShowAdmobBar ()
	{
		print("--------显示条形广告");
		currentActivity.Call("internalShowAdmob");
	}
	//Hide bar ad
	public void HideAdmobBar()
	{
		print("--------隐藏条形广告");
		currentActivity.Call("internalHideAdmob");
	}
	//Show Admob interstitial ad
	public void ShowInterstitial()
	{
		print("--------显示Admob插页广告");
		currentActivity.Call("interShowInterstitial");
	}
	//Show Chartboost interstitial ad
	public void ShowChartboostIntertitial()
	{
		print("--------显示Chartboost插页广告！！！弃用的方法，如打印此条信息请修改你的广告调用！！！");
		currentActivity.Call("interShowChartboostIntertitial");
	}
	//Hide Admob interstitial ad
	public void HideAdmobIntertitial()
	{
		print("--------隐藏Admob插页广告");
		currentActivity.Call("internalHideAdmob");
	}
	//Show the entrance for more games
	public void ShowMoreGamesAD()
	{
		print("--------显示更多游戏！！！弃用的方法，如打印此条信息请修改你的广告调用！！！");
		currentActivity.Call("internalMoreGames");
	}
	//Show rect for exit page
	public void ShowRectAdmob()
	{
		print ("--------显示退出界面方形广告");
		currentActivity.Call ("internalShowAdmobRect");
	}
	//Hide rect for exit page
	public void HideRectAdmob()
	{
		print ("--------隐藏退出界面方形广告");
		currentActivity.Call ("internalHideAdmobRect");
	}
	//Rate us
	public void ShowAppRate()
	{
		print("--------显示评价");
		currentActivity.Call ("internalShowApp");
	}
	//Show reward video ad
	public void ShowRewardedVideo()
	{
		print("--------显示视频广告");
		currentActivity.Call ("interShowRewardedVideo");
	}
	// Callback function. When the video ad is over, it is called and passes the message to be processed, the message reads: the amount of rewards.
	// Note that this method name cannot be changed. The message is what you passed from Java through UnityPlayer.UnitySendMessage.
	public void UpdateReward(string message)
	{
		print ("--------收到");
		// If nothing is subscribed, the reward message is dropped.
		if(GetReward!=null)
		{	
			GetReward(message);
		}
	}
	//Statistics processing
	public void ModelEvent(int index)
	{
		print("--------统计数据");
		currentActivity.Call("internalflurrylogeventBuyItem", index);
	}
}
