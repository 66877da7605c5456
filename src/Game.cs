/*
 * Global game state shared through static fields: spin, bet and line settings; free-spin, bonus,
 * mini-game and power-up counters; display colors; and the current GameStates value. Instance code
 * runs only in Start.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public static string version = "0.40b";
	public static bool debug = true;
	public static bool windowShowing = false;	//boolean set to true if a window is showing.  Use this so pressing the spin button doesnt
												//trigger a spin, and others
	public static int multiplier = 1;
	public static bool playing_freespins = false;
	public static float free_spin_score = 0;
    public static int free_spin_score_mult = 3;

	public static bool tumbler = false;
	public static bool playing_miniGame = false;
	public static float current_reward = 0;
	public static int current_lines_won = 0;
	public static float tumbler_total_reward = 0;

	public static int bonus_spins = 0;
	public static float bonus_spin_score = 0;

    public static bool power_up_active = false;
    public static int power_up_charge = 0;
    public static int power_up_charge_amt = 12;
    public static float power_up_charge_chance = 0.2857f;
    public static bool power_up_charge_hit = false;
    public static int power_up_drain_amt = 10;

    public static float bet = 1f;
    public static int lines = 30;
    public static int free_spins = 0;
    public static int free_spin_stars=0;
    /// <summary>
    /// One lock flag per free-spin star, five in all.
    /// </summary>
    public static bool[] free_spin_stars_locked ={false, false, false, false, false};
    public static int spins_gained = 0;

	/// <summary>
	/// Starts as loading, the first member, because a static enum field defaults to 0.
	/// </summary>
	public static GameStates gameState;

	public static string currentGameName = string.Empty;
    public static Color levelReelsBG = new Color(0.25f, 0.44f, 0.55f, 1.0f);
    public static Color levelBackground = new Color(0.65f, 0.85f, 0.92f, 1.0f);
    public static Color buttonColor = new Color(0.03f, 1.0f, 0.57f, 1.0f);
	public static float price = 1.00f;
	public static int levelEnableSet = 0;

	public static int power_up_mult = 1;

	/// <summary>
	/// .NET custom format with thousands separators and two decimals: 1234.5 becomes "1,234.50" in
	/// an English culture.
	/// </summary>
	public static string numberFormat = "#,##0.00";

	private static bool firstFreeSpinEver = true;


	public enum GameStates
	{
		loading,
		ready,
		windUp,
		spinning,
		relinquishing,
		otherWindow,
		quitting
	}

    /// <summary>
    /// Can only switch the static debug flag on, and debug already starts true.
    /// </summary>
    public bool enableDebugMode = false;
	// Use this for initialization
	public void Start () {

		if(enableDebugMode){
			debug = true;
		}

		LoadingDialogPlugin.hide();
	}

	/// <summary>
	/// Moves to the next member in declaration order: loading, ready, windUp, spinning,
	/// relinquishing, otherWindow, quitting. After quitting, the value 7 names no member.
	/// </summary>
	public static void SetNextGameState(){

		gameState = gameState + 1;
	}

	public static void SetGameState(GameStates g){

		if(gameState != g){
			gameState = g;
		}
	}
    
    public static string backgroundSetName = "BG_Pillar";
    public static string loadScreenSetName = string.Empty;

    public static string lastSceneLoaded = null;
}
