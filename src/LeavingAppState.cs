/// <summary>
/// Two int-backed choices when leaving the app: update or keep player data.
/// </summary>
public enum LeavingAppState:int
{
	UPDATE_PLAYER_DATA = 0,
	KEEP_PLAYER_DATA
}
