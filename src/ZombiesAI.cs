using UnityEngine;

/// <summary>
/// A zombie on the roof. While it lives and the game runs, it fires a rocket at the gunship every
/// fireInterval seconds: GameManager plays the explosion, health drops and the camera may shake.
/// </summary>
[System.Serializable]
public class ZombiesAI : MonoBehaviour
{
	public static bool isRocketFire = false;
	public float fireInterval = 5f;
	// Taken from GameManager.currentHealth, on the 0–100 scale the health bar reads.
	public float damage = 10f;

	void Start ()
	{
		Invoke ("FireRocket", fireInterval);
	}

	void FireRocket ()
	{
		if (!GameManager.isPause) {
			isRocketFire = true;
			GameManager.currentHealth -= damage;
			Camera.main.GetComponent<GameManager> ().shake ();
		}
		Invoke ("FireRocket", fireInterval);
	}
}
