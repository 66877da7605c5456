// The hand state machine goes through the phases in order and wraps round to a fresh hand.
public class HandStateTests
{
	[Fact]
	public void PhasesFollowInOrderAndWrapToAFreshHand()
	{
		StateMachine hand = new StateMachine();
		string[] seen = new string[8];
		for (int i = 0; i < seen.Length; i++)
		{
			seen[i] = hand.currentState;
			hand.incrementState();
		}
		Assert.Equal(new[] { "setFreshHand", "awaitingBet", "chargeCredits", "generateHand", "awaitingHolds", "generateDraw", "redeemHand", "setFreshHand" }, seen);

		hand.currentState = StateMachine.AwaitingHolds;
		hand.incrementState();
		Assert.Equal(StateMachine.GenerateDraw, hand.currentState);
	}
}
