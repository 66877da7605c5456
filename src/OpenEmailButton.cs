using System;
using UnityEngine;

/// <summary>
/// Allows a button to open the native email composition view and populate it with a body and subject line
/// </summary>
public class OpenEmailButton : MonoBehaviour
{
    [SerializeField]
    string SubjectDetail = "Leave Feedback";
    /// <summary>
    /// The body of the email (unencoded)
    /// </summary>
    [SerializeField]
    string Body = String.Empty;

    /// <summary>
    /// NGUI calls this on click, and it passes the subject and body as set in the inspector.
    /// </summary>
    void OnClick()
    {
        EmailSupport.OpenEmail(SubjectDetail, Body);
    }
}
