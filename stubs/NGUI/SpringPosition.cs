// Stand-in for NGUI 2.x: SpringPosition, which moves its object's local position towards a target over the frames.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	/// <summary>
	/// The local position the object moves to.
	/// </summary>
	public Vector3 target = Vector3.zero;

	/// <summary>
	/// How fast it gets there: each second the remaining distance shrinks by a factor of e^strength.
	/// </summary>
	public float strength = 10f;

	void Update()
	{
		Transform t = transform;
		float k = 1f - Mathf.Exp(-strength * Time.deltaTime);
		Vector3 pos = Vector3.Lerp(t.localPosition, target, k);
		if ((pos - target).magnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		t.localPosition = pos;
	}
}
