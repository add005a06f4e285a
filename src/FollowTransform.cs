/*
 * Moves this object onto a target's position each frame, and also matches its forward direction
 * when faceForward is set.
 */
using UnityEngine;
[System.Serializable]
public class FollowTransform : MonoBehaviour
{			
	public Transform 		targetTransform;
	public bool				faceForward = false;
	
	
	private Transform		thisTransform;
	
	
	public virtual void  Start  (){
		thisTransform = transform;
	}

	public virtual void  Update  () {
		thisTransform.position = targetTransform.position;
		if(faceForward)
			thisTransform.forward = targetTransform.forward;
	}
	
	
}
