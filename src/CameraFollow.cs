/*
 * Each physics step, moves this object toward the target in x and y, then eases a quarter of the
 * way to that point plus offset.
 */
using UnityEngine;


public class CameraFollow : MonoBehaviour 
{
	public float interpVelocity;
	public float minDistance;
	public float followDistance;
	public GameObject target;
	public Vector3 offset;
	private Vector3 targetPos;
	void Start () {
		targetPos = transform.position;

	}



	void FixedUpdate () {

		if (target)
		{
				Vector3 posNoZ = transform.position;
				// Matching z drops depth from the direction, so only x and y close.
				posNoZ.z = target.transform.position.z;

				Vector3 targetDirection = (target.transform.position - posNoZ);

				interpVelocity = targetDirection.magnitude * 5f;
				targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime); 
				
				transform.position = Vector3.Lerp( transform.position, targetPos + offset, 0.25f);
		}
	
	}
}
