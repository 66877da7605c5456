/*
 * Spins the object around its local Z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
	public float rotateSpeed = 1.0f;
		
	void Update()	
	{
		transform.Rotate(0f, 0f, 1.0f * Time.deltaTime * rotateSpeed);	
	}
}
