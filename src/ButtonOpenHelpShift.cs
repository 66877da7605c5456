/*
 * Opens the Helpshift support screen when the attached object receives an OnClick message.
 */
using UnityEngine;

public class ButtonOpenHelpShift : MonoBehaviour
{
    private void OnClick()
    {
        HelpshiftPlugin.Instance.ShowSupport();
    }
}
