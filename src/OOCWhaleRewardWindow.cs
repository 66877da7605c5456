/*
 * Reward window that shows "+" and the credit quantity (2000 gives "+2000") when enabled. When it
 * is disabled, it runs onCollectFunction once and then clears it.
 */
using System;
using UnityEngine;

using pririto.storage.utils;

public class OOCWhaleRewardWindow : MonoBehaviour {
    
    public int creditsQuantity = 2000;

    public Action onCollectFunction;

    [SerializeField] private UILabel creditsLabel;

    private bool collected = false;

    public OOCWhaleRewardWindow()
    {
		
    }

	void OnEnable()
	{
        if (creditsLabel)
        {
            creditsLabel.text = "+"+creditsQuantity;
        }
	}

    void OnDisable()
    {
        if (onCollectFunction != null)
        {
            onCollectFunction();
        }
        // Clearing the callback keeps a later disable from running it again.
        onCollectFunction = null;
    }
    
    void Collected()
    {
        // The collected flag makes repeated calls no-ops after the first one deactivates the
        // window.
        if (collected) return;
        collected = true;
        NGUITools.SetActive(gameObject, false);
    }
}
