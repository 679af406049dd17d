/*
 * Shows the out-of-hearts panel while the component is enabled, copying the currency countdown
 * into its timer text once a second. It forces the Currency component on while shown and restores
 * its earlier state when hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoHearts:MonoBehaviour {

	public static NoHearts nhs;
	public GroupLayout noHeartGroup;
	public Image heartFadeImage;
	public Text heartTimer;
	bool wasCurrencyOn;

	void Awake() {

		nhs = this;
	}

	void Start () {
	
		heartFadeImage.rectTransform.sizeDelta = MainMenu.mms.theCanvas.sizeDelta;
		noHeartGroup.Initialize();
	}
	
	void OnEnable () {
	
		noHeartGroup.GroupOn();

		// Remembered so closing the panel leaves Currency as it was.
		wasCurrencyOn = Currency.cs.enabled;
		Currency.cs.enabled = true;	

		StartCoroutine(UpdateTimer());
	}

	void OnDisable() {

		noHeartGroup.GroupOff();

		Currency.cs.enabled = wasCurrencyOn;
	}

	public IEnumerator UpdateTimer() {

		while (enabled) {

			heartTimer.text = Currency.cs.displayTime;

			yield return new WaitForSeconds(1);
		}
	}

	public void DonePressed() {

		AudioControler.aCS.ButtonHitFX();

		enabled = false;
	}
}
