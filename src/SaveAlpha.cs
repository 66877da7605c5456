/*
 * Save records the alpha of each scrap texture and chest sprite, then resets and re-enables the
 * panel's tweens. OnEnable writes those alphas back and does nothing until Save has run once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveAlpha : MonoBehaviour {
	public UITexture[] scraps;
	public UISprite[] chests;

	private List<float> savedScrapAlpha;
	private List<float> savedChestAlpha;

	public GameObject panel;

	void OnEnable() {
		if(savedChestAlpha == null ||  savedScrapAlpha == null) {
			return;
		}

		Debug.Log("Loaded alphas");
		// The saved lists are read by position, so the scraps and chests arrays must keep the
		// lengths they had when Save ran.
		for(int i = 0; i < scraps.Length; i++) {
			scraps[i].alpha = savedScrapAlpha[i];
		}

		for(int i = 0; i < chests.Length; i++) {
			chests[i].alpha = savedChestAlpha[i];
		}
	}

	private void Save() {
		savedChestAlpha = new List<float>();
		savedScrapAlpha = new List<float>();

		for(int i = 0; i < scraps.Length; i++) {
			savedScrapAlpha.Add(scraps[i].alpha);
		}

		for(int i = 0; i < chests.Length; i++) {
			savedChestAlpha.Add(chests[i].alpha);
		}


		UITweener[] tween = panel.GetComponents<UITweener>();
		if (tween.Length > 0)
		{
			for (int i = 0; i<tween.Length; ++i)
			{
				tween[i].Reset();
				tween[i].enabled = true;
			}
		}
	}
}
