/*
 * Lays out key-ring prefabs for a package at three marker positions, in one or two rows, and
 * destroys them on the next spawn or when disabled. SpawnKeys clears first, then creates each key
 * through SpawnKeyInPosition under keysRoot, gives it a random spring strength and random child
 * masses, and records it in currentKeys so ClearKeys can destroy it. Packages other than 1, 2 and
 * 3 also play the particle system, which ClearKeys stops and clears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class storeKeys : MonoBehaviour 
{
	/// <summary>
	/// Every key created by SpawnKeys or DelayedSpawnKeys; ClearKeys destroys the keys and empties
	/// the list.
	/// </summary>
	private List<GameObject> currentKeys = new List<GameObject>();
	/// <summary>
	/// Prefab for one key; each instance needs a SpringPosition in its hierarchy, because the
	/// lookup result is used directly.
	/// </summary>
	public GameObject keyRing;
	/// <summary>
	/// Markers whose position and rotation place the first row left, middle and right.
	/// </summary>
	public GameObject positionLeft;
	public GameObject positionMiddle;
	public GameObject positionRight;
	public ParticleSystem keyParticles;
	public Transform keysRoot;
	
	private GameObject SpawnKeyInPosition(Vector3 pos, Quaternion rot)
	{
		// AddChild parents the instance under keysRoot; world position and rotation are then set
		// explicitly.
		GameObject generatedKeyRing = NGUITools.AddChild(this.keysRoot.gameObject, this.keyRing);
		generatedKeyRing.transform.position = pos;
		generatedKeyRing.transform.rotation = rot;
		return generatedKeyRing;
	}
	
	public void SpawnKeys(int input)
	{
		// Clearing first makes each call replace the previous set instead of adding to it.
		ClearKeys();
		// Package 1 spawns one key at the middle marker.
		if(input == 1){
			
			GameObject middleKey = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			SpringPosition spring = (SpringPosition)middleKey.GetComponentInChildren(typeof(SpringPosition));
			// Float Random.Range gives each key a spring strength between 4 and 7.
			spring.strength = UnityEngine.Random.Range(4f,7f);
			ChangeKeyMass(middleKey);
			currentKeys.Add(middleKey);
		}
		else if (input == 2){
			
			// Package 2 spawns one key at each of the three markers.
			GameObject leftKey = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);			
			GameObject middleKey = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);			
			GameObject rightKey = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);			

			SpringPosition spring = (SpringPosition)leftKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)middleKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)rightKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(leftKey);
			ChangeKeyMass(middleKey);
			ChangeKeyMass(rightKey);
			
			currentKeys.Add(leftKey);
			currentKeys.Add(middleKey);
			currentKeys.Add(rightKey);
		}
		else if (input == 3){
			
			// Package 3 adds a second row. Its y offset is left y minus 1.05 times middle y: with
			// left y 2 and middle y 1 the offset is 0.95, so the second left key sits at y 2.95.
			float secondRowOffset = positionLeft.transform.position.y - positionMiddle.transform.position.y*1.05f;
			Vector3 secondLeftPos = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + secondRowOffset, positionLeft.transform.position.z);
			// Second-row keys keep the x and z of their markers and reuse the markers' rotations.
			Vector3 secondMiddlePos = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + secondRowOffset, positionMiddle.transform.position.z);
			Vector3 secondRightPos = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + secondRowOffset, positionRight.transform.position.z);
						
			GameObject leftKey = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject middleKey = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject rightKey = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			GameObject secondLeftKey = SpawnKeyInPosition(secondLeftPos, positionLeft.transform.rotation);
			GameObject secondMiddleKey = SpawnKeyInPosition(secondMiddlePos, positionMiddle.transform.rotation);
			GameObject secondRightKey = SpawnKeyInPosition(secondRightPos, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)leftKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)middleKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)rightKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondLeftKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondMiddleKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondRightKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(leftKey);
			ChangeKeyMass(middleKey);
			ChangeKeyMass(rightKey);
			ChangeKeyMass(secondLeftKey);
			ChangeKeyMass(secondMiddleKey);
			ChangeKeyMass(secondRightKey);
			
			currentKeys.Add(leftKey);
			currentKeys.Add(middleKey);
			currentKeys.Add(rightKey);
			currentKeys.Add(secondLeftKey);
			currentKeys.Add(secondMiddleKey);
			currentKeys.Add(secondRightKey);
		}
		else
		{
			// Any other package, including 0, negative or above 3, builds the same six keys as
			// package 3 and also plays keyParticles.
			float secondRowOffset = positionLeft.transform.position.y - positionMiddle.transform.position.y*1.05f;
			Vector3 secondLeftPos = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + secondRowOffset, positionLeft.transform.position.z);
			Vector3 secondMiddlePos = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + secondRowOffset, positionMiddle.transform.position.z);
			Vector3 secondRightPos = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + secondRowOffset, positionRight.transform.position.z);
						
			GameObject leftKey = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject middleKey = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject rightKey = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			GameObject secondLeftKey = SpawnKeyInPosition(secondLeftPos, positionLeft.transform.rotation);
			GameObject secondMiddleKey = SpawnKeyInPosition(secondMiddlePos, positionMiddle.transform.rotation);
			GameObject secondRightKey = SpawnKeyInPosition(secondRightPos, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)leftKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)middleKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)rightKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondLeftKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondMiddleKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)secondRightKey.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(leftKey);
			ChangeKeyMass(middleKey);
			ChangeKeyMass(rightKey);
			ChangeKeyMass(secondLeftKey);
			ChangeKeyMass(secondMiddleKey);
			ChangeKeyMass(secondRightKey);
			
			currentKeys.Add(leftKey);
			currentKeys.Add(middleKey);
			currentKeys.Add(rightKey);
			currentKeys.Add(secondLeftKey);
			currentKeys.Add(secondMiddleKey);
			currentKeys.Add(secondRightKey);
			
			// Only this branch starts the particles; ClearKeys stops and clears them on the next
			// spawn.
			keyParticles.Play();
			
		}
	}
	
	/// <summary>
	/// Waits half a second, then adds one middle key without clearing, so it stacks onto whatever
	/// is already spawned; it must be started with StartCoroutine.
	/// </summary>
	public IEnumerator DelayedSpawnKeys()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject middleKey = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
		
		SpringPosition spring = (SpringPosition)middleKey.GetComponentInChildren(typeof(SpringPosition));
		spring.strength = UnityEngine.Random.Range(4f,7f);
		
		ChangeKeyMass(middleKey);
		currentKeys.Add(middleKey);
	}
	
	public void ChangeKeyMass(GameObject key){
		// Child transforms are copied to an array before the loop; each child not named Ring must
		// have a Rigidbody and gets a random mass from 0.5 to 1.
		Transform[] children = new Transform[key.transform.GetChildCount()];
		
		for(int i = 0; i < children.Length; i ++)
		{
			children[i] = key.transform.GetChild(i);
		}

		foreach(Transform child in children)
		{
			if(child.name != "Ring")
			{
				Rigidbody body = (Rigidbody)child.GetComponent(typeof(Rigidbody));
				body.mass = UnityEngine.Random.Range(0.5f,1.0f);
			}
		}	
	}
	
	public void ClearKeys(){
		// Stop and Clear run on every call, even after packages that never played the particles.
		keyParticles.Stop();
		keyParticles.Clear();
		
		// Destroy takes effect at the end of the frame, but the list is emptied at once, so a
		// following spawn starts from an empty list.
		foreach(GameObject key in currentKeys)
		{
			Destroy(key);
		}
		
		currentKeys.Clear();
	}
	
	/// <summary>
	/// Disabling the object removes every spawned key, so re-enabling shows none until SpawnKeys
	/// runs again.
	/// </summary>
	void OnDisable ()
	{
		ClearKeys();
	}
}
