using UnityEngine;

/// <summary>
/// The camera shake that GameManager.shake turns on: for duration seconds it bobs the camera up and
/// down, after SmoothLookAt has placed it, then turns itself off.
/// </summary>
[System.Serializable]
public class Headbobber : MonoBehaviour
{
	public float duration = 0.5f;
	public float bobbingSpeed = 30f;
	public float bobbingAmount = 0.3f;
	private float endTime = -1f;

	void LateUpdate ()
	{
		if (endTime < 0)
			endTime = Time.time + duration;
		Vector3 position = transform.position;
		position.y += Mathf.Sin ((endTime - Time.time) * bobbingSpeed) * bobbingAmount;
		transform.position = position;
		if (Time.time >= endTime) {
			endTime = -1f;
			enabled = false;
		}
	}
}
