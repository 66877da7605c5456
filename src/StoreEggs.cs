/*
 * Spawns a staggered stream of egg prefabs at spawnPoint for a package and removes them on the
 * next spawn or when disabled. SpawnEggs schedules createEgg through Invoke, and each egg is kept
 * in eggList for ClearEggs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoreEggs : MonoBehaviour{
	private List<GameObject> eggList = new List<GameObject>();
	public GameObject eggPrefab;
	public GameObject spawnPoint;
	public GameObject glowEffect;
	public float timeMod = 0.25f;
	
	public void SpawnEggs(int input){
		
		ClearEggs();
		this.CancelInvoke();
		
		// Package 1 gives 1 egg, 2 gives 3, 3 gives 6, 4 gives 9 and any other value 10 plus the
		// glow; with timeMod 0.25 the third egg of package 2 appears at 0.5 s.
		if(input == 1){
			this.Invoke("createEgg",timeMod);
		}
		else if(input == 2){
			for(int i = 0; i < 3; i ++){
				this.Invoke("createEgg",i*timeMod);
			}
		}
		else if(input == 3){
			for(int i = 0; i < 6; i ++){
				this.Invoke("createEgg",i*timeMod);
			}
		}
		else if(input == 4){
			for(int i = 0; i < 9; i ++){
				this.Invoke("createEgg",i*timeMod);
			}			
		}
		else{
			for(int i = 0; i < 10; i ++)
			{
				this.Invoke("createEgg",i*timeMod);
			}			
			glowEffect.SetActive(true);
		}
	}
	
	public void createEgg(){
		GameObject tempEgg = NGUITools.AddChild(spawnPoint, eggPrefab);
		tempEgg.transform.position = spawnPoint.transform.position;	
		ChangeEggMass(tempEgg);
		eggList.Add(tempEgg);
	}
	
	public void ChangeEggMass(GameObject egg){
		// Children are copied to an array first; each child not named Ring must have a Rigidbody,
		// which gets a random mass from 0.5 to 1 and an integer x force from -5 to 4.
		Transform[] children = new Transform[egg.transform.GetChildCount()];
		
		for(int i = 0; i < children.Length; i ++)
		{
			children[i] = egg.transform.GetChild(i);
		}

		foreach(Transform child in children)
		{
			if(child.name != "Ring")
			{
				Rigidbody body = (Rigidbody)child.GetComponent(typeof(Rigidbody));
				body.mass = UnityEngine.Random.Range(0.5f,1.0f);
				body.AddForce(UnityEngine.Random.Range(-5,5),0,0);
			}
		}	
	}
	
	public void ClearEggs(){
		
		this.CancelInvoke();
		
		foreach(GameObject egg in eggList)
		{
			Destroy(egg);
		}
		
		eggList.Clear();
		glowEffect.SetActive(false);
	}
	
	void OnDisable ()
	{
		ClearEggs();
	}
}
