using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 
/// Data binding doesn't work with LocalizeDataBind directly attached to a button's text. A trick for now is to attach 
/// LocalizeDataBind to the parent button object, right now it will decorate all text on the children with localized keys.
/// 
/// For instance:
///  around UIButton > LocalizeDataBind >  UITweener > UISlicedSprite > UILabel[LocalizeDataBind] 
///
/// </summary>
[RequireComponent(typeof(UILocalize))]
[RequireComponent(typeof(UILabel))]
public class LocalizeDataBind : MonoBehaviour {
    [SerializeField]
    private List<string> ParamKeys = new List<string>();


    [SerializeField]
    private List<string> ParamResults = new List<string>();

    /// <summary>
    /// Gets the text label to work with
    /// </summary>   
    private UILabel localizedLabel
    {
        get { return GetComponent<UILabel>(); }
    }

    private void OnEnable()
    {
        // Runs on enable and on each language change, so the bound values are filled in again
        // after the text is re-localized.
        StartCoroutine(WaitAndDataBind());
    }

    void OnLocalize(Localization loc)
    {
        StartCoroutine(WaitAndDataBind());
    }

    /// <summary>
    /// Wait for the end of frame and start databinding. Doing this step before everything 
    /// is set up will cause unwanted results.
    /// </summary>
    private IEnumerator WaitAndDataBind()
    {
        // Waits one frame so UILocalize has written the localized text first; otherwise the format
        // would run on stale text.
        yield return new WaitForEndOfFrame();
        CollectParamResults();
        string textToInjectData = localizedLabel.text;
        // The localized string supplies {0}, {1} placeholders filled in ParamKeys order; a
        // placeholder past the count of keys makes string.Format throw.
        localizedLabel.text = string.Format(textToInjectData, ParamResults.ToArray());
    }

    /// <summary>
    /// For each param key provided, send it into the DataHandler. If the key is production related, the value will be
    /// processed by game logic and send back.
    /// </summary>
    private void CollectParamResults()
    {
        ParamResults.Clear();
        foreach (var param in ParamKeys)
        {
            ParamResults.Add(App.DataHandler.getDataForKey(param, null, null));
        }
    }
}
