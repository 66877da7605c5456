/*
 * Loads an asset bundle, from the cache or by download, and takes its main asset as a texture. It
 * then adds one CrosspromoItem to the grid for each entry in data, and all the items share that
 * texture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MoreGamesWindow : MonoBehaviour {

    public UIGrid grid;
    public GameObject itemPrefab;
    private List<Dictionary<string, object>> data;

    //Remote Asset Loading
    private void loadRemoteAsset(string assetPath, string versionNumber){
        Debug.Log("loadRemoteAsset from " + assetPath + " Version number " + versionNumber);

        // The version string must parse as an integer. Convert.ToInt32 throws before the coroutine
        // starts.
        StartCoroutine(asyncAssetLoad(assetPath, Convert.ToInt32(versionNumber)));
    }
    

    private IEnumerator asyncAssetLoad(string url, int version){
        // LoadFromCacheOrDownload needs the cache system to be ready.
        while (!Caching.ready)
            yield return null;

		WWW getter = WWW.LoadFromCacheOrDownload (url, version);

		yield return getter;

        // With no bundle, no items are added.
        if(getter.assetBundle == null){
            yield break;
        }
		Texture2D promotionSprite = (Texture2D) getter.assetBundle.mainAsset;

		// Rounded up: 6 items give 2 rows, and 1 to 4 give 1.
		int totalRows = (data.Count + CrosspromoItem.ROW_LENGTH - 1) / CrosspromoItem.ROW_LENGTH;
		foreach(Dictionary<string, object> promotion in data)
		{
            GameObject newItem = NGUITools.AddChild(grid.gameObject, itemPrefab);
			// The entry's position in data picks its tile. Clicking any item closes this window.
			newItem.GetComponent<CrosspromoItem>().init(promotion["tag"].ToString(), data.IndexOf(promotion), totalRows, promotionSprite, promotion["urls"] as Dictionary<string,string>, this.OnItemClick);
        }

        // The grid lays out the new children on its next update.
        this.grid.repositionNow = true;

    }

	private void OnItemClick(){
		NGUITools.SetActive(this.gameObject,false);
	}
     
}
