/*
 * Sets the attached label to a randomly chosen entry of possibleText on Awake.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TextRandomizer : MonoBehaviour {

    [SerializeField]
    private string[] possibleText;

	// Use this for initialization
	void Awake () {
        RandomizeText();
	}

    public void RandomizeText() {
        // Integer Range excludes the upper bound, so any entry can be chosen and none past the
        // end.
        int index = Random.Range(0, possibleText.Length);
        gameObject.GetComponent<UILabel>().text = possibleText[index];
    }
}
