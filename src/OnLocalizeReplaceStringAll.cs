/*
 * Rewrites the UILabel on this object, replacing every occurrence of oldValue with newValue, once
 * on enable and again on each OnLocalize message. Both values go through TryCheckSpecial, so the
 * defaults turn every newline into a space.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnLocalizeReplaceStringAll : MonoBehaviour
{
    [SerializeField]
    string oldValue = "(newline)";

    [SerializeField]
    string newValue = "(space)";

    private Dictionary<string, string> SpecialCharacterCodes = new Dictionary<string, string>()
    {
        {"(newline)", "\n"},
        {"(space)", " "}
    };

    protected UILabel LocalizedLabel
    {
        // Calls GetComponent on each access; the label is not cached.
        get { return GetComponent<UILabel>(); }
    }

    private void OnEnable()
    {
        StartCoroutine(WaitAndReplace());
    }

    private void OnLocalize(Localization loc)
    {
        StartCoroutine(WaitAndReplace());
    }

    IEnumerator WaitAndReplace()
    {
        // Waiting for the end of the frame makes the replacement act on the label text as it
        // stands after this frame's updates.
        yield return new WaitForEndOfFrame();
        DoReplace();
    }

    protected virtual void DoReplace()
    {
        string current = LocalizedLabel.text;
        current = current.Replace(TryCheckSpecial(oldValue), TryCheckSpecial(newValue));
        LocalizedLabel.text = current;
    }

    public string TryCheckSpecial(string input)
    {
        string output = string.Empty;
        // Codes missing from the table are used as written, so "abc" stays "abc".
        if (SpecialCharacterCodes.TryGetValue(input, out output))
        {
            return output;
        }
        return input;
    }
}
