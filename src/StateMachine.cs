/*
 * Steps through seven named hand phases in a fixed order. It stores only an index into the static
 * name list and wraps from the last phase back to the first.
 */
using System;

public class StateMachine
{
	private int _currentStateIndex;

	public StateMachine ()
	{
		currentState = SetFreshHand;
	}

	private static string[] _states = new string[ ] {SetFreshHand, AwaitingBet, ChargeCredits, GenerateHand, AwaitingHolds, GenerateDraw, RedeemHand};
	public static string SetFreshHand { get { return "setFreshHand"; } }
	public static string AwaitingBet { get { return "awaitingBet"; } }
	public static string ChargeCredits { get { return "chargeCredits"; } }
	public static string GenerateHand { get { return "generateHand"; } }
	public static string AwaitingHolds { get { return "awaitingHolds"; } }
	public static string GenerateDraw { get { return "generateDraw"; } }
	public static string RedeemHand { get { return "redeemHand"; } }

	public static string[] States { get { return _states; } }

	/// <summary>
	/// A name not in the list stores -1 from Array.IndexOf. Reading the state then indexes out of
	/// range until incrementState turns -1 into 0.
	/// </summary>
	public string currentState { get { return States[_currentStateIndex]; } set { _currentStateIndex = Array.IndexOf<string>(States, value); } }

	public void incrementState()
	{
		// For example, at redeemHand (index 6), (6+1) % 7 = 0 returns to setFreshHand.
		_currentStateIndex = (_currentStateIndex + 1) % States.Length;
	}
}
