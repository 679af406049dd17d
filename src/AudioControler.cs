/*
 * Plays background music and sound effects through two AudioSources, exposing itself through a
 * static field so other scripts can call it. Music moves between a menu track (an intro clip
 * followed by the menu theme), rotating gameplay tracks, and level-up and chest clips, and it
 * fades back to the menu music. Running coroutines are kept in fields so each transition can stop
 * the ones before it. The music and effect toggles are the sources' enabled flags, read from
 * PlayerPrefs 1.5 seconds after Start, and most methods check these flags before playing.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class AudioControler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; if several instances wake, the last one assigned is the one other scripts
	/// reach.
	/// </summary>
	public static AudioControler aCS;
	
	public AudioSource musicAudio;
	public AudioSource fxAudio;
	
	//here is where we take our music clips.
	public AudioClip menuIntroTheme;
	public AudioClip menuTheme;
	public AudioClip gamePlayMenuTheme;
	public AudioClip gamePlayTheme1;
	public AudioClip gamePlayTheme2;
	public AudioClip buttonClick;
	public AudioClip arrowHitSound;
	public AudioClip astroidsShootSound;
	public AudioClip connect4FallSound;
	public AudioClip endOfRoundSound;
	public AudioClip redLightSound;
	public AudioClip levelUpSound;
	public AudioClip chestIntroSound;
	public AudioClip chestSound;
	public AudioClip playerButtonHitSound;

	/// <summary>
	/// Receives the playback position read when switching to gameplay music.
	/// </summary>
	private float musicTime;

	private int randomChangeMusicTime;
	/// <summary>
	/// Set true by BackToMenuMusic; a CheckForMusicChange started while it is true ends at once,
	/// without waiting or switching tracks.
	/// </summary>
	private bool backToMainMenu;

	/// <summary>
	/// Handles to the running instances, so StopCoroutine can cancel exactly the coroutine that was
	/// started; each new start overwrites its handle.
	/// </summary>
	private IEnumerator PlayMenuThemeCoroutine;
	private IEnumerator CheckForMusicChangeCoroutine;
	private IEnumerator GamePlayMusicCoroutine;
	private IEnumerator ChestMusicCoroutine;

	/// <summary>
	/// Stops repeated BackToMenuMusic calls from starting overlapping fades; cleared when gameplay,
	/// level-up or chest music takes over.
	/// </summary>
	private bool alreadyOnMenuMusic;

	/// <summary>
	/// Counts replays of the current gameplay track since the last switch.
	/// </summary>
	private int loopCount;

	
	void Awake () {
		aCS = this;
		
		loopCount = 0;
	}

	void Start () {
		Invoke("Police", 1.5f);
	}

	void Police () {
		alreadyOnMenuMusic = false;

		backToMainMenu = false;
		
		//ATHIS MAKES SURE THE MUSIC IMMEDIATELY STARTS AS SOON AS THE LEVEL LOADS IF THE PLAYER HAS THE MUSIC ON
		if (PlayerPrefs.GetInt("MusicOn")==1) {
			musicAudio.enabled = true;
			
			PlayMenuThemeCoroutine = PlayMenuTheme();
			
			StartCoroutine(PlayMenuThemeCoroutine);
		} else {
			musicAudio.enabled = false;
		}

		if (PlayerPrefs.GetInt("SoundEffectsOn")==1) {
			fxAudio.enabled = true;
		} else {
			fxAudio.enabled = false;
		}
	}


	IEnumerator PlayMenuTheme () {
		if (musicAudio.enabled==true) {

			//This Part plays the MenuIntroClip first which is the intro to our normal menu theme
			musicAudio.clip = menuIntroTheme;
			musicAudio.volume = 0.7f;
			musicAudio.Play();
			musicAudio.time = 0;

			// WaitForSeconds uses scaled time, so this wait does not advance while Time.timeScale
			// is 0.
			yield return new WaitForSeconds (musicAudio.clip.length);


			// The clip check keeps the menu theme from overwriting a clip that other code set
			// during the wait.
			if (musicAudio.enabled==true && musicAudio.clip == menuIntroTheme) { //when the MenuIntroTheme is over we start playing the menuTheme (is also in seperate loop)
				musicAudio.clip = menuTheme;
				musicAudio.Play();
				musicAudio.time = 0;
			}
		}
	}

	//START GAMEPLAY MUSIC
	public void StartFastGamePlayMusicFromMenu () {
		// Cancels a pending level-up fade and any menu fade in progress, either of which would
		// otherwise replace the gameplay music.
		CancelInvoke("FadeOutLevelUpMusic");

		CancelInvoke("FadeToMenuMusic");
		
		if (GamePlayMusicCoroutine!=null) {
			StopCoroutine(GamePlayMusicCoroutine);
		}
		
		if (PlayMenuThemeCoroutine!=null) {
			StopCoroutine(PlayMenuThemeCoroutine);
		}
		
		if (CheckForMusicChangeCoroutine!=null) {
			StopCoroutine(CheckForMusicChangeCoroutine);
		}
		
		if (ChestMusicCoroutine!=null) {
			StopCoroutine(ChestMusicCoroutine);
		}

		alreadyOnMenuMusic = false;
		
		backToMainMenu = false;
		
		//Here we play the sound you hear when you hit the play button
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(buttonClick, 3);
		}
		
		if (musicAudio.enabled==true) {
			musicAudio.volume = 0.7f;
			
			GamePlayMusicCoroutine = GamePlayMusic ();
			
			StartCoroutine(GamePlayMusicCoroutine);
		}
	}

	IEnumerator GamePlayMusic () {
		if (musicAudio.enabled==true) {
			yield return new WaitForSeconds (0.1f); //we wait a small amount of time because sometimes the clips set time back to 0 when it shouldn't
			
			if (musicAudio.enabled==true) {
				// Both branches end by setting time to 0 after Play, so the gameplay theme starts
				// from its beginning in either case.
				if (musicAudio.clip == menuIntroTheme) {
					musicAudio.clip = gamePlayMenuTheme;
					musicAudio.Play();
					musicAudio.time = 0;
				} else {
					musicTime = musicAudio.time;
					musicAudio.clip = gamePlayMenuTheme;
					musicAudio.time = musicTime;
					musicAudio.Play();
					musicAudio.time = 0;
				}
			}
			
			// Once this clip ends, ChangeGamePlayTracks takes over and keeps the rotation going.
			yield return new WaitForSeconds (musicAudio.clip.length);


			ChangeGamePlayTracks();
		} else {
			Debug.Log ("CHARTBOOST WHY!!!!!    CHARTBOOST WHY!!!!!    CHARTBOOST WHY!!!!!   CHARTBOOST WHY!!!!!");
		}
	}

	IEnumerator CheckForMusicChange () {
		if (musicAudio.enabled==true && backToMainMenu==false) {
			yield return new WaitForSeconds (musicAudio.clip.length);
			
			ChangeGamePlayTracks();
		}
	}

	/// <summary>
	/// Runs at the end of each gameplay clip. Below 2 replays it restarts the same clip and counts
	/// the replay. From then on, each end has a 1 in 5 chance (Random.Range over ints 0 to 4) of
	/// moving to one of the other two tracks and resetting the count. Both paths start
	/// CheckForMusicChange, which waits one clip length and calls back here, forming the loop.
	/// </summary>
	void ChangeGamePlayTracks () {
		if (musicAudio.enabled==true) {
			if (loopCount >= 2) {
				if (Random.Range(0, 5)==0) {
					loopCount = 0;
					// A clip that is none of the three gameplay tracks matches no branch, so Play
					// restarts that same clip.
					if (musicAudio.clip == gamePlayMenuTheme) {
						if (Random.Range(0, 2)==0) {
							musicAudio.clip = gamePlayTheme1;
						} else {
							musicAudio.clip = gamePlayTheme2;
						}
					} else if (musicAudio.clip == gamePlayTheme1) {
						if (Random.Range(0, 2)==0) {
							musicAudio.clip = gamePlayMenuTheme;
						} else {
							musicAudio.clip = gamePlayTheme2;
						}
					} else if (musicAudio.clip == gamePlayTheme2) {
						if (Random.Range(0, 2)==0) {
							musicAudio.clip = gamePlayMenuTheme;
						} else {
							musicAudio.clip = gamePlayTheme1;
						}
					}
					musicAudio.Play();
					musicAudio.time = 0;
				}
				CheckForMusicChangeCoroutine = CheckForMusicChange ();
				StartCoroutine(CheckForMusicChangeCoroutine);
			} else {
				musicAudio.Play();
				musicAudio.time = 0;
				loopCount+=1;
				CheckForMusicChangeCoroutine = CheckForMusicChange ();
				StartCoroutine(CheckForMusicChangeCoroutine);
			}
		}
	}

	//END GAMEPLAY MUSIC
	
	public void BackToMenuMusic () {
		CancelInvoke("FadeOutLevelUpMusic");

		CancelInvoke("FadeToMenuMusic");
		
		if (GamePlayMusicCoroutine!=null) {
			StopCoroutine(GamePlayMusicCoroutine);
		}
		
		if (PlayMenuThemeCoroutine!=null) {
			StopCoroutine(PlayMenuThemeCoroutine);
		}
		
		if (CheckForMusicChangeCoroutine!=null) {
			StopCoroutine(CheckForMusicChangeCoroutine);
		}
		
		if (ChestMusicCoroutine!=null) {
			StopCoroutine(ChestMusicCoroutine);
		}
		
		// Marks the return to the menu and starts a fade, unless one is already running or menu
		// music is already set.
		backToMainMenu = true;
		if (alreadyOnMenuMusic == false) {
			alreadyOnMenuMusic = true;

			// With a 0.0166 second step and a 0.008 volume drop, 0.7 reaches 0 after 88 steps,
			// about 1.5 seconds.
			InvokeRepeating("FadeToMenuMusic", 0.0166f, 0.0166f);
		}
	}

	void FadeToMenuMusic () {
		if (musicAudio.enabled==true) {
			musicAudio.volume = musicAudio.volume - 0.008f;
			// At zero volume the fade stops and PlayMenuTheme restarts the intro, which sets the
			// volume back to 0.7.
			if (musicAudio.volume <= 0) {
				CancelInvoke("FadeToMenuMusic");
				PlayMenuThemeCoroutine = PlayMenuTheme();
				StartCoroutine(PlayMenuThemeCoroutine);
			}
		}
	}
	
	public void MusicOff () {
		if (musicAudio.enabled==true) {
			if (GamePlayMusicCoroutine!=null) {
				StopCoroutine(GamePlayMusicCoroutine);
			}
			
			if (PlayMenuThemeCoroutine!=null) {
				StopCoroutine(PlayMenuThemeCoroutine);
			}
			
			if (CheckForMusicChangeCoroutine!=null) {
				StopCoroutine(CheckForMusicChangeCoroutine);
			}
			
			if (ChestMusicCoroutine!=null) {
				StopCoroutine(ChestMusicCoroutine);
			}
			
			musicAudio.Stop();
			musicAudio.enabled = false;
		}
	}

	public void MusicOn () {
		if (GamePlayMusicCoroutine!=null) {
			StopCoroutine(GamePlayMusicCoroutine);
		}
		
		if (PlayMenuThemeCoroutine!=null) {
			StopCoroutine(PlayMenuThemeCoroutine);
		}
		
		if (CheckForMusicChangeCoroutine!=null) {
			StopCoroutine(CheckForMusicChangeCoroutine);
		}

		if (musicAudio.enabled==false) {
			// A fade started while the music was off did nothing, and would drain the new music.
			CancelInvoke("FadeToMenuMusic");
			loopCount = 0;
			// With Time.timeScale at 0, the gameplay menu theme starts directly instead of through
			// the menu coroutine, whose scaled-time wait would not advance.
			if (Time.timeScale==0) {
				musicAudio.volume = 0.7f;
				musicAudio.enabled = true;
				
				musicAudio.clip = gamePlayMenuTheme;
				musicAudio.Play();
				musicAudio.time = 0;
			} else {
				musicAudio.enabled = true;
				
				PlayMenuThemeCoroutine = PlayMenuTheme();
				
				StartCoroutine(PlayMenuThemeCoroutine);
			}
		}
	}
	
	public void FXOff () {
		if (fxAudio.enabled==true) {
			fxAudio.Stop();
			fxAudio.enabled = false;
		}
	}
	
	public void FXOn () {
		if (fxAudio.enabled==false) {
			fxAudio.enabled = true;
		}
	}
	
	//FX
	
	public void EndRoundSoundFX () {
		if (fxAudio.enabled==true) {
			// Each effect sets its pitch first because pitch stays on the shared fxAudio source.
			// For example, after ArrowHitFX leaves it at 3, an effect that skipped this step would
			// play three times faster.
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(endOfRoundSound, 1);
		}
	}
	
	public void ButtonHitFX () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(buttonClick, 1);
		}
	}
	
	public void ArrowHitFX () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 3f;
			fxAudio.PlayOneShot(arrowHitSound, 2);
		}
	}

	public void AstroidsShotFX () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(astroidsShootSound, 1);
		}
	}
	
	public void PlayerButtonSound () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 0.8f;
			fxAudio.PlayOneShot(playerButtonHitSound, 2);
		}
	}
	
	public void Connect4Sound () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(connect4FallSound, 1);
		}
	}
	
	public void RedLightSound () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1f;
			fxAudio.PlayOneShot(redLightSound, 1);
		}
	}
	
	public void GreenLightSound () {
		if (fxAudio.enabled==true) {
			fxAudio.pitch = 1.3f;
			// Reuses the red light clip, raised to pitch 1.3.
			fxAudio.PlayOneShot(redLightSound, 1);
		}
	}

	//LEVEL UP
	public void PlayLevelUpSound () {
		// Level-up plays on the music source and replaces the current music. After 7 seconds
		// FadeOutLevelUpMusic hands over to BackToMenuMusic; clearing the flag here lets that fade
		// run.
		if (musicAudio.enabled==true) {
			musicAudio.Stop();
			musicAudio.clip = levelUpSound;
			musicAudio.Play();
			musicAudio.time = 0;

			alreadyOnMenuMusic = false;
			Invoke("FadeOutLevelUpMusic", 7);
		}
	}

	void FadeOutLevelUpMusic () {
		if (musicAudio.enabled==true) {
			BackToMenuMusic();
		}
	}

	//CHESTS
	public void PlayChestMusic () {
		if (musicAudio.enabled==true) {
			alreadyOnMenuMusic = false;
			ChestMusicCoroutine = PlayChestSound ();
			StartCoroutine(ChestMusicCoroutine);
		}
	}
		
	/// <summary>
	/// Does not check musicAudio.enabled itself; PlayChestMusic checks it before starting this.
	/// Plays the intro clip, then the chest clip.
	/// </summary>
	IEnumerator PlayChestSound () {
		musicAudio.clip = chestIntroSound;
		musicAudio.Play();
		musicAudio.time = 0;

		yield return new WaitForSeconds (musicAudio.clip.length);

		musicAudio.clip = chestSound;
		musicAudio.Play();
		musicAudio.time = 0;
	}

	public void StopChestMusic () {
		if (musicAudio.enabled==true) {
			BackToMenuMusic();
		}
	}

}
