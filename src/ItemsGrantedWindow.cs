/*
 * Shows a popup listing granted credits, keys, eggs, powerups and clubs, each in its own label
 * group. The static Show overloads reach one cached window and pass to the matching DoShow, which
 * sets each amount in the fixed order credits, keys, eggs, powerups, clubs. Each amount setter
 * hides its group at zero or below, or else shows it with a plus sign and moves it to the next
 * free slot in GroupPositions, so the shown groups pack together in that order. DisplayWindow adds
 * credit and key deductions to the player stats UI, and CollectButtonPressed removes them again.
 */
using UnityEngine;
using pririto.storage.utils;

public class ItemsGrantedWindow : MonoBehaviour {
	
	[SerializeField] private GameObject Window;
	/// <summary>
	/// Slot positions in display order, with index 0 as the first slot. There must be as many
	/// entries as groups shown at once, up to five.
	/// </summary>
	[SerializeField] private Vector3[] GroupPositions;
	
	[SerializeField] private UILabel _MessageLabel;
	
	[SerializeField] private UILabel _CreditsLabel;
	[SerializeField] private UILabel _KeysLabel;
	[SerializeField] private UILabel _EggsLabel;
	[SerializeField] private UILabel _PowerupsLabel;
	[SerializeField] private UILabel _ClubsLabel;

	[SerializeField] private GameObject _VipNotification;
	[SerializeField] private GameObject _FreeEggNotification;
	
	private int _CreditsAmount = 0;
	private int _KeysAmount = 0;
	private int _EggsAmount = 0;
	private int _PowerupsAmount = 0;
	private int _ClubsAmount = 0;
	
	private static ItemsGrantedWindow _Instance = null;
	
	/// <summary>
	/// Fetched from ConnectionlessPopupManager on first use, then cached in the static field for
	/// all later Show calls.
	/// </summary>
	private static ItemsGrantedWindow Instance{
		get{
			if( null == _Instance ) {
				_Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWindow>();
			}
			return _Instance;
		}
	}
	
	/// <summary>
	/// Overloads without a message leave _MessageLabel with whatever text an earlier call set.
	/// </summary>
	public static void Show(int creditsAmt){
		Instance.DoShow(creditsAmt);
	}
	
	public static void Show(string message, int creditsAmt){
		Instance.DoShow(message, creditsAmt, 0, 0, 0);
	}
	
	public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt){
		Instance.DoShow(creditsAmt, keysAmt, eggsAmt, powerupsAmt);
	}
	
	public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg){
		Instance.DoShow(creditsAmt, keysAmt, eggsAmt, powerupsAmt, false, freeEgg);
	}

	public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg){
		Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt, false, freeEgg);
	}
	
	public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt){
		Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt);
	}
	
	public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, int clubsAmt){
		Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt, clubsAmt);
	}
	
	/// <summary>
	/// Only credits are shown: zeroing the other amounts hides their groups, and both notices are
	/// turned off.
	/// </summary>
	private void DoShow(int creditsAmt){
		CreditsAmount = creditsAmt;
		KeysAmount = 0;
		EggsAmount = 0;
		PowerupsAmount = 0;
		ClubsAmount = 0;
		NGUITools.SetActive(_VipNotification, false);
		NGUITools.SetActive(_FreeEggNotification, false);
		DisplayWindow();
	}
	
	private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt){
		_MessageLabel.text = message;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = 0;
		
		NGUITools.SetActive(_VipNotification, false);
		NGUITools.SetActive(_FreeEggNotification, false);
		
		DisplayWindow();
	}
	
	private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, int clubsAmt){
		_MessageLabel.text = message;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = clubsAmt;

		NGUITools.SetActive(_VipNotification, false);
		NGUITools.SetActive(_FreeEggNotification, false);
		
		DisplayWindow();
	}
	
	private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt){
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = 0;

		NGUITools.SetActive(_VipNotification, false);
		NGUITools.SetActive(_FreeEggNotification, false);
		
		DisplayWindow();
	}

	/// <summary>
	/// A flag alone is not enough: the VIP notice also needs credits above zero, and the free-egg
	/// notice needs eggs above zero.
	/// </summary>
	private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg){
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = 0;

		NGUITools.SetActive(_VipNotification, (vipApplied && CreditsAmount > 0));
		NGUITools.SetActive(_FreeEggNotification, (freeEgg && EggsAmount > 0 ));

		
		DisplayWindow();
	}
	
	private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg){
		_MessageLabel.text = message;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = 0;

		NGUITools.SetActive(_VipNotification, (vipApplied && CreditsAmount > 0));
		NGUITools.SetActive(_FreeEggNotification, (freeEgg && EggsAmount > 0 ));
		
		DisplayWindow();
	}
	
	/// <summary>
	/// Setting the amount updates the UI at once. Zero or below hides the whole parent group, while
	/// 25 shows "+25" with credits always in slot 0.
	/// </summary>
	private int CreditsAmount{
		get{ return _CreditsAmount; }
		set{ 
			_CreditsAmount = value;
			if( _CreditsAmount <= 0 ) {
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
			} else {
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
				_CreditsLabel.text = "+" + _CreditsAmount;
				_CreditsLabel.transform.parent.localPosition = GroupPositions[0];
			}
		}
	}
	
	/// <summary>
	/// Keys go in slot 0 when no credits are shown, otherwise in slot 1.
	/// </summary>
	private int KeysAmount{
		get{ return _KeysAmount; }
		set{ 
			_KeysAmount = value;
			if( _KeysAmount <= 0 ) {
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);
			} else {
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
				_KeysLabel.text = "+" + _KeysAmount;
				_KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
			}
		}
	}
	
	private int EggsAmount{
		get{ return _EggsAmount; }
		set{ 
			_EggsAmount = value;
			if( _EggsAmount <= 0 ) {
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
			} else {
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
				_EggsLabel.text = "+" + _EggsAmount;
				_EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
			}
		}
	}
	
	private int PowerupsAmount{
		get{ return _PowerupsAmount; }
		set{ 
			_PowerupsAmount = value; 
			if( _PowerupsAmount <= 0 ) {
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
			} else {			
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
				_PowerupsLabel.text = "+" + _PowerupsAmount;
				_PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}
	
	private int ClubsAmount{
		get{ return _ClubsAmount; }
		set{ 
			_ClubsAmount = value; 
			if( _ClubsAmount <= 0 ) {
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, false);
			} else {			
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, true);
				_ClubsLabel.text = "+" + _ClubsAmount;
				// Clubs come after powerups, so with both shown they take the next slot.
				_ClubsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(4)];
			}
		}
	}
	
	/// <summary>
	/// Counts the groups placed before defaultIndex that have a positive amount, which gives the
	/// slot for the group at defaultIndex. For example, with credits 0, keys 3 and eggs 2, keys get
	/// slot 0 and eggs slot 1. It reads the other amounts as they stand now, so the setters must
	/// run from credits to clubs for the earlier amounts to be current.
	/// </summary>
	private int GetFirstUnoccupiedIndex(int defaultIndex) {
		int newIndex = 0;
		if(CreditsAmount > 0 && 0 < defaultIndex){
			newIndex++;
		}
		if(KeysAmount > 0 && 1 < defaultIndex){
			newIndex++;
		}
		if(EggsAmount > 0 && 2 < defaultIndex){
			newIndex++;
		}
		if(PowerupsAmount > 0 && 3 < defaultIndex){
			newIndex++;
		}
		return newIndex;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Removes the deductions DisplayWindow added, using the amounts still held, then posts
	/// UpdatePlayerStats so the stats display refreshes.
	/// </summary>
	public void CollectButtonPressed() {
		PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	/// <summary>
	/// Each call adds the current credit and key amounts as deductions another time, while
	/// CollectButtonPressed removes them only once.
	/// </summary>
	public void DisplayWindow(){

		PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);
		
		NGUITools.SetActive(Window, true);
	}
}
