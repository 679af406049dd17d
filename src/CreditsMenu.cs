/*
 * Closes the credits screen, either on Escape or on the back button. It turns group 12 on and
 * group 13 off, re-enables SettingsMenu, and then disables itself, which also stops its own
 * Update.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CreditsMenu : MonoBehaviour
{
	public static CreditsMenu cms;

	void Awake ()
	{
		cms = this;
	}

	void Start ()
	{

	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GroupController.gcs.GroupOn(12);
			GroupController.gcs.GroupOff(13);
			SettingsMenu.sms.enabled = true;
			enabled = false;
		}
	}

	public void BackButton()
	{
		AudioControler.aCS.ButtonHitFX();
		GroupController.gcs.GroupOn(12);
		GroupController.gcs.GroupOff(13);
		SettingsMenu.sms.enabled = true;
		enabled = false;
	}

}
