/*
 * Two-button on/off switch: only the button matching the state is active, and clicking it flips
 * the state. Toggle also passes the state to follower switches, can message listed objects and can
 * save the state in PlayerPrefs. Start chooses the initial state from the saved value, from a
 * PushNotifier on the same object, or from startToggled.
 */
using UnityEngine;
using System;
using pririto.plugins;

public class ToggleableButton : MonoBehaviour {
    
    [SerializeField]
    private ButtonClickedEvent OnButton;
    [SerializeField]
    private ButtonClickedEvent OffButton;

    [SerializeField]
    private ToggleableButton[] followers;

    [SerializeField]
    private bool startToggled = false;

    [SerializeField]
    private bool sendNotifications;

    [SerializeField]
        private string functionName = string.Empty;

    [SerializeField]
    private GameObject[] objectsToNotify;

    [SerializeField]
    private bool isSavedState;

    [SerializeField]
    private string savedStateKey = string.Empty;
    
    private bool isInitialized;

    void Start() {
        OnButton.ButtonClicked += HandleOnButtonClicked;
        OffButton.ButtonClicked += HandleOffButtonClicked;

        if (isSavedState && !string.IsNullOrEmpty(savedStateKey)) {//Grab the saved state
            // With no saved value, the default of 1 makes the switch start on.
            Toggle(PlayerPrefs.GetInt(savedStateKey, 1) == 0 ? false : true);
            isInitialized = true;
        } else { //no state was saved, determine state on notification state
            PushNotifier pn = this.GetComponent<PushNotifier>();
            if (null != pn && !isInitialized) {
                bool isEnabled = LocalNotificationsPlugin.IsNotificationEnabled(pn.PushType);

                // For ALL, the state comes from AllOn and only the buttons change, through
                // PrivateSetOn, without followers, messages or saving.
                if (pn.PushType == NotificationType.ALL) {
                    isEnabled = LocalNotificationsPlugin.AllOn();
                    PrivateSetOn(isEnabled);
                    isInitialized = true;
                } else {
                    // Unlike the ALL case, Toggle here also updates followers and sends messages.
                    Toggle(isEnabled);
                    isInitialized = true;
                    return;
                }
            }

            // Reached only when there is no PushNotifier, or after the ALL case has set
            // isInitialized.
            if (!isInitialized)
                Toggle(startToggled);
        }
    }

    private void PrivateSetOn(bool isOn) {
        NGUITools.SetActive(OnButton.gameObject, isOn);
        NGUITools.SetActive(OffButton.gameObject, !isOn);
    }

    public void Toggle(bool isOn) {
        NGUITools.SetActive(OnButton.gameObject, isOn);
        NGUITools.SetActive(OffButton.gameObject, !isOn);

        foreach (ToggleableButton t in followers) {
            // Each follower runs its own Toggle with its own followers, so follower links must not
            // form a loop.
            t.Toggle(isOn);
        }

        //Ugh this is getting too complicated. We need to specify who and what function if we want to follow this pattern.
        if (sendNotifications) {
            foreach (GameObject g in objectsToNotify) {
                // Because of DontRequireReceiver, objects without a method named functionName are
                // skipped without error.
                g.SendMessage(functionName, isOn, SendMessageOptions.DontRequireReceiver);
            }

            if (isSavedState && !string.IsNullOrEmpty(savedStateKey)) {
                // Saving happens only inside the sendNotifications branch.
                PlayerPrefs.SetInt(savedStateKey, isOn ? 1: 0);
            }
        }
    }

    private void HandleOnButtonClicked(object sender, EventArgs e) {
        // The On button is the one shown while the switch is on, so clicking it turns the switch
        // off.
        Toggle(false);
    }

    private void HandleOffButtonClicked(object sender, EventArgs e) {
        Toggle(true);
    }
}
