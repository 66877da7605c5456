using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class storeKeys : MonoBehaviour 
{
	private List<GameObject> currentKeys = new List<GameObject>();
	public GameObject keyRing;
	public GameObject positionLeft;
	public GameObject positionMiddle;
	public GameObject positionRight;
	public ParticleSystem keyParticles;
	public Transform keysRoot;
	
	private GameObject SpawnKeyInPosition(Vector3 pos, Quaternion rot)
	{
		GameObject generatedKeyRing = NGUITools.AddChild(this.keysRoot.gameObject, this.keyRing);
		generatedKeyRing.transform.position = pos;
		generatedKeyRing.transform.rotation = rot;
		return generatedKeyRing;
	}
	
	public void SpawnKeys(int input)
	{
		// Previous keys and particles are cleared first, so each call shows only its own count.
		ClearKeys();
		// Package 1 shows one ring in the middle, package 2 three, package 3 six in two rows, and
		// any other value six plus particles.
		if(input == 1){
			
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			// The key ring prefab must contain a SpringPosition, or the cast result is null and
			// setting strength throws.
			SpringPosition spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			// Each spring gets a random strength from 4 to 7, so the keys settle at different
			// speeds.
			spring.strength = UnityEngine.Random.Range(4f,7f);
			ChangeKeyMass(tempMiddle);
			currentKeys.Add(tempMiddle);
		}
		else if (input == 2){
			
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);			
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);			
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);			

			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			
			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);
		}
		else if (input == 3){
			
			// The second row's offset is the left point's height minus 1.05 times the middle
			// point's height. For example, if both are at 10, the offset is -0.5 and the second
			// row sits at 9.5.
			float temp = positionLeft.transform.position.y - positionMiddle.transform.position.y*1.05f;
			Vector3 posTempLeft = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + temp, positionLeft.transform.position.z);
			Vector3 posTempMiddle = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + temp, positionMiddle.transform.position.z);
			Vector3 posTempRight = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + temp, positionRight.transform.position.z);
						
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			GameObject tempLeft2 = SpawnKeyInPosition(posTempLeft, positionLeft.transform.rotation);
			GameObject tempMiddle2 = SpawnKeyInPosition(posTempMiddle, positionMiddle.transform.rotation);
			GameObject tempRight2 = SpawnKeyInPosition(posTempRight, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempLeft2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempMiddle2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempRight2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempLeft2);
			ChangeKeyMass(tempMiddle2);
			ChangeKeyMass(tempRight2);
			
			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);
			currentKeys.Add(tempLeft2);
			currentKeys.Add(tempMiddle2);
			currentKeys.Add(tempRight2);
		}
		else
		{
			float temp = positionLeft.transform.position.y - positionMiddle.transform.position.y*1.05f;
			Vector3 posTempLeft = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + temp, positionLeft.transform.position.z);
			Vector3 posTempMiddle = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + temp, positionMiddle.transform.position.z);
			Vector3 posTempRight = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + temp, positionRight.transform.position.z);
						
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			GameObject tempLeft2 = SpawnKeyInPosition(posTempLeft, positionLeft.transform.rotation);
			GameObject tempMiddle2 = SpawnKeyInPosition(posTempMiddle, positionMiddle.transform.rotation);
			GameObject tempRight2 = SpawnKeyInPosition(posTempRight, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempLeft2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempMiddle2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			spring = (SpringPosition)tempRight2.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = UnityEngine.Random.Range(4f,7f);
			
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempLeft2);
			ChangeKeyMass(tempMiddle2);
			ChangeKeyMass(tempRight2);
			
			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);
			currentKeys.Add(tempLeft2);
			currentKeys.Add(tempMiddle2);
			currentKeys.Add(tempRight2);
			
			keyParticles.Play();
			
		}
	}
	
	/// <summary>
	/// Adds one middle key after half a second on top of any shown. ClearKeys cannot cancel a run
	/// that is still waiting.
	/// </summary>
	public IEnumerator DelayedSpawnKeys()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
		
		SpringPosition spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
		spring.strength = UnityEngine.Random.Range(4f,7f);
		
		ChangeKeyMass(tempMiddle);
		currentKeys.Add(tempMiddle);
	}
	
	public void ChangeKeyMass(GameObject k){
		Transform[] temp = new Transform[k.transform.GetChildCount()];
		
		for(int i = 0; i < temp.Length; i ++)
		{
			temp[i] = k.transform.GetChild(i);
		}

		foreach(Transform temp2 in temp)
		{
			// Every child except the one named Ring needs a Rigidbody. Unlike eggs, keys get no
			// sideways push.
			if(temp2.name != "Ring")
			{
				Rigidbody templeaf = (Rigidbody)temp2.GetComponent(typeof(Rigidbody));
				templeaf.mass = UnityEngine.Random.Range(0.5f,1.0f);
			}
		}	
	}
	
	public void ClearKeys(){
		// The particles are stopped and cleared as well, so a burst from package 4 and above does
		// not go on into the next display.
		keyParticles.Stop();
		keyParticles.Clear();
		
		foreach(GameObject temp in currentKeys)
		{
			Destroy(temp);
		}
		
		currentKeys.Clear();
	}
	
	void OnDisable ()
	{
		ClearKeys();
	}
}
