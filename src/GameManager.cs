/*
 * Runs the shooter's on-screen HUD and firing logic. OnGUI draws the crosshair, the score, the
 * health bar and the buttons on every GUI pass, and the fire button calls BulletFire. BulletFire
 * spends a 30-round magazine, starts reloads and casts a ray from the screen centre through
 * OnColliderHit to score enemy hits. The static flags isPause and isSnipper and the static
 * currentHealth tie the pause dialog, scope view and game-over screen together. Start must run
 * first, because it loads the textures and computes the screen-relative sizes that every draw call
 * uses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (CharacterController))]

public class GameManager: MonoBehaviour
{
public int[] enemyPower;
/// <summary>
/// Start copies this into MAX_HEALTH, and OnGUI compares the two to choose how the health bar is
/// scaled.
/// </summary>
private int INITIAL_HEALTH=1000;
/// <summary>
/// If this differs from INITIAL_HEALTH, OnGUI overwrites currentHealth with it on every pass and
/// scales the bar by 1000 instead of 100.
/// </summary>
public static int MAX_HEALTH=1000;
/// <summary>
/// Filled by the raycast in OnColliderHit and then read by hitEnemy1 and hitEnemy2, so those two
/// must run only right after a successful cast.
/// </summary>
public RaycastHit hit;
private GameObject fireEffect;
public GameObject prefebFireEffect;
public GameObject prefebTerrain;


public GameObject gunFireFlamePos;
public GameObject gunFireFlame;
public Rigidbody enemyRegdollPrefab;
private GameObject enemyRegdoll;

Vector2 touchDeltaPosition;
/// <summary>
/// Rounds left in the magazine; BulletFire decrements it and ReloadWeapon refills it to 30.
/// </summary>
private int playerGunBurst=30;
public GameObject GunMachine;
public static bool isSnipper=false;
public static bool isPause=false;


private bool isReloadSec;
/// <summary>
/// Whole-second Time.time mark before which firing and scope toggling are blocked; a reload at 10.7
/// s stores (int)14.7 = 14.
/// </summary>
private int timeReload=0;
/// <summary>
/// Throttles the empty-magazine sound to about once per second.
/// </summary>
private int DFireTime=0;
/// <summary>
/// BulletFire fires only while this is zero or more and reloads only while it is above zero.
/// </summary>
private int countReload=90;
private bool istexFire=true;
private bool isAdsPause=true;

public GameObject heliAudio;


public AudioClip ReloadSound;
public AudioClip FireSound;
public AudioClip playerBurstSound;
public AudioClip metalSound;
public AudioClip concreteSound;
public AudioClip shellSound;
public AudioClip heliHitSound;


public AudioClip circleBackSound;
public AudioClip ctAffirmSound;
public AudioClip allQuietSound;
public AudioClip anyoneSeeAnythingSound;
public AudioClip nothingHappeningOverHereSound;
public AudioClip ctEnemysSound;
public AudioClip theresTooManyOfThemSound;
public AudioClip ctInposSound;
	
public AudioClip hit1EnemyDownSound;
public AudioClip hit2GoodShotCommanderSound;
public AudioClip hit3WellDoneSound;
public AudioClip hit4TheActionsHereSound;
public AudioClip hit5TheyWontGetAwaySound;
	
public AudioClip powerThirtydownOhManSound;
public AudioClip powerDownFityFireassisSound;
public AudioClip powerDownSeventySound;
public AudioClip powerDownNintyblowSound;
	

//GUI
private float SW; 
private float SH;
public GUISkin guiSkin;
private Texture texsnipperPointer;
public GUIStyle texPause;
private Texture texFire;
private Texture texFire1;
public GUIStyle texSnipper;
private Texture targetPointer;
private Texture clockBG;
private Texture clockFG;
public GUIStyle texResume;
public GUIStyle texRestart;
public GUIStyle texMenu;
private Texture texBG;
private Texture texBGPause;
private Texture texBGOver;
private float clockFGMaxWidth;
public static float currentHealth;
private int btnHealthX;
private int btnHealthY;
private int btnHealthWidth;
private int btnHealthHeight;
public int WEAPON_GUN = 1;
public int SelWeapon;
public GameObject unityAds;
private Rect rectFire;
private int score;
private int bestScore;
private bool isHealthFirstSoundPlay=false;
private bool isHealthSecondSoundPlay=false;
private bool isHealthThirdSoundPlay=false;
private bool isHealthForthSoundPlay=false;
public GameObject explosion;
/// <summary>
/// On touch platforms this flips on the first pass, so the enlarged texFire1 is drawn once and
/// texFire on every later pass.
/// </summary>
private bool isFireButtonTexture=false;
/// <summary>
/// OnGUI calls OnDeath on every GUI event, so this flag limits the death ad to one showing.
/// </summary>
private bool isDeathAds=false;
public int health = 500;
public Rigidbody GOPos;

void Start() {
	muzzleFlash.enabled = false;
	SW = Screen.width;
    SH = Screen.height;
	SelWeapon = WEAPON_GUN;
	// Touch and mouse positions count y from the bottom, so this hit area sits low on screen; at
	// 1920x1080 it is x≈1664, y=108, size≈233.
	rectFire = new Rect(SW-SH*0.237f, SH-SH*0.9f, (SH*0.216f), (SH*0.216f));
	loadResources();
	isAdsPause=true;
	clockFGMaxWidth = clockFG.width;
	currentHealth=102;
	// Statics keep their values across level loads, so MAX_HEALTH, isPause and isSnipper are reset
	// here for each new round.
	MAX_HEALTH=INITIAL_HEALTH;
	// Returns 0 when no best score has been saved yet.
	bestScore=PlayerPrefs.GetInt("bestScore");
	
	// Gui position
	btnHealthWidth = (int)(SH*0.332f);
	btnHealthHeight = (int)(SH*0.043f);
	btnHealthX = (int)(SH*0.02f);
	btnHealthY = (int)(SH*0.02f);
	
	// Fonts scale with the screen; at 1920x1080 these give 34, 56 and 38.
	guiSkin.customStyles[0].fontSize=(int)(SH*0.032f);
	guiSkin.customStyles[1].fontSize=(int)(SH*0.052f);
	guiSkin.customStyles[2].fontSize=(int)(SW*0.020f);
	
	//Pause and Play
	isPause=false;
	isSnipper=false;
	
	// Only "True" schedules the voice lines and "False" mutes the audio; any other stored string
	// changes neither.
	if(PlayerPrefs.GetString("SoundOn")=="True")
	{
		heliAudio.SetActive(true);
		// Invoke looks methods up by name, so renaming them silently breaks this schedule of clips
		// played 3 seconds apart, from 1 s to 19 s.
		Invoke("PlayFirstVoiceSound", 1);
		Invoke("PlaySeconVoiceSound", 4);
		Invoke("PlayThirdVoiceSound", 7);
		Invoke("PlayForthVoiceSound", 10);
		Invoke("PlayFithVoiceSound", 13);
		Invoke("PlaySixthVoiceSound", 16);
		Invoke("PlaySeventhVoiceSound", 19);
	}
	else if(PlayerPrefs.GetString("SoundOn")=="False")
	{
		heliAudio.SetActive(false);
		audio.mute=true;
	}
}


void PlayFirstVoiceSound()
{
	audio.PlayOneShot(circleBackSound, 1);
}
void PlaySeconVoiceSound()
{
	audio.PlayOneShot(ctAffirmSound,1);
}
void PlayThirdVoiceSound()
{
	audio.PlayOneShot(allQuietSound, 1);
}
void PlayForthVoiceSound()
{
	audio.PlayOneShot(anyoneSeeAnythingSound, 1);
}
void PlayFithVoiceSound()
{
	audio.PlayOneShot(nothingHappeningOverHereSound, 1);
}
void PlaySixthVoiceSound()
{
	audio.PlayOneShot(ctEnemysSound, 1);
}
void PlaySeventhVoiceSound()
{
	audio.PlayOneShot(theresTooManyOfThemSound, 1);
}


/// <summary>
/// Loads textures by name from Resources; each button style uses the "1" texture for hover and
/// press. A missing asset leaves the slot null.
/// </summary>
void loadResources(){
    texPause.normal.background = ((Texture2D)Resources.Load("texPause"));
    texPause.hover.background = ((Texture2D)Resources.Load("texPause1"));
    texPause.active.background = ((Texture2D)Resources.Load("texPause1"));

    
    texFire = ((Texture)Resources.Load("texFire"));
    texFire1 = ((Texture)Resources.Load("texFire1"));
	
	texSnipper.normal.background = ((Texture2D)Resources.Load("texSnipper"));
    texSnipper.hover.background = ((Texture2D)Resources.Load("texSnipper1"));
	texSnipper.active.background = ((Texture2D)Resources.Load("texSnipper1"));

	
	targetPointer =((Texture)Resources.Load("texTargetPointer", typeof(Texture)));
	clockBG = ((Texture)Resources.Load("clockBG", typeof(Texture)));
	clockFG = ((Texture)Resources.Load("clockFG", typeof(Texture)));

	texResume.normal.background = ((Texture2D)Resources.Load("texResume"));
    texResume.hover.background = ((Texture2D)Resources.Load("texResume1"));
    texResume.active.background = ((Texture2D)Resources.Load("texResume1"));

    texRestart.normal.background = ((Texture2D)Resources.Load("texRestart"));
    texRestart.hover.background = ((Texture2D)Resources.Load("texRestart1"));
    texRestart.active.background = ((Texture2D)Resources.Load("texRestart1"));
	
    texMenu.normal.background = ((Texture2D)Resources.Load("texMenu"));
    texMenu.hover.background = ((Texture2D)Resources.Load("texMenu1"));
    texMenu.active.background = ((Texture2D)Resources.Load("texMenu1"));
	
	texBG = ((Texture)Resources.Load("texBG", typeof(Texture)));

	texBGPause = ((Texture)Resources.Load("game-paused", typeof(Texture)));
	texBGOver = ((Texture)Resources.Load("game-over-bg", typeof(Texture)));
	texsnipperPointer = ((Texture)Resources.Load("snipper", typeof(Texture)));
}
public Renderer muzzleFlash;
/// <summary>
/// Starts at -10 so it cannot match any frame before the first shot.
/// </summary>
private int m_LastFrameShot = -10;
public CharacterController character;
 
/// <summary>
/// Shows the muzzle flash only in the frame that BulletFire recorded, giving one frame of flash per
/// shot.
/// </summary>
void LateUpdate () 
{
	// Let the animator know if we've shot this frame which might happen multiple times
	if (m_LastFrameShot == Time.frameCount)
		muzzleFlash.enabled = true;
	else
		muzzleFlash.enabled = false;
}

/// <summary>
/// Random.Range with ints excludes the upper bound, so i is 0 or 1 and exactly one of the two ad
/// paths runs.
/// </summary>
public void ShowAdd()
{
	int i = Random.Range (0, 2);
	Debug.Log("ad gonna show");
	if(i==0)
		unityAds.SetActive(true);
	if(i == 1)
	{
		GameObject obj = new GameObject("Admob");
			obj.AddComponent("AdmobInterstitial");
	}
}

/// <summary>
/// Resets the ZombiesAI flag after reacting, so the explosion plays once each time the flag is
/// raised.
/// </summary>
void Update()
{
	if(ZombiesAI.isRocketFire)
	{
		explosion.gameObject.SetActive(true);
		explosion.gameObject.particleSystem.Play();
		ZombiesAI.isRocketFire=false;
	}
}

/// <summary>
/// Runs on every GUI event while health is at or below zero; the best score is written only when
/// the current score beats it.
/// </summary>
public void OnDeath () {
	if(!isDeathAds)
	{

		ShowAdd();
		isDeathAds=true;
	}
	GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
	
	if(score>bestScore)
	{
		bestScore=score;
		PlayerPrefs.SetInt("bestScore", bestScore);
		PlayerPrefs.Save();
	}
	heliAudio.SetActive(false);
			
	guiSkin.customStyles[0].fontSize = Screen.width/15;
	GUI.DrawTexture(new Rect(SW*0.2f, SH*0.15f, SW*0.6f, SH*0.6f), texBGOver);	
	
	if(GUI.Button(new Rect(SW*0.16f+SW*0.37f, SH*0.15f+SH*0.35f, SW*0.22f, SH*0.11f), "", texRestart))
	{
		// Starts the handheld activity indicator before the level load; level index 1 restarts the
		// game and 0 opens the menu.
		StartCoroutine(Load());
		unityAds.SetActive(false);
		Application.LoadLevel (1);
	}
	if(GUI.Button(new Rect(SW*0.16f+SW*0.105f, SH*0.15f+SH*0.35f, SW*0.22f, SH*0.11f), "", texMenu)){
		StartCoroutine(Load());
		unityAds.SetActive(false);
		Application.LoadLevel(0);
	}
} 

/// <summary>
/// Range(0, 3) yields 0, 1 or 2, so the head bob is enabled one time in three.
/// </summary>
public void shake(){
	int i = Random.Range(0, 3);
	if(i == 1)
		script.enabled=true;
}

public Headbobber script;
public bool forAd = false;
public void OnGUI () {
	GUI.skin = guiSkin;

	if(!isPause)
		DrawGamePlayGUI();
	if(currentHealth>0 && !isSnipper)
		GUI.DrawTexture(new Rect(SW/2-targetPointer.width/3.7f, SH/2-targetPointer.height/3.4f, targetPointer.width/2, targetPointer.height/2), targetPointer);
	
	//Score
    GUI.Label(new Rect(SH*0.01f, SH*0.07f, SH*0.2f, SH*0.2f), "Score : "+score, guiSkin.customStyles[2]);
    GUI.Label(new Rect(SH*0.01f, SH*0.12f, SH*0.2f, SH*0.2f), "Best : "+PlayerPrefs.GetInt("bestScore"), guiSkin.customStyles[2]);
	
	//Health Fillbar
	float healthWidth;
	// With default health, a 1080-pixel-high screen gives btnHealthWidth 358, so currentHealth 102
	// draws 1.02 × 358 / 1.19 ≈ 307 pixels.
	if(MAX_HEALTH == INITIAL_HEALTH)
		healthWidth = currentHealth/100 * btnHealthWidth/1.19f;
	else{
		currentHealth=MAX_HEALTH;
		healthWidth = currentHealth/1000 * btnHealthWidth/1.19f;
	}
	
	GUI.DrawTexture(new Rect((SH*0.059f) , btnHealthY + btnHealthY*1.8f, healthWidth, btnHealthHeight - btnHealthHeight*1.6f), clockFG);
	// The frame is drawn after the fill so that it sits on top.
	GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);

	//Game Pause
	if(isPause && currentHealth>0)
	{
		heliAudio.SetActive(false);
		audio.Stop();
		DrawPauseDialog();
	}

	if(!isPause && GUI.Button(new Rect(SW-SH*0.119f , SH*0.02f, (SH*0.11f), (SH*0.108f)), "", texPause))
	{
		isPause=true;
	}
	// Setting isPause here stops DrawGamePlayGUI from drawing and keeps the pause button hidden
	// while the game-over screen shows.
	if(currentHealth <= 0)
	{
		isPause = true;
		audio.mute = true;
		OnDeath();
	}
}


/// <summary>
/// forAd limits the ad to one per pause; each button clears it so the next pause can show another.
/// </summary>
public void DrawPauseDialog()
{
	if(!forAd)
	{
		ShowAdd();
		forAd=true;
	}
	GUI.DrawTexture(new Rect(SW*0.2f, SH*0.2f, SW*0.6f, SH*0.6f), texBGPause);

	//Resume
	if(GUI.Button(new Rect(SW*0.365f, SH*0.38f, SW*0.28f, SH*0.14f), "", texResume))
	{
		isPause=false;
		isAdsPause=true;
		if(PlayerPrefs.GetString("SoundOn")=="True")
			heliAudio.SetActive(true);
		forAd=false;
		unityAds.SetActive(false);
	}

	//Restart
	if(GUI.Button(new Rect(SW*0.16f+SW*0.37f, SH*0.2f+SH*0.4f, SW*0.2f, SH*0.1f), "", texRestart))

	{
		StartCoroutine(Load());
		forAd=false;
		unityAds.SetActive(false);
		Application.LoadLevel (1);
	}

	//Menu
	if(GUI.Button(new Rect((SW*0.18f+SW*0.1f),SH*0.2f+SH*0.4f, SW*0.2f, SH*0.1f), "", texMenu))
	{
		StartCoroutine(Load());
		forAd=false;
		unityAds.SetActive(false);
		Application.LoadLevel (0);
	}
	
}

/// <summary>
/// Requires a Camera on this object; scope mode narrows the field of view to 10 from the normal 40.
/// </summary>
public void DrawGamePlayGUI()
{
	if(isPause || currentHealth <=0)
		return;
	
	if (isSnipper)
	{
		GetComponent<Camera>().fieldOfView=10;	
		GUI.DrawTexture (new Rect (0, 0, SW, SH), texsnipperPointer, ScaleMode.StretchToFill);
	}
	else
		GetComponent<Camera>().fieldOfView=40;	
	
	// The editor is driven by the mouse; every other platform is driven by touches.
	if(Application.platform == RuntimePlatform.WindowsEditor)
	{
		if(rectFire.Contains(Input.mousePosition) && Input.GetMouseButton(0))
		{
			
			GUI.DrawTexture(new Rect(SW-SH*0.28f-5, SH*0.65f-5, (SH*0.236f), (SH*0.236f)), texFire1);
			BulletFire();
		}
		else
			GUI.DrawTexture(new Rect(SW-SH*0.28f, SH*0.65f, (SH*0.216f), (SH*0.216f)), texFire);
	}
	else
	{
		// Each touch inside rectFire calls BulletFire, but the Fire-animation check inside it
		// still limits the shots.
		for(int i=0; i<Input.touchCount; i++)
		{

			if(rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount>0)
				BulletFire();
		}
		if(!isFireButtonTexture)
		{
			isFireButtonTexture=true;
			GUI.DrawTexture(new Rect(SW-SH*0.28f-5, SH*0.65f-5, (SH*0.236f), (SH*0.236f)), texFire1);
		}
		else
			GUI.DrawTexture(new Rect(SW-SH*0.28f, SH*0.65f, (SH*0.216f), (SH*0.216f)), texFire);
	}
	
	//Snipper
	if(GUI.Button (new Rect (SW-SH*0.17f,SH*0.45f, (SH*0.128f),(SH*0.128f)), "", texSnipper))
	{
		// The scope cannot be toggled while a reload is blocking fire.
		if(Time.time > timeReload)
		{
				isSnipper = !isSnipper;
		}
	}
}

/// <summary>
/// A shot needs the reload time to have passed, rounds left and no gun animation playing, so the
/// fire rate is bound by the clip length. The last round triggers ReloadWeapon at once.
/// </summary>
public void BulletFire() {
	if((Time.time > timeReload) && countReload>=0 &&  playerGunBurst>0 && !GunMachine.animation.isPlaying)
	{
		m_LastFrameShot = Time.frameCount;
		if(PlayerPrefs.GetString("SoundOn")=="True")
			AudioSource.PlayClipAtPoint(FireSound,transform.position);
		audio.PlayOneShot(shellSound, 1);
		GunMachine.animation.Play ("Fire");
		
		if(playerGunBurst >0)playerGunBurst--;
		if((Time.time > timeReload) && playerGunBurst<=0 && countReload>0)
			ReloadWeapon();
		OnColliderHit();
	}
	
	// ReloadWeapon refills the magazine right away, so this empty sound is reached only when no
	// reload happened, such as when countReload is zero.
	if(playerGunBurst<=0 && !(Time.time <= DFireTime))
	{
		DFireTime=(int)(Time.time+1);
		if(PlayerPrefs.GetString("SoundOn")=="True")
			AudioSource.PlayClipAtPoint(playerBurstSound,transform.position);
	}
}

public void ReloadWeapon() {
	
	// Only the sound depends on this check; the lines below always run, whatever their
	// indentation.
	if(PlayerPrefs.GetString("SoundOn")=="True")
		AudioSource.PlayClipAtPoint(ReloadSound,transform.position);
		GunMachine.animation.Play ("Reload");
		timeReload=(int)(Time.time+4);
		isReloadSec=true;
		countReload-=0;
		playerGunBurst = 30;
}

public void OnColliderHit() {
    // Viewport point (0.5, 0.5) is the screen centre, matching the crosshair; the tag of the first
    // collider hit selects the reaction.
    Ray bulletRay  = Camera.main.ViewportPointToRay (new Vector3(0.5f, 0.5f, 0));	
    if (Physics.Raycast (bulletRay, out hit)) {
		string hitTag = hit.collider.tag;
		if(hitTag=="Enemy1")
			hitEnemy1();
		else if(hitTag=="Enemy2")
			hitEnemy2();
		else if(hitTag=="Cooling"  || hitTag=="Tower"){
			audio.PlayOneShot(metalSound, 1);
		}else if(hitTag=="Roof"){
					
			GameObject roofEffect=(GameObject)Instantiate(prefebTerrain ,hit.point,transform.rotation);
			Destroy(roofEffect, 1.0f);
			audio.PlayOneShot(concreteSound, 1);
		}else
			print ("Nothing");
    }
}

/// <summary>
/// Only starts the large activity indicator and then finishes after a zero-second wait.
/// </summary>
public IEnumerator Load() {
Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
Handheld.StartActivityIndicator();
	yield return new WaitForSeconds (0);
}

public void hitEnemy1()
{
		fireEffect=(GameObject)Instantiate(prefebFireEffect ,hit.point,transform.rotation);
		Destroy(fireEffect, 0.25f);
		hit.collider.gameObject.animation["StandingGetHit"].layer=1;
		hit.collider.gameObject.animation.Play("StandingGetHit");
		// Score and voice are given only if the dying clip is not already playing, so extra shots
		// at a falling enemy score nothing.
		if(!hit.collider.gameObject.animation.IsPlaying("daying"))
		{
			int i=Random.Range(0, 3);
			score+=10;
			if(i==0)
				audio.PlayOneShot(hit1EnemyDownSound, 1);
			else if(i==1)
				audio.PlayOneShot(hit2GoodShotCommanderSound, 1);
			else
				audio.PlayOneShot(hit3WellDoneSound, 1);
		}
		// Layer 4 outranks the hit reaction on layer 1, so the dying clip wins; the enemy object
		// is destroyed one second later.
		hit.collider.gameObject.animation["daying"].layer=4;
		hit.collider.gameObject.animation.Play("daying");
		Destroy(hit.collider.gameObject, 1);
}

public void hitEnemy2()
{
		// The second argument of DrawRay is a direction, so hit.point is drawn as an offset from
		// this object.
		Debug.DrawRay(transform.position, hit.point, Color.green);
		print ("set");
		fireEffect=(GameObject)Instantiate(prefebFireEffect ,hit.point,transform.rotation);
		Destroy(fireEffect, 0.25f);
		if(!hit.collider.gameObject.animation.IsPlaying("Daying_on_back"))
		{
			
			int i=Random.Range(0, 3);
			score+=10;
			if(i==0)
				audio.PlayOneShot(hit1EnemyDownSound, 1);
			else if(i==1)
				audio.PlayOneShot(hit2GoodShotCommanderSound, 1);
			else
				audio.PlayOneShot(hit3WellDoneSound, 1);
		}
		hit.collider.gameObject.animation["Daying_on_back"].layer=4;
		hit.collider.gameObject.animation.Play("Daying_on_back");
		Destroy(hit.collider.gameObject, 1);
}
}
