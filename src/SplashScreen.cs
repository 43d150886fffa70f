using System;
using UnityEngine;

[Serializable]
public class SplashScreen : MonoBehaviour
{
		public Texture splashTexture;
		
		public virtual void Start ()
		{
		}
		
		public virtual void OnGUI ()
		{
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),splashTexture);
				// One call, scheduled when the splash is first drawn, loads the menu, scene 0, five
				// seconds later.
				if (!IsInvoking ("LoadMenueScene"))
					Invoke ("LoadMenueScene", 5f);
		}
		
		public virtual void LoadMenueScene ()
		{
		Application.LoadLevel(0);
		}

		//Unused Method
		public virtual void Main ()
		{
		}
}
