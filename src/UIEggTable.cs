/*
 * Keeps a pool of UIEgg children in step with the player's egg dictionary, which Refresh reads
 * from VPokerApp.Data each time. Refresh first grows or shrinks the pool; CreateEggs and
 * CleanItems call Refresh again, so only the pass where the counts match sets up each egg and
 * shows it. The egg count label, scrollbar and drag panel follow how many eggs show a full or
 * cracked model. The static Instance gives eggs access to the shared tooltip.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIEggTable : MonoBehaviour
{
    public UIDraggablePanel dragPanel;
	
	bool dragPanelHasBeenOffset;
    public UILabel eggCountLabel;
    public UISprite noEggsArrow;
    public UILabel creditsLabel;
    public GameObject scrollbarSlider;
    public GameObject scrollbar;
	public GameObject toolTip;
	public GameObject eggPrefab;
    public UICenterOnChild centerOnChild;
    public UIGrid eggGrid;
    /// <summary>
    /// Passed to each egg's Setup; Awake falls back to this same component when the field is left
    /// unassigned.
    /// </summary>
    public UIEggTable eggTable;
    bool isReady;
    public int serverAmount = 4;
	int totalCracked;
    int helpClicked;

    List<UIEgg> eggList = new List<UIEgg>(0);

    private static UIEggTable eggManager;
    private pririto.storage.PlayerData player;

    public static UIEggTable Instance
    {
        get
        {
            if (eggManager == null)
            {
                eggManager = (UIEggTable)FindObjectOfType(typeof(UIEggTable));
            }
            return eggManager;
        }
    }

    public pririto.storage.PlayerData Player
    {
        get { return player; }
    }

    void Awake()
    {
        helpClicked = 0;

        if (eggTable == null)
        {
            eggTable = transform.GetComponent<UIEggTable>();
        }
        if (eggGrid == null)
        {
            eggGrid = transform.GetComponent<UIGrid>();
            // Sorting is turned on only when the grid is looked up here, not when it was assigned
            // in the inspector.
            eggGrid.sorted = true;
        }
    }

    //called by Grid
    void Reposition()
    {
        eggGrid.Reposition();
    }

    public void CheckEggs()
    {
		totalCracked=0;
        int cracked = 0;
        int full = 0;

        foreach (UIEgg e in eggList)
        {
            if (e.crackEgg.activeSelf == true)
            {
                cracked++;
            }
            if (e.fullEgg.activeSelf == true)
            {
                full++;
            }
        }
        // With fewer than seven visible eggs a zero drag scale stops scrolling, the panel is
        // shifted left and the scrollbar hidden. In either case the grid repositions a quarter
        // second later.
        if ( full + cracked < 7 ) // shows not enough items, centers
        {
            dragPanel.scale = new Vector3(0, 0, 0);
            dragPanel.transform.localPosition = new Vector3(-30, 0, 0);
            scrollbar.SetActive(false);
            scrollbarSlider.SetActive(false);
        }
        else            // shows enough items
        {
            // With seven or more eggs, dragging is allowed along the x axis only.
            dragPanel.scale = new Vector3(1, 0, 0);
            scrollbar.SetActive(true);
            scrollbarSlider.SetActive(true);
        }
        Invoke("Reposition", 0.25f);
    }


	void OnEnable()
	{
        Debug.Log(eggList.Count);
        Debug.Log(transform.GetChildCount());
        Debug.Log(serverAmount);
        Refresh();
        RenderEggAmountLabel();
        CheckEggs();
	}
	void OnDisable()
	{
        ResetEggs();
	}

    //add an egg to the data, reset elements, refresh and reposition pos of items
    private void GiveEgg()
    {
        Debug.Log("give egg");
        // Adds one egg to player data, then resets all eggs before Refresh so every plate is set
        // up again.
        player.addEgg(1, false);
        ResetEggs();
        Refresh();
        Reposition();
    }

    private void CreateEggs(int num)
    {
        Debug.Log("Creating " + num + " coupons");
        for (int i = 0; i < num; i++)
        {
            GameObject newEgg = NGUITools.AddChild(transform.gameObject, eggPrefab);
            UIEgg newEggPlate = newEgg.GetComponent<UIEgg>();
            newEgg.transform.localScale = new Vector3(0.68f, 0.68f, 1);
            // New eggs start inactive; Refresh activates each one after its Setup.
            eggList.Add(newEggPlate);
            newEgg.SetActive(false);
        }
        Refresh();
    }
    //Reads data and refreshes elements
    public void Refresh()
    {
        player = VPokerApp.Data.getPlayer();
        Dictionary<int, DateTime>.Enumerator e = player.Eggs.GetEnumerator();
        serverAmount = player.Eggs.Count;

        if (eggList.Count > 0)
        {
            // When the counts differ the pool is resized and the nested Refresh does the setup.
            // For example, 3 eggs in data and 5 plates removes the first 2 plates and then
            // refreshes with 3 and 3.
            if (eggList.Count < serverAmount)
            {
                int diff = serverAmount - eggList.Count;
                CreateEggs(diff);
            }
            else if (eggList.Count > serverAmount)
            {
                int diff = eggList.Count - serverAmount;
                CleanItems(diff);
            }
            else
            {
                int i = 0;
                // Eggs are matched to plates in the dictionary's enumeration order, one plate per
                // key.
                while (e.MoveNext())
                {
                    int id = e.Current.Key;
                    DateTime expDate = e.Current.Value;

                    eggList[i].Setup(eggTable, id, expDate);
                    eggList[i].gameObject.SetActive(true);
                    i++;
                }

				// The -0.33 drag offset is applied once in this component's lifetime; later
				// refreshes only reset the panel position.
				if( !dragPanelHasBeenOffset )
				{
					dragPanel.SetDragAmount( -0.33f, 0f, true);
					dragPanelHasBeenOffset = true;
				}
                dragPanel.ResetPosition();
                RenderEggAmountLabel();
            }
        }
        else
        {
            // With an empty pool, a nonzero egg count builds every plate at once, and a zero count
            // shows the no-eggs text and arrow.
            if (eggList.Count != serverAmount)
            {
                CreateEggs(serverAmount);
            }
            else
            {
                eggCountLabel.text = Localization.Localize("no_eggs");
                NGUITools.SetActive(noEggsArrow.gameObject, true);
            }
        }
    }

    public void renderCredits(string credits)
    {
        creditsLabel.text = credits;
    }

    public void RenderEggAmountLabel()
    {
        int cracked = 0;
        int full = 0;

        foreach (UIEgg e in eggList)
        {
            if (e.crackEgg.activeSelf == true)
            {
                cracked++;
            }
            if (e.fullEgg.activeSelf == true)
            {
                full++;
            }
        }

        // Shows cracked eggs over all visible eggs, so 2 cracked and 3 full gives 2/5 Eggs Ready.
        // Emptied nests show neither model and are not counted.
        if (full + cracked > 0)
        {
            eggCountLabel.text = cracked + "/" + (full + cracked) + " Eggs Ready";
            NGUITools.SetActive(noEggsArrow.gameObject, false);
            scrollbarSlider.SetActive(true);
        }
        else
        {
            eggCountLabel.text = Localization.Localize("no_eggs");
            NGUITools.SetActive(noEggsArrow.gameObject, true);
            scrollbarSlider.SetActive(false);
            Debug.Log("false");
        }
    }
    //turn back to original values
    public void ResetEggs()
    {
        if (eggList.Count > 0)
        {
            for (int i = 0; i < eggList.Count; i++)
            {
                eggList[i].Reset();
            }
        }
    }

    public void CleanItems(int num)
    {
        int tmp = 0;
        // Removes num eggs from the front of the list, so num must not exceed the pool size; the
        // Refresh that follows sets up the remaining plates.
        while (tmp != num)
        {
            UIEgg uiEgg = eggList[0];
            eggList.Remove(uiEgg);
            NGUITools.Destroy(uiEgg.gameObject);
            tmp++;
        }
        Refresh();
    }

    public void DestroyImmediate(GameObject egg)
    {
        // Removes the egg from the list and hides it at once, destroys it through
        // NGUITools.Destroy, then repositions after YieldReposition's quarter-second wait.
        UIEgg uiEgg = egg.GetComponent<UIEgg>();
        eggList.Remove(uiEgg);
        egg.SetActive(false);
        NGUITools.Destroy(egg);
        StartCoroutine(YieldReposition());
    }

    public IEnumerator DestroyEgg(GameObject egg)
    {
        Debug.Log("Removing egg...");

        UIEgg uiEgg = egg.GetComponent<UIEgg>();

        // The egg leaves the list immediately, so counts drop three seconds before its object is
        // destroyed.
        eggList.Remove(uiEgg);

        yield return new WaitForSeconds(3);
        NGUITools.Destroy(egg);

        yield return StartCoroutine(YieldReposition());
    }
	
	IEnumerator YieldReposition()
	{
		yield return new WaitForSeconds( 0.25f );

        // Unlike Refresh, this applies the -0.33 offset on every call before laying out the grid
        // and recentring through centerOnChild.
        dragPanel.SetDragAmount(-0.33f, 0f, true);
        dragPanel.ResetPosition();
		eggGrid.Reposition();
		centerOnChild.Recenter();
	}
}
