/*
 * Orbits this object around target: one-finger drags change yaw x and pitch y, pinches and the
 * mouse wheel change the distance, and LateUpdate rebuilds rotation and position from those
 * values. Update only records drags and sets the direction flags, and LateUpdate keeps turning yaw
 * in the last drag direction. Start seeds yaw and pitch from the current rotation and stores an
 * accelerometer calibration that getAccelerometer applies to later readings.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt : MonoBehaviour
{
		public Transform target;
		public float distanceMin = 10f;
		public float distanceMax = 15f;
		public float distanceInitial = 12.5f;
		public float scrollSpeed = 1f;
		public float xSpeed = 250f;
		public float ySpeed = 120f;
		public int yMinLimit = -40;
		public int yMaxLimit = 80;
		private float x = 0f;
		private float y = 0f;
		private float distanceCurrent;
		public float startTime;
		public Vector2 startPos;
		public bool left;
		public bool right;
		public bool upperLeft;
		public bool upperRight;
		public Matrix4x4 calibrationMatrix;
		
		
		public virtual void Start ()
		{
		this.calibrateAccelerometer();
			Vector3 angles = this.transform.eulerAngles;
			x = angles.y;
		y = angles.x;
		distanceCurrent = distanceInitial;
		if (this.rigidbody)
			this.rigidbody.freezeRotation = true;
		}
		
		
		public virtual void Update ()
		{
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
				switch (touch.phase) {
						case TouchPhase.Began:
								startPos = touch.position;
								break;
				
						case TouchPhase.Moved:
				
								if (touch.position.x - startPos.x > 0) {
					// The offset is measured from where the touch began, not from the last frame,
					// so a finger held 180 px right of its start adds 2 degrees on every moved
					// frame.
					x += (touch.position.x - startPos.x) / 90;
									right = true;
									left = false;
								} else if (Mathf.Sign (touch.position.x - startPos.x) < 0) {
					x += (touch.position.x - startPos.x) / 90;			
									left = true;
									right = false;	
								}
								if (touch.position.y - startPos.y > 0) {
					y -= (touch.position.y - startPos.y) / 90;
									upperRight = true;
									upperLeft = false;
								} else if (Mathf.Sign (touch.position.y - startPos.y) < 0) {
					y -= (touch.position.y - startPos.y) / 90;
									upperLeft = true;
									upperRight = false;
								}
								break;
				
						case TouchPhase.Ended:
								break;
						}
						
				
			}
		}
		
		
		public virtual void LateUpdate ()
		{
		if (target) {
			
				// Once a drag sets right or left the flag stays set, so yaw keeps changing by 0.7
				// degrees per frame after the finger lifts; before any drag it drifts by -0.3.
				if (right)
					x += 0.7f;
				else if (left)
					x -= 0.7f;
				else
					x -= 0.3f;
				distanceCurrent -= Input.GetAxis ("Mouse ScrollWheel") * scrollSpeed;
				if (Input.touchCount > 1) {
					Touch touch1 = Input.GetTouch (0);
					Touch touch2 = Input.GetTouch (1);
					Vector2 distVect1 = touch1.position - touch2.position;
					// Rebuilds last frame's finger separation from deltaPosition; fingers
					// spreading from 100 to 120 px apart cut the distance by 10 before the clamp
					// to 10..15.
					Vector2 distVect2 = (touch1.position - touch1.deltaPosition) - (touch2.position - touch2.deltaPosition);
					distanceCurrent -= ((distVect1.magnitude - distVect2.magnitude) / 2);
				}
				distanceCurrent = Mathf.Clamp (distanceCurrent, distanceMin, distanceMax);
				y = ClampAngle (y, yMinLimit, yMaxLimit);
				Quaternion rotation = Quaternion.Euler (y, x, 0);
				Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distanceCurrent) + target.position;
				this.transform.rotation = rotation;
				this.transform.position = position;
		}
		}
		
		
		/// <summary>
		/// Wraps once by 360 and then clamps, so 370 becomes 10 and, with limits -40..80, 100
		/// becomes 80.
		/// </summary>
		public static float ClampAngle (float angle, float min, float max)
		{
				if (angle < -360)
						angle += 360;
				if (angle > 360)
						angle -= 360;
				return Mathf.Clamp (angle, min, max);
		}

		public virtual void calibrateAccelerometer(){
		Vector3 accel=Input.acceleration;
		// Rotation from the negative z axis onto the acceleration read at start; its inverse lets
		// getAccelerometer express later readings relative to that starting pose.
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accel);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		calibrationMatrix=(matrix.inverse);
		}
		
		public virtual Vector3 getAccelerometer(Vector3 accelerator){
		return(calibrationMatrix.MultiplyVector(accelerator));
		}

		//Unused Method
		public virtual void Main ()
		{
		}
}
