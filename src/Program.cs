/*
 * Registers three scene builders with the player loop; their positions in the list are the numbers
 * Application.LoadLevel takes, so the 2 in Start picks the splash. Start only records that number,
 * and PlayerLoop.Run builds the scene before it reads the first command, which is why Main calls
 * Start first. Each builder makes game objects and sets the public fields the scripts read. It
 * gives the other fields empty skins, named placeholder clips and inactive objects.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game: builds its scenes in code, as Unity would load them from the scene files, with
/// the scripts added and their fields wired; loads the splash and hands standard input to the
/// player loop.
/// </summary>
public class Program
{
	public static void Main ()
	{
		Start ();
		PlayerLoop.Run (Console.In);
	}

	public static void Start ()
	{
		// Reordering these Adds changes which builder each scene number reaches.
		PlayerLoop.scenes.Add (("Menu", MenuScene));
		PlayerLoop.scenes.Add (("Game", GameScene));
		PlayerLoop.scenes.Add (("Splash", SplashScene));
		Application.LoadLevel (2);
	}

	static void SplashScene ()
	{
		// Without Resources/splash.png beside the program, Load returns null and the texture stays
		// null.
		new GameObject ("SplashScreen").AddComponent<SplashScreen> ().splashTexture = (Texture)Resources.Load ("splash");
	}

	static void MenuScene ()
	{
		Menu menu = new GameObject ("Menu").AddComponent<Menu> ();
		menu.mySkin = Skin ();
		menu.MenuAudio = new GameObject ("MenuAudio");
		menu.MenuAudio.AddComponent<AudioSource> ();
		new GameObject ("Share").AddComponent<Share> ();
	}

	static void GameScene ()
	{
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ().fieldOfView = 40;
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<CharacterController> ();
		GameManager manager = camera.AddComponent<GameManager> ();
		camera.AddComponent<SmoothLookAt> ().target = new GameObject ("Look At").transform;
		// The components on one object are visited in the order they were added, so the bob is
		// applied after SmoothLookAt has placed the camera. It starts disabled until a shake
		// enables it.
		manager.script = camera.AddComponent<Headbobber> ();
		manager.script.enabled = false;
		manager.guiSkin = Skin ();
		// Each public AudioClip field gets a clip named after the field, so a trace line "audio
		// NAME" shows which field was played.
		foreach (FieldInfo field in typeof (GameManager).GetFields ())
			if (field.FieldType == typeof (AudioClip))
				field.SetValue (manager, new AudioClip { name = field.Name });

		manager.GunMachine = new GameObject ("GunMachine");
		Animation gun = manager.GunMachine.AddComponent<Animation> ();
		gun.AddClip ("Fire", 0.1f);
		gun.AddClip ("Reload", 1.5f);
		manager.muzzleFlash = manager.GunMachine.AddComponent<Renderer> ();
		FollowTransform follow = manager.GunMachine.AddComponent<FollowTransform> ();
		follow.targetTransform = camera.transform;
		follow.faceForward = true;

		manager.heliAudio = new GameObject ("heliAudio");
		manager.unityAds = new GameObject ("unityAds") { activeSelf = false };
		manager.explosion = new GameObject ("explosion") { activeSelf = false };
		manager.explosion.AddComponent<ParticleSystem> ();
		manager.prefebFireEffect = new GameObject ("fireEffect") { activeSelf = false };
		manager.prefebTerrain = new GameObject ("concreteEffect") { activeSelf = false };

		// Around the orbit's centre, where the crosshair passes over them as the camera drifts.
		Enemy ("Enemy1", -20);
		Enemy ("Enemy2", -60);
		Target ("Cooling", -100);
		Target ("Tower", -140);
		Target ("Roof", -180);
	}

	static GameObject Target (string tag, float bearing)
	{
		GameObject target = new GameObject (tag);
		target.tag = tag;
		// Each target sits twenty units out from the origin at ground height: bearing -20 puts it
		// at about (-6.8, 0, 18.8), and each next target sits 40 degrees further round.
		target.transform.position = Quaternion.Euler (0, bearing, 0) * new Vector3 (0, 0, 20);
		target.AddComponent<SphereCollider> ().radius = 4;
		return target;
	}

	static void Enemy (string tag, float bearing)
	{
		GameObject enemy = Target (tag, bearing);
		Animation animation = enemy.AddComponent<Animation> ();
		animation.AddClip ("StandingGetHit", 0.5f);
		animation.AddClip ("daying", 1.5f);
		animation.AddClip ("Daying_on_back", 1.5f);
		ZombiesAI zombie = enemy.AddComponent<ZombiesAI> ();
		// Together the two zombies take 20 health every 5 seconds of unpaused play.
		zombie.fireInterval = 5;
		zombie.damage = 10;
	}

	static GUISkin Skin ()
	{
		return new GUISkin { customStyles = new[] { new GUIStyle (), new GUIStyle (), new GUIStyle () } };
	}
}
