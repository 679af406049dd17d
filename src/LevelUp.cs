/*
 * Shows the level-up screen, pays out coins for the levels gained, and handles its three buttons.
 * Enabling the component plays the sound, starts the shop tutorial and opens group 20 with the
 * fade and arrows, while Update floats the arrows upward. Each button first checks the level 4
 * sale offer and the level 3 share offer through stored keys, and opens the custom pop-up while
 * the matching key is missing. DisableLevelUp closes group 20 and waits out its animation before
 * disabling, and OnDisable then hides the arrows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelUp : MonoBehaviour {
	public static LevelUp lus;

	public Image[] arrowImages;

	public Text currentLevelText;
	public Text coinRewardText;

	public Image backgroundFade;
	// Use this for initialization
	void Awake () {
		lus = this;
	}

	void Start () {

	}

	/// <summary>
	/// Runs as soon as EnableLevelUp sets enabled, so the screen opens before its texts are filled
	/// in.
	/// </summary>
	void OnEnable () {
		AudioControler.aCS.PlayLevelUpSound();
		FirstPlayTutorial.fPTS.StartShopTutorial();

		GroupController.gcs.GroupOn(20);
		backgroundFade.enabled = true;
		for(int i = 0; i < arrowImages.Length; i++) {
			arrowImages[i].enabled = true;
		}
	}

	void OnDisable () {
		for(int i = 0; i < arrowImages.Length; i++) {
			arrowImages[i].enabled = false;
		}
	}

	/// <summary>
	/// Pays 300 + 120 × (level − 1) for each level gained. Example: 2 to 4 gives 420 + 540 = 960.
	/// Equal levels pay 0, but the screen still shows.
	/// </summary>
	public void EnableLevelUp (int previousLevel, int currentLevel) {
		enabled = true;

		int coinReward = 0;
		for(int i = previousLevel; i < currentLevel; i++) {
			coinReward = coinReward + 300 + 120 * (i - 1);
		}

		coinRewardText.text = "+" + coinReward.ToString();
		currentLevelText.text = currentLevel.ToString();
		
		Currency.cs.AddCoins(coinReward);
		
		GameCenter.gcs.ReportLevels(currentLevel);
	}
	/// <summary>
	/// Must be run through StartCoroutine, as the button handlers do.
	/// </summary>
	public IEnumerator DisableLevelUp () {
		GroupController.gcs.GroupOff(20);

		backgroundFade.enabled = false;

		// Waits one group 20 animation so the screen closes before the component goes off.
		yield return new WaitForSeconds(1 / GroupController.gcs.allGroups[20].lerpMultiplier);
		// Runs after the wait even if the screen was re-enabled in the meantime.
		enabled = false;
	}

	public void ShopButtonHit () {
		AudioControler.aCS.ButtonHitFX();

		// The level 4 sale check comes before the share offer; while its key is missing, every
		// press opens the pop-up instead of the shop.
		if(SocialTab.sts.GetLevel() == 4 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("5GameSale")) {
			LimitedTimeSale();
		}
		else if(SocialTab.sts.GetLevel() == 3 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RewardShare")) {
			RewardShareAsk();
		}
		else {
			if(FirstPlayTutorial.fPTS.enabled) {
				FirstPlayTutorial.fPTS.GoToNextStep();
			}
			// The close animation runs alongside the main menu and shop opening; nothing waits for
			// it.
			StartCoroutine(DisableLevelUp());
			MainMenu.mms.whiteBackground.enabled = true;
			MainMenu.mms.BackToMainMenu(true);
			ShopMenu.sms.ShopMenuOn();
		}
	}

	public void ContinueButtonHit () {
		AudioControler.aCS.ButtonHitFX();

		if(SocialTab.sts.GetLevel() == 4 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("5GameSale")) {
			LimitedTimeSale();
		}
		else if(SocialTab.sts.GetLevel() == 3 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RewardShare")) {
				RewardShareAsk();
		}
		else {
			StartCoroutine(DisableLevelUp());
		}
	}

	public void ShareButtonHit () {
		AudioControler.aCS.ButtonHitFX();

		if(SocialTab.sts.GetLevel() == 4 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("5GameSale")) {
			LimitedTimeSale();
		}
		else if(SocialTab.sts.GetLevel() == 3 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RewardShare")) {
				RewardShareAsk();
		}
		else {
			Share.ss.ShareButtonHit();
		}
	}

	public void LimitedTimeSale () {
		// This flag is the only difference from RewardShareAsk; both open the same pop-up.
		Share.ss.rewardShare = false;
		CustomPopUp.cpus.enabled = true;
	}

	public void RewardShareAsk () {
		Share.ss.rewardShare = true;
		CustomPopUp.cpus.enabled = true;
	}

	void Update () {
		for(int i = 0; i < arrowImages.Length; i++) {
			// Arrows rise 300 units per second, and past 220 they wrap to a random whole-number
			// height between −300 and −220.
			arrowImages[i].rectTransform.anchoredPosition3D = new Vector3(arrowImages[i].rectTransform.anchoredPosition3D.x, arrowImages[i].rectTransform.anchoredPosition3D.y + 300f * Time.deltaTime, arrowImages[i].rectTransform.anchoredPosition3D.z);
			if(arrowImages[i].rectTransform.anchoredPosition3D.y > 220) {
				arrowImages[i].rectTransform.anchoredPosition3D = new Vector3(arrowImages[i].rectTransform.anchoredPosition3D.x, Random.Range(-220, -300), arrowImages[i].rectTransform.anchoredPosition3D.z);
			}
		}
	}
}
