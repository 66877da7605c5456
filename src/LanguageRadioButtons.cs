using UnityEngine;

/// <summary>
/// Language Radio Buttons
/// 
/// Uses the Localiation class to build a set of language settings. This component will initialize the Localization component 
/// if it has not been called before.
/// </summary>
[RequireComponent(typeof(UIGrid))]
[AddComponentMenu("Language Selection (Radio Buttons)")]
public class LanguageRadioButtons : MonoBehaviour
{
    private UIGrid grid;

    /// <summary>
    /// The UI checkbox prefab that will be instantiated for each language
    /// </summary>
    public UICheckbox buttonPrefab;

    /// <summary>
    /// Reference to the root transform of the UI window for closing
    /// </summary>
    public Transform windowRoot;

    /// <summary>
    /// Optional: tween to play the "close" animation
    /// </summary>
    public UITweener closeTween;

    /// <summary>
    /// Prepare components
    /// </summary>
    void Start()
    {
        // The grid is guaranteed by the RequireComponent attribute.
        grid = GetComponent<UIGrid>();

        UpdateLanguages();
    }

    /// <summary>
    /// Instantiates UI elements for each language loaded into memory
    /// </summary>
    void UpdateLanguages()
    {
        // Using the localizaiton singleton, read in the array of languages
        if (Localization.instance != null && Localization.instance.languages != null)
        {
            // Null entries in the language array are skipped and get no button.
            for (int i = 0; i < Localization.instance.languages.Length; i++)
            {
                TextAsset asset = Localization.instance.languages[i];
                if (asset == null) continue;

                // Instantiate the button
                GameObject go = NGUITools.AddChild(gameObject, buttonPrefab.gameObject);
                // The button is named after the language, and onLanguageClicked reads this name
                // back to set the current language, so the two must stay in sync.
                go.name = asset.name;

                // If the asset name matches the current language, check the checkbox on this button.
                UICheckbox checkbox = go.GetComponent<UICheckbox>();
                if (checkbox == null) Debug.LogError("Could not find UICheckbox on " + NGUITools.GetHierarchy(go));

                // Giving every checkbox the same radio root makes the checkboxes under this
                // transform mutually exclusive.
                checkbox.radioButtonRoot = this.transform;
                if (asset.name == Localization.instance.currentLanguage)
                {
                    checkbox.isChecked = true;
                }

                UILabel label = go.GetComponentInChildren (typeof(UILabel)) as UILabel;
                if (label == null)
                {
                    Debug.LogError("Could not find label on " + NGUITools.GetHierarchy(go));
                }
                else
                {
                    label.text = asset.name;
                }

                // Set the on click handler for when the button is pressed
                UIEventListener.Get(go).onClick += new UIEventListener.VoidDelegate(onLanguageClicked);
            }

            // Reposition runs once, after all buttons are added, so the grid lays out the full
            // set.
            grid.Reposition();
        }
    }

    /// <summary>
    /// Handler for when a language button is clicked
    /// </summary>
    /// <param name="sender"></param>
    public void onLanguageClicked(GameObject sender)
    {
        // When language is clicked, set new name and reload the display text
        if (Localization.instance != null)
        {
            Localization.instance.currentLanguage = sender.name;
        }

        // Dropping any pending Close means repeated clicks or an earlier TweenAndClose still lead
        // to only one close.
        CancelInvoke();
        // The short delay keeps the window up long enough for the new checked state to show.
        Invoke("Close", 0.25f);
    }

    /// <summary>
    /// Turns off the window panel
    /// </summary>
    public void Close()
    {
        NGUITools.SetActive(windowRoot.gameObject, false);
    }

    /// <summary>
    /// Tweens the window away then closes it if possible.
    /// </summary>
    public void TweenAndClose()
    {
        if (closeTween != null) closeTween.Play(false);

        CancelInvoke();
        // The close fires 0.1 s after the tween ends (0.1 s with no tween). A 0.5 s tween closes at 0.6 s.
        Invoke("Close", (closeTween != null ? closeTween.duration : 0f) + 0.1f);
    }
}
