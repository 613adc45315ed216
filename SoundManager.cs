/*
 * Plays all game audio through two AudioSources that Start adds to this GameObject: a looping
 * music source at volume 0.2 and an effects source at full volume. Start also loads every clip
 * from Resources and then begins menu music. Awake keeps one instance across scene loads,
 * reachable through GetInstance. Every play, mute and pause call needs Start to have run first,
 * because the sources are created there.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	//SOUNDS
	public AudioClip crash;
	public AudioClip shot;
	public AudioClip beep;
	public AudioClip button;

	//MUSIC
	public AudioClip menuMusic;
	public AudioClip gameMusic1;
	public AudioClip gameMusic2;

	//MUSIC - SOUND
	private AudioSource musicSource;
	private AudioSource effectSource;

	// Use this for initialization
	void Start () {

		// These loads replace any clips set in the inspector. A missing resource leaves the field
		// null.
		crash = Resources.Load("Sounds/crash") as AudioClip;
		shot = Resources.Load("Sounds/shot") as AudioClip;
		beep = Resources.Load("Sounds/beep") as AudioClip;
		button = Resources.Load("Sounds/button") as AudioClip;

		menuMusic = Resources.Load("Musics/DST-GlassView") as AudioClip;
		gameMusic1 = Resources.Load("Musics/DST-AngryMod") as AudioClip;
		gameMusic2 = Resources.Load("Musics/DST-MechaNoir") as AudioClip;


		musicSource = gameObject.AddComponent<AudioSource>();
				musicSource.loop = true;
				musicSource.volume = 0.2f;

		effectSource = gameObject.AddComponent<AudioSource>();
		effectSource.volume = 1f;

		PlayMenuMusic ();
	}

	void OnApplicationPause(bool pause){
		
		// Losing focus pauses the music and regaining it calls Play, which continues a paused
		// clip.
		if (!pause) {
			//MENU UP
	
				ResumeMusic();

		} else {
			//MENU DOWN
				PauseMusic ();
		}
	}

	void Awake() {
		
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
		}
		instance = this;
	}

	static SoundManager instance;


	public static SoundManager GetInstance(){
		return instance;
	}
	//EFFECT SOUNDS
	public void PlayCrash(){
		effectSource.PlayOneShot (crash);			
	}

	public void PlayShot(){
		effectSource.PlayOneShot (shot);			
	}

	public void PlayBeep(){
		effectSource.PlayOneShot (beep);			
	}

	public void PlayButton(){
		effectSource.PlayOneShot (button);			
	}

	//MUSIC
	public bool IsMusicMuted(){
		return musicSource.mute;
	}

	public void MusicSwitchOnOff(){
		// Toggles mute only. The clip keeps playing silently, so unmuting picks up wherever
		// playback has reached.
		if (musicSource.mute) {
			musicSource.mute = false;
		}else{
			musicSource.mute = true;	
		}
	}

	public void PlayGameMusic(){
		musicSource.Stop();
		
		// Random.value lies in [0, 1], so each game track is picked about half the time. For
		// example, 0.31 selects gameMusic1 and 0.5 selects gameMusic2.
		float random = UnityEngine.Random.value;
		Debug.Log ("Music "+random);
		if(random < 0.5f){
			musicSource.clip = gameMusic1;
		}else{
			musicSource.clip = gameMusic2;		
		}
		
		musicSource.Play();	
	}

	public void PlayMenuMusic(){
		
		musicSource.Stop();
		musicSource.clip = menuMusic;
		musicSource.Play();	
	}

	public void PauseMusic(){
		musicSource.Pause();
	}

	public void ResumeMusic(){
		// After PauseMusic this continues the clip; after a Stop it would restart it from the
		// beginning.
		musicSource.Play();
	}

	// Update is called once per frame
	void Update () {
	}
}
