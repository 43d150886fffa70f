/*
 * Each frame copies the target's position onto this object and, when faceForward is set, its
 * forward direction too; targetTransform must be assigned first.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
		public Transform targetTransform;
	
		public bool faceForward;
		private Transform thisTransform;
		
		public virtual void Start ()
		{
		thisTransform=this.transform;
		}
		
		public virtual void Update ()
		{
		thisTransform.position=targetTransform.position;
		if(faceForward)
			thisTransform.forward=targetTransform.forward;
		
		}

		//Unused Method
		public virtual void Main ()
		{
		}
}
