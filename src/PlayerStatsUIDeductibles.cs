using System;
using UnityEngine;

/// <summary>
/// Used to keep track of deductions while server delays are happening.
/// The UI will always grab credits from here so the correct values are displayed.
/// Player.credits doesn't have to be updated until the server responds.
/// </summary>
public static class PlayerStatsUIDeductibles {

    private static int _keys;

    private static int _credits = 0;

    /// <summary>
    /// Reading can change state. If the deduction exceeds the player's credits, e.g. 60 against 50,
    /// both deductions reset to 0 and the UI is notified.
    /// </summary>
    public static int credits
    {
        get {
            // emergency fallback: if deductible starts touching more total credits,
            // we presume something messed up and just set its to zero to reset it.
            if (App.DataHandler != null && App.DataHandler.getPlayer() != null && (App.DataHandler.getPlayer().credits - _credits) < 0)
            {
                Debug.LogError("GUI Display Update: UI Deductible credits (" + _credits +") > Player Credits (" + App.DataHandler.getPlayer().credits + ")! Something probably messed up. Resetting Deductible.");
                DoEmergencyZeroOut();
            }
            return _credits;
        }
    }

    public static int keys
    {
        get {
            // emergency fallback: if deductible starts touching more total credits,
            // we presume something messed up and just set its to zero to reset it.
            if (App.DataHandler != null && App.DataHandler.getPlayer() != null && (App.DataHandler.getPlayer().keys - _keys) < 0)
            {
                Debug.LogError("GUI Display Update: UI Deductible keys (" + _keys + ") > Player Credits (" + App.DataHandler.getPlayer().keys + ")! Something probably messed up. Resetting Deductible.");
                DoEmergencyZeroOut();
            }
            return _keys;
        }
    }

    /// <summary>
    /// Zeroes out the two values, and updates the GUI immediately.
    /// </summary>
    private static void DoEmergencyZeroOut()
    {
        _credits = 0;
        _keys = 0;
        // Posts UpdatePlayerStats so the UI redraws at once with the cleared values.
        NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
    }

    /// <summary>
    /// Negative amounts are logged and ignored, never used to reverse a deduction.
    /// </summary>
    public static void AddCreditsDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot add negative here.");
            return;
        }
        _credits += amt;
    }

    public static void RemoveCreditsDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot remove negative here.");
            return;
        }
        // Removing more than was added leaves 0, e.g. 30 minus 50 gives 0.
        _credits -= amt;
        // can't go below zero
        _credits = Math.Max(0, _credits);
    }

    public static void AddKeysDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot add negative here.");
            return;
        }
        _keys += amt;
    }

    /// <summary>
    /// Same rules as RemoveCreditsDeduction: negatives are ignored and the result floors at 0.
    /// </summary>
    public static void RemoveKeysDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot remove negative here.");
            return;
        }
        _keys -= amt;
        // can't go below zero
        _keys = Math.Max(0,_keys);
    }
}
