/*
 * A scrapbook treasure chest that spends one key when clicked and reveals a random scrap piece. It
 * either adds the piece to the current scrapbook or sells a duplicate back for credits. A list
 * holding 8 entries after the pick pays 1000 credits and queues a completion pop-up. After a
 * click, this chest and its two siblings are scheduled to restore 3.7 seconds later. The static
 * opening flag blocks another opening meanwhile, and currentState lets a pending pop-up reappear
 * when the object is re-enabled.
 */
using UnityEngine;
using System.Collections;
using pririto.storage;

public class Chest : MonoBehaviour {
	public enum STATES{
		idle = 0,
		showSell = 1,
		showComplete = 2
	}

	//states
	private STATES currentState = STATES.idle;

	//scrap
	public Scrap scrap;

	//pop-up panels
	public GameObject completePopUp;
	public GameObject popUp;

	//pop-up labels
	public UILabel completePopUpLabel;
	public UILabel popUpLabel;

	//other chests
	public Chest otherChest1;
	public Chest otherChest2;

	//animation
	public UITweener chestTween;

	public GameObject chestSlider;

	public ParticleSystem smoke;
	public ParticleSystem sparkles;

	//flags
	public static bool opening = false;
	/// <summary>
	/// Lets restoreChest act once per click; OnClick sets it on all three chests and restoreChest
	/// clears it.
	/// </summary>
	public bool ready = true;

	public void show(bool forward) {
		if(opening) {
			return;
		}

		opening = true;

		chestTween.Play(forward); //play tween
		smoke.Play();
		sparkles.Play();

		NGUITools.SetActive(scrap.gameObject, true); //activate showing scrap
		scrap.show(forward);

		this.otherChest1.disableClick();//disable other chest (optimization)
		this.otherChest2.disableClick();
	}

	//called when this gameobject enabled
	//currentstate to trigger sellback pop-up
	void OnEnable() {
		// Idle re-enables the collider and plays the chest tween backwards, showSell shows the
		// sellback pop-up at once, and showComplete waits 3 seconds before the completion pop-up.
		switch(currentState) {
		case STATES.idle:
			this.collider.enabled=true;
			this.chestTween.Play(false);
			break;
		case STATES.showSell:
			this.ShowSellbackPopup();
			break;
		case STATES.showComplete:
			this.Invoke("showCompletePopup", 3.0f);
			break;
		}
	}

	public void disableClick() {
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(scrap.gameObject, false);
	}

	public void enableClick() {
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(scrap.gameObject, true);
		this.collider.enabled = true;
	}

	/// <summary>
	/// Coroutine form of ShowSellbackPopup that waits waitingTime seconds before showing the pop-up
	/// and returning to idle.
	/// </summary>
	public IEnumerator showSellbackPopup(float waitingTime) {
		yield return new WaitForSeconds(waitingTime);
		NGUITools.SetActive(popUp, true);
		this.currentState = STATES.idle;
	}

	private void ShowSellbackPopup() {
		NGUITools.SetActive(popUp, true);
		this.currentState = STATES.idle;
	}

	public void showCompletePopup() {
		NGUITools.SetActive(completePopUp, true);
		this.currentState = STATES.idle;
	}

	public void OnClick() {
        // The random scrap index is set before the key check, so it changes even when the player
        // has no keys.
        scrap.setIndex(RandomSet.singleInRange(1,8));
        
		PlayerData player = App.DataHandler.getPlayer();
		// Opening costs one key, saved at once; with no keys the purchase window for keys opens
		// and nothing else happens.
		if(player.keys>0){
			player.keys--;
			player.saveState();
			App.Tracker.track(Events.SCRAPBOOKS_OPEN_CHESTS, "ScrapbookChestOpened");
			App.Tracker.track(Events.KEY_USED, "Amount", 1);
		}else{
			App.Tracker.track(Events.SCRAPBOOKS_OUT_OF_KEYS, "ScrapbookOutOfKeys");
			GeneralPurchaseWindow.Instance.ShowBuyWindow("keys");
			return;
		}
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        
		string current = App.DataHandler.getPlayer().GetCurrentScrapbook();

		System.Collections.IList list = null;

		if(player.Scrapbooks.ContainsKey(current)) {
			list = player.Scrapbooks[current]["scraps"] as System.Collections.IList;
		}

		// A piece already in the current scrapbook's scrap list is a duplicate; a missing
		// scrapbook entry counts as not owned.
		bool containsValue = (list!=null) && list.Contains(scrap.scrapIndex);

		show(true);

		if(!containsValue) {
			scrap.pickScrap();

			// Checked after pickScrap, so a list holding 8 entries here pays the 1000-credit
			// completion reward, shown after 3 seconds.
			if(list!=null && list.Count==8) {
				var payback = 1000;
				player.AddCredits(payback);
				player.saveState();
				completePopUpLabel.text = payback.ToString();
				currentState = STATES.showComplete;
				Invoke("showCompletePopup", 3.0f);
				NotificationCenter.DefaultCenter.PostNotification(this, "DoEnableButtonCheck");
				App.Tracker.track(Events.SCRAPBOOK_CREDITS_WIN, "Amount",  payback);
			} else {
				currentState = STATES.idle;
				App.Tracker.track(Events.SCRAPBOOKS_PIECE_WON, "ScrapPieceWon");
			}
		} else {
			// Random.Range on ints excludes the max, so 1..17 plus 26 gives 27..43, times 5 is 135
			// to 215 credits, doubled to 270..430 while the special is active.
			var payback = ((UnityEngine.Random.Range(1,18)+26)*5);
			if(SpecialsManager.IsActive("2x_Scrapbook_Payback"))
				payback *= 2;
			player.AddCredits(payback);
			player.saveState();
			popUpLabel.text = payback.ToString();

			currentState = STATES.showSell;
			this.ShowSellbackPopup();
			NotificationCenter.DefaultCenter.PostNotification(this, "DoEnableButtonCheck");
			App.Tracker.track(Events.SCRAPBOOK_CREDITS_SELLBACK, "Amount",  payback);
		}

		// The 3.7-second restore comes after the 3-second completion pop-up delay; setting ready
		// on each chest lets its restoreChest call go through.
		Invoke("restoreChest", 3.7f);
		otherChest1.Invoke("restoreChest", 3.7f);
		otherChest2.Invoke("restoreChest", 3.7f);
		ready = true;
		otherChest1.ready = true;
		otherChest2.ready = true;

		//disable click on chest, just show timer
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(chestSlider, true);
        
		sparkles.Play();
	}

	public void restoreChest() {

		// Acts once per click because ready is cleared here; it reactivates the chest and its
		// scrap, releases the shared opening flag and hides the slider.
		if(ready) {
          NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
            
			if(gameObject.activeSelf==false) {
				NGUITools.SetActive(gameObject, true);
			}
			enableClick();
			opening = false;
			ready = false;

			NGUITools.SetActive(chestSlider, false);
		}
	}
}
