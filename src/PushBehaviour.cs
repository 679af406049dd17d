using UnityEngine;
using Parse;


public class PushBehaviour : MonoBehaviour
{
	void Awake()
	{
		ParsePush.ParsePushNotificationReceived += (sender, args) =>
	   {
#if(UNITY_ANDROID && !UNITY_EDITOR)
			//This would you the ParsePushUnity helper class that handles the notfications received.
			AndroidJavaClass cls_ParsePushUnityPlugin = new AndroidJavaClass("com.parse.ParsePushUnityHelper");

			//This would get a reference to the Unity bridge class
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

			//This would get the current activity via a static member of the unity player class
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			cls_ParsePushUnityPlugin.CallStatic("handleParsePushNotificationReceived", obj_Activity, args.StringPayload);
#endif
	   };
	}

	// Use this for initialization
	void Start()
	{
		
	}
}// class PushBehaviour
