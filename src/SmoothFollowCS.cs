using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCS : MonoBehaviour
{
	public Transform target;
	public Transform targetToLookAt;
	public Vector3 Offset;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	void LateUpdate ()
	{
		// Early out if we don't have a target
		if (!target)
			return;
		// The camera moves only when targetToLookAt is set as well as target.
		if (targetToLookAt != null) {
			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
		
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
		
			if (target == targetToLookAt) {
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);	
			} else {
				// With a factor of zero LerpAngle returns the current angle, so the camera keeps
				// its yaw while looking at anything other than target.
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, 0F * Time.deltaTime);		
			}
		
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		
		
			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
			// Always look at the target
			transform.LookAt (targetToLookAt.position + Offset);

		}	
	}
}
