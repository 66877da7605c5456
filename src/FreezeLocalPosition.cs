/*
 * Holds the chosen local axes at the values taken in Awake.
 */
using UnityEngine;

/// <summary>
/// Freezes the local position at the time start was executed.
/// </summary>
public class FreezeLocalPosition : MonoBehaviour {
	public bool freezeX = false;
	public bool freezeY = false;
	public bool freezeZ = false;
	
	Vector3 mStartPosition = Vector3.zero;
	
	void Awake()
	{
		mStartPosition = transform.localPosition;
	}
	
	void LateUpdate() {
		// This runs in LateUpdate, after other scripts' Update calls. Axes that are not frozen
		// keep their current value.
		if( transform.localPosition != mStartPosition ) {
			transform.localPosition = new Vector3(
				freezeX ? mStartPosition.x : transform.localPosition.x,
				freezeY ? mStartPosition.y : transform.localPosition.y,
				freezeZ ? mStartPosition.z : transform.localPosition.z
			);
		}
	}
}
