/*
 * Starts iTween shake animations on this object each time it is enabled: rotation, position, or
 * both, as the two flags choose. Both shakes use the same delay, duration and loop type.
 */
using UnityEngine;
using System.Collections;

public class shake : MonoBehaviour
{
    public bool shakePosition;
    public bool shakeRotate;
    public Vector3 rotationMagnitude = Vector3.zero;
    public Vector3 positionMagnitude = Vector3.zero;

    private Hashtable rotationParam;
    private Hashtable positionParam;

    public float startDelay = 1f;
    public float duration = 1f;
    public iTween.LoopType loopType = iTween.LoopType.pingPong;

    void OnEnable()
    {
        Shake();
    }

    public void Shake()
    {
        if(shakeRotate) {
			
			// The rotation shake is given world space explicitly and is not made to ignore time
			// scale.
			rotationParam = new Hashtable
			{
				{"delay", startDelay}, 
				{"time", duration}, 
				{"amount", rotationMagnitude}, 
				{"looptype", loopType}, 
				{"space", Space.World}, 
				{"ignoreTimeScale", false}
			};
			
			
			iTween.ShakeRotation(gameObject, rotationParam);
		}
		
		if(shakePosition) {
            // No space key is given here, so the position shake uses iTween's default space.
            positionParam = new Hashtable
            {
                {"delay", startDelay}, 
                {"time", duration}, 
                {"looptype", loopType}, 
                {"amount", positionMagnitude}, 
                {"ignoreTimeScale", false}
            };

            iTween.ShakePosition(gameObject, positionParam);
		}
	}
}
