/*
 * Plays the scene's background music and short effects from AudioSources created on its own
 * GameObject. Start builds one source per sound, most with their clip preloaded, then calls
 * SceneChange to pick music for the loaded scene. Setting bgmchange makes Update repeat that
 * choice. The static warS stays true while the war clip plays, and CheckHp reads it to refuse
 * clicks that would start another.
 */
using UnityEngine;

/// <summary>
/// Central sound manager. Other objects call its methods by name through SendMessage, and every
/// effect is silenced while soundOff is set; LaughStop and ShopClose stop theirs regardless.
/// </summary>
public class GameBGM : MonoBehaviour
{
	
	
	// For 1 two three
	public static bool warS = false;
	/// <summary>
	/// Shared by War and Laugh; Laugh switches it to looping, LaughStop and SceneChange switch that
	/// off.
	/// </summary>
	private AudioSource warSource;
	public AudioClip war1;
	public AudioClip war2;
	public AudioClip war3;
	//Main Menu, GameScene
	private AudioSource audioSource;
	public AudioClip mainmenuSound;
	public AudioClip gameBgm;
	
	
	//Shop
	private AudioSource shopSource;
	private AudioSource itemSource;
	public AudioClip shopSound;
	public AudioClip itemSound;
	
	
	//Draw, Shoot
	private AudioSource drowSource;
	private AudioSource shootSource;
	public AudioClip drowSound;
	public AudioClip shootSound;
	
	
	//Obj Crash
	private AudioSource crashSource;
	public AudioClip crashSound;
	
	//exp
	private AudioSource expSource;
	public AudioClip expSound;
	
	//result laugh
	private AudioSource laughSource;
	public AudioClip laughMSound;
	public AudioClip laughESound;
	
	
	//Button
	private AudioSource selectSource;
	public AudioClip selectSound;
	
	private AudioSource buySource;
	public AudioClip buySound;
	
	private AudioSource errorSource;
	public AudioClip errorSound;

	private AudioSource clickSource;
	public AudioClip clickSound;


	/// <summary>
	/// Set to ask Update for a new music choice; SceneChange clears it.
	/// </summary>
	[HideInInspector]
	public bool bgmchange;
	
	
	// Use this for initialization
	void Start ()
	{
		warSource = gameObject.AddComponent("AudioSource") as AudioSource;
		warSource.loop = false;
		warSource.playOnAwake = false;

		clickSource = gameObject.AddComponent("AudioSource") as AudioSource;
		clickSource.loop = false;
		clickSource.playOnAwake=false;
		clickSource.clip = clickSound;

		audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
		audioSource.loop = true;
		// The music source loops and gets its clip from SceneChange.
		audioSource.playOnAwake= true;
		
		
		shopSource = gameObject.AddComponent("AudioSource") as AudioSource;
		shopSource.loop = false;
		shopSource.playOnAwake=false;
		shopSource.clip = shopSound;
		
		itemSource = gameObject.AddComponent("AudioSource") as AudioSource;
		itemSource.loop = false;
		itemSource.playOnAwake=false;
		itemSource.clip = itemSound;
		
		drowSource = gameObject.AddComponent("AudioSource") as AudioSource;
		drowSource.loop = false;
		drowSource.playOnAwake=false;
		drowSource.clip = drowSound;
		
		shootSource = gameObject.AddComponent("AudioSource") as AudioSource;
		shootSource.loop = false;
		shootSource.playOnAwake=false;
		shootSource.clip = shootSound;
		
		crashSource = gameObject.AddComponent("AudioSource") as AudioSource;
		crashSource.loop = false;
		crashSource.playOnAwake=false;
		crashSource.clip = crashSound;
		
		expSource = gameObject.AddComponent("AudioSource") as AudioSource;
		expSource.loop = false;
		expSource.playOnAwake=false;
		expSource.clip = expSound;
		
		laughSource = gameObject.AddComponent("AudioSource") as AudioSource;
		// Loops until LaughStop or SceneChange stops it; Laugh chooses its clip by result.
		laughSource.loop = true;
		laughSource.playOnAwake=false;
		
		selectSource = gameObject.AddComponent("AudioSource") as AudioSource;
		selectSource.loop = false;
		selectSource.playOnAwake=false;
		selectSource.clip = selectSound;
		
		buySource = gameObject.AddComponent("AudioSource") as AudioSource;
		buySource.loop = false;
		buySource.playOnAwake=false;
		buySource.clip = buySound;
		
		errorSource = gameObject.AddComponent("AudioSource") as AudioSource;
		errorSource.loop = false;
		errorSource.playOnAwake=false;
		errorSource.clip = errorSound;
		
		SceneChange();
	}

	void Update ()
	{
		if (bgmchange){
			SceneChange();
		}
		
		//MuteCheck
		if (GameOption.soundOff && !audioSource.mute) {
			audioSource.mute = true;
			laughSource.mute = true;
			warSource.mute = true;
		} else if (!GameOption.soundOff && audioSource.mute) {
			audioSource.mute = false;
			laughSource.mute = false;
			warSource.mute = false;
		}
		
		// Clearing warS once the clip ends lets CheckHp accept character clicks again.
		if (!warSource.isPlaying && warS) {
			warS = false;
		}
	}
	
	void War(){
		// No war cry after a win or loss; Random.Range(0,3) picks clip 0, 1 or 2 equally.
		if (!GameOption.soundOff && !GameMain.win && !GameMain.lose) {
			warS = true;
			
			int index = Random.Range(0,3);
			switch(index){
			case 0:
				warSource.clip = war1;
				break;
			case 1:
				warSource.clip = war2;
				break;
			case 2:
				warSource.clip = war3;
				break;
			}
			warSource.Play();
		}
	}
	void Error(){
		if (!GameOption.soundOff) {
			errorSource.Play();
		}
	}

	void Click(){
		if (!GameOption.soundOff) {
			clickSource.Play();
		}
	}
	
	/// <summary>
	/// Restarts the war source looping, with war1 on a loss or war3 on a win, together with the
	/// matching laugh. If neither flag is set, the previous clips replay. warS stays true until
	/// LaughStop ends the loop and the clip finishes.
	/// </summary>
	void Laugh(){
		if (!GameOption.soundOff) {
			warS = true;
			warSource.loop = true;
			warSource.Stop();
			if (GameMain.lose){
				laughSource.clip = laughESound;
				warSource.clip = war1;
			}else if (GameMain.win){
				laughSource.clip = laughMSound;
				warSource.clip = war3;
			}
			
			
			
			laughSource.Play();
			warSource.Play();
		}
	}
	
	/// <summary>
	/// The war clip is not stopped; it ends after its current pass.
	/// </summary>
	void LaughStop(){
		laughSource.Stop();
		warSource.loop = false;
	}
	
	void Crash(){
		if (!GameOption.soundOff) {
			crashSource.Play();
		}
	}
	
	void Buy(){
		if (!GameOption.soundOff) {
			buySource.Play();
		}
	}
	
	void Select(){
		if (!GameOption.soundOff) {
			selectSource.Play();
		}
	}
	
	void Exp() {
		if (!GameOption.soundOff) {
			expSource.Play();
		}
	}
	void Shoot() {
		if (!GameOption.soundOff) {
			shootSource.Play();
		}
	}
	
	void Drow() {
		// A call while the clip is still playing is ignored rather than restarting it.
		if (!GameOption.soundOff && !drowSource.isPlaying) {
			drowSource.Play();
		}
	}
	
	void Shop(){
		if (!GameOption.soundOff) {
			shopSource.Play();
		}
	}
	
	void ShopClose(){
		shopSource.Stop();
	}
	
	void Item(){
		if (!GameOption.soundOff) {
			itemSource.Play();
		} 
	}
	
	void SceneChange(){
		
		laughSource.Stop();
		warSource.loop = false;
		
		// MainMenu always restarts the menu track. Select keeps it running if it is already
		// loaded, so going from the menu does not restart it. Every other scene restarts the game
		// track.
		switch (Application.loadedLevelName) 
		{
		case "MainMenu":
			audioSource.clip = mainmenuSound;
			audioSource.Play();
			break;
		case "Select":
			if (audioSource.clip == mainmenuSound){
				break;
			}else{
				audioSource.Stop();
				audioSource.clip = mainmenuSound;
				audioSource.Play();
				break;
			}
		default:
			//in game
			audioSource.Stop();
			audioSource.clip = gameBgm;
			audioSource.Play();
			break;
		}
		bgmchange = false;
	}
}
