using UnityEngine;
[System.Serializable]
public class HorizontalMovementScript : MonoBehaviour
{		
	public Joystick moveJoystick;
	public Joystick rotateJoystick;
	
	public Vector2 rotationSpeed = new Vector2(50, 25);
	
	private Transform thisTransform;
	
	// Add a reference to our pivot for the camera, the thing that determines
	// the position at which to rotate around!
	public Transform cameraPivot;
	
	
	public virtual void  Start  (){
		thisTransform = transform;
	}
	
	public virtual void  Update  () {
		Vector2 tempVector = rotateJoystick.position;
		
		// Each axis is scaled by its speed and then by deltaTime. With full x deflection and speed
		// 50, the player turns 50 degrees per second.
		tempVector.x = tempVector.x * rotationSpeed.x;
		tempVector.y = tempVector.y * rotationSpeed.y;
		
		tempVector = tempVector * Time.deltaTime;
		
		// X-axis for player rotation! This is hot!
		thisTransform.Rotate(0, tempVector.x, 0);
		
		// Y-axis for camera rotation! This is also hot!
		cameraPivot.Rotate(-tempVector.y, 0, 0);
		
		
		
	}
	
}
