/*
 * Draws the main menu with immediate-mode GUI buttons and keeps two settings, MusicOn and SoundOn,
 * as the strings "True" or "False" in PlayerPrefs. Start normalizes both settings, then
 * LoadMyResources gives the button styles their textures before OnGUI draws them. OnGUI flips the
 * stored strings when a toggle is pressed, and Update turns MenuAudio on or off to match MusicOn
 * on the next frame. Escape toggles the static isQuit flag, which swaps the menu buttons for a
 * quit confirmation dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using Debug=UnityEngine.Debug;

[Serializable]
public class Menu : MonoBehaviour
{
		private Texture texTitle;
		public GUIStyle missionBtn;
		public GUIStyle musicOnText;
		public GUIStyle musicOffText;
		public GUIStyle texShare;
		public GUIStyle texApp;
		public GUIStyle texSoundOn;
		public GUIStyle texSoundOff;
		public GUIStyle shareButton;
		private Texture bgQuit;
		private Texture2D texBG;
		public GUIStyle texQuit;
		public GUIStyle texNo;
		/// <summary>
		/// Being static, the dialog state is shared by every Menu instance and is not reset when a
		/// new Menu starts.
		/// </summary>
		[NonSerialized]
		public static bool isQuit = false;
		public GUISkin mySkin;
		/// <summary>
		/// Read once when the component is created, so the menu buttons keep that layout, while the
		/// title and quit dialog read the screen size on every call.
		/// </summary>
		private float SW = Screen.width;
		private float SH = Screen.height;
		public GameObject MenuAudio;
				
		// Use this for initialization
		public virtual void Start ()
		{
				
				
		// Any stored value other than "False", including a missing key, is rewritten as "True", so
		// later code only has to test those two strings.
		if (PlayerPrefs.GetString ("MusicOn") == "False") {
						PlayerPrefs.SetString ("MusicOn", "False");
						PlayerPrefs.Save ();
						
						
				} else {
						PlayerPrefs.SetString ("MusicOn", "True");
						PlayerPrefs.Save ();
				}
				if (PlayerPrefs.GetString ("SoundOn") == "False") {
						PlayerPrefs.SetString ("SoundOn", "False");
						PlayerPrefs.Save ();
					
				} else {
						PlayerPrefs.SetString ("SoundOn", "True");
						PlayerPrefs.Save ();
						
				}
		this.LoadMyResources();	
		}
		
		public virtual void OnEnable ()
		{
	
		}
		public virtual void OnApplicationPause (bool paused)
		{
		
		}	
	

	
		// Update is called once per frame
		public virtual void Update ()
		{
		// Escape toggles rather than opens, so pressing it again while the dialog is up closes it.
		if (Input.GetKeyDown (KeyCode.Escape))		
				isQuit = !isQuit;
		// Checked every frame, so a toggle pressed in OnGUI takes effect here on the following
		// Update.
		if (PlayerPrefs.GetString ("MusicOn") == "True")
						MenuAudio.gameObject.SetActive (true);
				if (PlayerPrefs.GetString ("MusicOn") == "False")
						MenuAudio.gameObject.SetActive (false);
				

		}

		public virtual void OnGUI ()
		{
		
		
	
		GUI.skin = mySkin;
		
		GUI.DrawTexture(new Rect((Screen.width*0.15f),Screen.height*0.08f,Screen.width*0.7f,Screen.height*0.25f),texTitle);

			if (!isQuit) {
		if (PlayerPrefs.GetString ("MusicOn") == "True") {
									
			// Each toggle keeps one slot and swaps its style by state; x is SW*0.04, for example
			// about 51 px on a 1280-pixel-wide screen.
			if (GUI.Button (new Rect (SW - (SW * 0.96f), SH * 0.57f, SW * 0.22f, SH * 0.12f), string.Empty, musicOnText)) {
				 
				
						PlayerPrefs.SetString ("MusicOn", "False");
						PlayerPrefs.Save ();	
				}

				} else {
		if (GUI.Button (new Rect (SW - (SW * 0.96f), SH * 0.57f, SW * 0.22f, SH * 0.12f), string.Empty, musicOffText)) {

					
						PlayerPrefs.SetString ("MusicOn", "True");
						PlayerPrefs.Save ();
					}
				 
			}	
		
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
			if (GUI.Button (new Rect (SW - (SW * 0.96f), SH * 0.735f, SW * 0.22f, SH * 0.12f), string.Empty, texSoundOn)) {
				 					
					PlayerPrefs.SetString ("SoundOn", "False");
					PlayerPrefs.Save ();
				}
				} else {
			if (GUI.Button (new Rect (SW - (SW * 0.96f), SH * 0.735f, SW * 0.22f, SH * 0.12f), string.Empty, texSoundOff)) {
					PlayerPrefs.SetString ("SoundOn", "True");
					PlayerPrefs.Save ();
				}
			}
				// The indicator coroutine starts, then scene 1 is requested at once; its
				// zero-second wait only resumes it on a later frame.
				if (GUI.Button (new Rect (SW * 0.305f, SH * 0.665f, SW * 0.4f, SH * 0.2f), string.Empty, missionBtn)) {
						StartCoroutine (Load ());
						Application.LoadLevel (1);	
			}
				if (GUI.Button (new Rect (SW * 0.75f, SH * 0.485f, SW * 0.22f, SH * 0.12f), string.Empty, texApp)) {
						Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
				}
				if (GUI.Button (new Rect (SW * 0.75f, SH * 0.61f, SW * 0.22f, SH * 0.12f), string.Empty, texShare)) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gunship.game");
				}
				if (GUI.Button (new Rect (SW * 0.75f, SH * 0.735f, SW * 0.22f, SH * 0.12f), string.Empty, shareButton)) {
						// Needs a GameObject named Share in the scene, because the result of Find
						// is used without a null check.
						GameObject.Find ("Share").SendMessage ("CallSharePlug");
				}	
		}
			else {
					//Quit question			
		GUI.DrawTexture(new Rect((Screen.width *0.14f), Screen.height *0.2f, Screen.width *0.7f, Screen.height *0.6f),bgQuit);
			
			// Both dialog buttons sit at 0.58 of screen height; No starts at 0.535 of the width,
			// about 685 px on a 1280-pixel-wide screen.
			if(GUI.Button(new Rect((Screen.width *0.22f)-19f,(Screen.height *0.3f)+(Screen.height * 0.28f),Screen.width * 0.24f, Screen.height * 0.12f),string.Empty,texQuit)){
			
			Application.Quit();
	}
				if(GUI.Button(new Rect((Screen.width*0.2f) + ((Screen.width * 0.3f) + (Screen.width * 0.035f)),(Screen.height *0.3f)+(Screen.height * 0.28f),Screen.width * 0.24f, Screen.height * 0.12f),string.Empty,texNo)){
				isQuit = false;	
			}			
				
		}		
	


			}

		
		/// <summary>
		/// Each call creates another GameObject with the AdmobInterstitial component, then loads
		/// textures by name from Resources; hover and active share one image, and toggles get only
		/// a normal image.
		/// </summary>
		public virtual void LoadMyResources(){
				GameObject AdmobSponser = new GameObject("Admob");
				AdmobSponser.AddComponent("AdmobInterstitial");
			missionBtn.normal.background=((Texture2D)Resources.Load("missionBtn"));
				missionBtn.hover.background=((Texture2D)Resources.Load("missionBtn1"));
				missionBtn.active.background=((Texture2D)Resources.Load("missionBtn1"));
			
				musicOnText.normal.background=((Texture2D)Resources.Load("musicOn"));
	
				musicOffText.normal.background=((Texture2D)Resources.Load("musicOff"));

				texShare.normal.background=((Texture2D)Resources.Load("texShare"));
				texShare.active.background=((Texture2D)Resources.Load("texShare1"));
				texShare.hover.background=((Texture2D)Resources.Load("texShare1"));


				texApp.normal.background=((Texture2D)Resources.Load("texApp"));
				texApp.hover.background=((Texture2D)Resources.Load("texApp1"));
				texApp.active.background=((Texture2D)Resources.Load("texApp1"));

				texSoundOn.normal.background=((Texture2D)Resources.Load("texSoundOn"));



				texSoundOff.normal.background=((Texture2D)Resources.Load("texSoundOff"));
				bgQuit = (Texture2D)Resources.Load("exit-bg",typeof(Texture2D));

				texTitle = (Texture)Resources.Load("LOGO",typeof(Texture));		
				texQuit.normal.background =((Texture2D)Resources.Load("texQuit"));
				texQuit.hover.background =((Texture2D)Resources.Load("texQuit1"));
				texQuit.active.background =((Texture2D)Resources.Load("texQuit1"));
			
				texNo.normal.background =((Texture2D)Resources.Load("no"));
				texNo.hover.background =((Texture2D)Resources.Load("no-selector"));
				texNo.active.background =((Texture2D)Resources.Load("no-selector"));
		
				shareButton.normal.background=((Texture2D)Resources.Load("button"));
				shareButton.hover.background=((Texture2D)Resources.Load("slector"));
				shareButton.active.background=((Texture2D)Resources.Load("slector"));
		}
		// Use this for loading
		public virtual IEnumerator Load ()
		{
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);			
				Handheld.StartActivityIndicator ();		
				yield return new WaitForSeconds (0);
		}

		//Unused Method
		public virtual void Main ()
		{
		}		
		}
