/*
 * Resets the world rotation to identity every frame.
 */
using UnityEngine;

public class FreezeRotation:MonoBehaviour
{
	void Update()
	{
		gameObject.transform.rotation = Quaternion.identity;
	}
}
