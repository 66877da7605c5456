/*
 * Shows one window from a list at a time, starting with the first.
 */
using UnityEngine;

public class TabWindowManager : MonoBehaviour {

    [SerializeField]
    private GameObject[] tabWindows;

	// Use this for initialization
	void Start () {
        TabSelected(0);
	}

    public void TabSelected(int index) {
        foreach (GameObject g in tabWindows) {
            NGUITools.SetActive(g, false);
        }

        // All are hidden first so only the chosen one stays active; an index outside the array
        // throws.
        NGUITools.SetActive(tabWindows[index], true);
    }
}
