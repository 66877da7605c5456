/*
 * Rebuilds a grid of power-up prefabs: Reset sets the count and, when active, a coroutine hides
 * parent, replaces the items, waits 0.05 s, shows parent and repositions the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storePowerUps : MonoBehaviour 
{
	public UIGrid grid;
	public GameObject powerUp;
	public GameObject parent;
	public int quantity = 3;
	
	private List<GameObject> list = new List<GameObject>();
	
	public void CreatePowerUps()
	{
		if(quantity > 0)
		{
			for(int i = 0; i < quantity; i ++)
			{
				GameObject item = NGUITools.AddChild(grid.gameObject,powerUp);
				list.Add(item);
			}
		}
	}
	
	public void Clear()
	{
		if(list.Count > 0)
		{
			for(int i = 0; i < list.Count; i++)
			{
				Destroy(list[i]);
			}
			
			list.Clear();
		}
	}

	public void Reset(int count)
	{
		// The package count plus 4, kept within 1..9: package 2 gives 6 items, package 5 or more
		// gives 9.
		quantity = Mathf.Clamp(count + 4, 1, 9);
		
		if ( this.gameObject.activeInHierarchy )
			
			StartCoroutine(SwitchRefresh());
	}
	
	IEnumerator SwitchRefresh()
	{
		NGUITools.SetActive(this.parent, false);
		
		Clear();
		
		CreatePowerUps();

		yield return new WaitForSeconds(0.05f);
		NGUITools.SetActive(this.parent, true);
		grid.Reposition();
	}
}
