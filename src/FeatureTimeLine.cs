/*
 * Shows the next unlocks on a row of four timeline items. Start creates the items under the table
 * once. SetUpTimeLine, which FeatureLocker also calls on level-up, then fills them from
 * FeatureLocker.TimelineFeatures and hides slots that have no entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeatureTimeLine : MonoBehaviour
{
    public UITable table;
    public GameObject timeLinePrefab;
    public UILabel completeLabel;

    private bool isReady;
    private int itemCount = 4;
    private List<TimelineItem> timeLineList = new List<TimelineItem>();

	private void Start()
	{
        CreateItems();
        SetUpTimeLine();
	}

    private void CreateItems()
    {
        for (int i = 0; i < itemCount; i++)
        {
            GameObject item = NGUITools.AddChild(table.gameObject, timeLinePrefab);
            item.name = "timeline_" + i;
            TimelineItem itemScript = item.GetComponent<TimelineItem>();
            timeLineList.Add(itemScript);
        }
        table.Reposition();
        isReady = true;
    }

    public void SetUpTimeLine()
    {
        // Calls made before Start has built the items are ignored.
        if (!isReady)
        {
            return;
        }

        if (timeLineList.Count == itemCount && FeatureLocker.Instance != null)
        {
            List<FeatureLocker.LockedFeature> itemsForTimeLine = FeatureLocker.Instance.TimelineFeatures;
            // The completion text appears only when no entries come back, which cannot happen in
            // continuous mode because the list is padded to four.
            completeLabel.text = itemsForTimeLine.Count > 0 ? string.Empty : "ALL FEATURES UNLOCKED!";
            for (int i = 0; i < itemCount; i++)
            {
                // Entries beyond the fourth are not shown; since the list is sorted, those are the
                // furthest unlocks.
                if (itemsForTimeLine.Count > 0 && i < itemsForTimeLine.Count)
                {
                    NGUITools.SetActive(timeLineList[i].gameObject, true);
                    FeatureLocker.LockedFeature feat = itemsForTimeLine[i];

                    timeLineList[i].SetUp(feat.featureName, feat.unlockLevel, feat.spriteName, feat.spriteAtlas);
                }else{

                    NGUITools.SetActive(timeLineList[i].gameObject, false);
                }
            }
        }
    }
}
