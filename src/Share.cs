/*
 * A Unity component that shares game text and images through native social plugins on iOS and
 * Android and grants a share reward. Awake puts the instance in the static ss and subscribes the
 * Twitter and Facebook post-result handlers. The button methods branch on the runtime platform and
 * call IOSSocialManager or AndroidSocialGate, some after waiting for the end of the frame.
 * screenShot holds either a captured frame or appIcon, and ReleaseScreenShot destroys only a
 * captured frame before the field is replaced. rewardShare arms a reward that is granted once and
 * then cleared, by the Facebook result on iOS or by a timer on Android.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Security.Cryptography;

public class Share : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this field, so it points at the last instance that woke.
	/// </summary>
	public static Share ss;

	private string textToShare;
	private Texture2D screenShot;
	public Texture2D appIcon;
	private string fileName;
	private string toPath;
	private string fromPath;

	public bool rewardShare;

	public string gameName;

	public bool shareText;

    void Awake ()
	{
		ss = this;
        IOSSocialManager.OnTwitterPostResult += HandleOnTwitterPostResult;
        IOSSocialManager.OnFacebookPostResult += HandleOnFacebookPostResult;

        

        // This check only logs, and the share text is still built with whatever name is set.
        if (gameName == string.Empty)
	    {
			Debug.Log("Add The Game Name to ShareScript on the main camera Its a Public");
		}
		
		if (appIcon == null)
		{
			Debug.Log("Attach the Game icon to to the ShareScript on the main camera Its a Public, make sure its read/write enabled");
		}

	}

	void Start ()
	{
		
	}

	/// <summary>
	/// ShareButtonHit overwrites this text on both platforms, so it reaches only the Facebook and
	/// Twitter posts made before that.
	/// </summary>
	public void MakeEventText(string currentEventText)
	{
		textToShare = currentEventText;
	}

    public void StartMakingScreenShot()
    {

        StartCoroutine(MakeScreenShot());

    }

	public void ShareButtonHit()
	{
        AnalyticsIntegration.uas.ShareHit();
		AudioControler.aCS.ButtonHitFX ();
        // On any other platform the button plays the sound and logs analytics but shares nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            textToShare = "Get " + gameName + " Download the app and challenge me! #BrainJolt\nhttp://www.games-studio.example/DownloadFreeForiOS.html";
            // Any captured frame has to be destroyed here, because once screenShot points at the
            // icon that texture is no longer referenced.
            ReleaseScreenShot();
            screenShot = appIcon;
            SendScreenShot();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            textToShare = "Get " + gameName + " Download the app and challenge me! #BrainJolt\nhttp://www.games-studio.example/DownloadFreeForiOS.html";
            ReleaseScreenShot();
            screenShot = appIcon;
            SendScreenShotAndroid();
        }

    }

    void AndroidTextShare()
    {
        AndroidSocialGate.StartShareIntent(gameName, textToShare, null, string.Empty);
    }

    void AndroidImageShare()
    {

    }

    void AndroidFacebookShare()
    {

    }

    IEnumerator MakeScreenShot()
    {
        // ReadPixels needs the finished frame buffer, which is ready only after rendering ends.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;

        ReleaseScreenShot();
        // The texture matches the screen size, has no alpha and no mipmaps.
        screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the pixels just read so the texture can be used when it is shared.
        screenShot.Apply();
        
    }

    /// <summary>
    /// Releases the previous capture before screenShot is replaced; the app icon is an asset and stays.
    /// </summary>
    void ReleaseScreenShot()
    {
        // The icon is shared by reference, so destroying it would break every later share that
        // uses it.
        if (screenShot != appIcon)
        {
            Destroy(screenShot);
        }
    }

    public void FacebookButton()
    {
        AudioControler.aCS.ButtonHitFX ();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine(ForFacebook());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(ForFacebookAndroid());
        }
    }

    IEnumerator ForFacebookAndroid()
    {
        yield return new WaitForEndOfFrame();

        PostOnFacebookAndroid();

    }

    public void PostOnFacebookAndroid()
    {
        
        AndroidSocialGate.StartShareIntent(textToShare, "http://www.games-studio.example/DownloadFreeForiOS.html", appIcon, "facebook.katana");

        // Android gives no post result, so the reward runs on a fixed 3 s timer whatever the user
        // does.
        Invoke("SuccessPost", 3.0f);
    }

    void SuccessPost()
    {
        // Clearing the flag means each arming grants the reward only once, even if this timer
        // fires again.
        if (rewardShare)
        {
            CustomPopUp.cpus.enabled = false;
            ShopMenu.sms.RewardShareComplete();
            rewardShare = false;
            AnalyticsIntegration.uas.RewardedShareCompleted();
        }
    }

    IEnumerator ForFacebook()
    {
        yield return new WaitForEndOfFrame();

        PostOnFacebook();

    }

    public void PostOnFacebook()
    {

        IOSSocialManager.instance.FacebookPost(textToShare, "http://www.games-studio.example/DownloadFreeForiOS.html", appIcon);




    }

    public void TwitterButton()
    {
        AudioControler.aCS.ButtonHitFX ();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine(ForTwitter());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android has no Twitter path, so a generic share chooser opens with gameName as the
            // title.
            AndroidTextShare();
        }
    }

    IEnumerator ForTwitter()
    {
        yield return new WaitForEndOfFrame();

        PostOnTwitter();

    }

    public void PostOnTwitter()
    {

        IOSSocialManager.instance.TwitterPost(textToShare, string.Empty, appIcon);




    }

    public void SendScreenShot()
    {

        IOSSocialManager.instance.ShareMedia(textToShare, screenShot);

    }

    public void SendScreenShotAndroid()
    {
        AndroidSocialGate.StartShareIntent("Share Brain Jolt", textToShare, screenShot, string.Empty); ;
    }

    public void NullAll()
    {
        textToShare = null;
        Destroy(screenShot);
    }

    void HandleOnTwitterPostResult(ISN_Result res)
    { 
        // Twitter results only show a popup and never grant the reward.
        if(res.IsSucceeded) {
            IOSNativePopUpManager.showMessage(gameName, "Post Success!");
        } else {
            IOSNativePopUpManager.showMessage(gameName, "Post Failed :(");
        }
    }

    void HandleOnFacebookPostResult(ISN_Result res)
    { 
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            if(res.IsSucceeded) {
                // The iOS reward steps match SuccessPost, but here they run only after a confirmed
                // post.
                if (rewardShare)
                {
                    CustomPopUp.cpus.enabled = false;
                    ShopMenu.sms.RewardShareComplete();
                    rewardShare = false;
                    AnalyticsIntegration.uas.RewardedShareCompleted();
                }
                IOSNativePopUpManager.showMessage(gameName, "Post Success!");
            } else {
                IOSNativePopUpManager.showMessage(gameName, "Post Failed :(");
            }
        }
    }


    void OnMailResult(ISN_Result result) {
        if (result.IsSucceeded) {
            IOSNativePopUpManager.showMessage(gameName, "Mail Sent");
        } else {
            IOSNativePopUpManager.showMessage(gameName, "Mail Failed :(");
        }
    }
}
