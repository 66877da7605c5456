/*
 * Drives the scrapbook screen for the player's current book. It downloads the book image and lays
 * out eight scrap cells, showing only pieces the player owns. It fills three chest scraps with
 * random pieces and refreshes a countdown every 30 frames. setupScrapbook is the setup path,
 * guarded by initialized and settingUp, and CleanUp reruns it when the player's current book
 * changes. Chests report picked pieces through scrapPicked, and the completed-books count decides
 * where the key and credit counters sit.
 */
using UnityEngine;
using pririto.net;
using System.Collections.Generic;
using pririto.storage;

public class Scrapbook : MonoBehaviour {
	public static string URL_ROOT {
		// Searches the scene for the App object on every read and appends a slash to its server
		// URL.
		get { return ((App)Object.FindObjectOfType(typeof(App))).ServerURL + "/"; }
	}
	public const string ASSET_PATH = "system/scrapbooks/";
	public const string FILE_EXTENSTION = ".png";
	public const string FILE_VERSION = "0";
	/// <summary>
	/// Name of the book the screen was built for, compared with the player's current book to detect
	/// a change.
	/// </summary>
	private string current = string.Empty;
	public Scrap[] scraps = new Scrap[8];
	public Scrap[] chestScraps = new Scrap[3];

	ImageRequest _imageRequest;

	bool initialized = false;
	/// <summary>
	/// OnEnable starts setup only when both this and initialized are false.
	/// </summary>
	bool settingUp = false;

	public GameObject treasureButton;

	public GameObject keysGroup;
	public UILabel keysLabel;

	public GameObject creditsGroup;
	public UILabel creditsLabel;

	public UILabel daysLabel;
	public UILabel timestampLabel;

	public UILabel bgAmountLabel;
	public UILabel completedScrapbookLabel;

	public CompletedScrapbooks viewCompletedWindow;
	public GameObject viewCompletedButton;

	public GameObject hideViewCompletedCredits;
	public GameObject hideViewCompletedKeys;
	public GameObject showViewCompletedCredits;
	public GameObject showViewCompletedKeys;

	public List<Chest> chests;
	private int completionValue;

    //frame optimization
    private int frameSkipper = 30; //update every 30 frames
    /// <summary>
    /// Starts at 1 and increments before the check, so the first refresh comes after 29 frames;
    /// after the reset to 0, later refreshes come every 30.
    /// </summary>
    private int currentFrame = 1;

	void Start() {
		// OnEnable runs again here after Unity's own call; initialized stops a second setup, while
		// layout and labels are redone.
		OnEnable();
	}

	void OnEnable () {
		if(settingUp == false) {
			if(!initialized) {
				settingUp = true;
				setupScrapbook();
			}
		}

		// A book change since the last setup forces a rebuild through CleanUp.
		bool keepCleanUp = current != App.DataHandler.getPlayer().GetCurrentScrapbook();
		if(keepCleanUp) { //trigger scrapbook refresh update simple bugfix for closing 'reopening' scrapbook
			CleanUp();
		}

		// With no completed books, the key and credit groups move to the hide anchors and the view
		// button is hidden; otherwise they move to the show anchors.
		if(viewCompletedWindow.getCompletedScrapbooks() < 1) { //HANDLE VIEW COMPLETE BUTTON POSITIONING
			noViewCompleted();
		} else {
			withViewCompleted();
			viewCompletedButton.SetActive(true);
		}
		
		//update the amount the player will get for the next scrapbook.
		this.completionValue = 1000;
		bgAmountLabel.text = this.completionValue.ToString();
		completedScrapbookLabel.text = this.completionValue.ToString();
	}

	public void restoreChests() {
		for(int i = 0; i<chests.Count; i++) {
			chests[i].restoreChest();
		}
	}

	public void CancelChestInvoke() {
		CancelInvoke ();
	}

	private void noViewCompleted() {
		Vector3 pos1 = hideViewCompletedKeys.transform.position;
		Vector3 pos2 = hideViewCompletedCredits.transform.position;

		keysGroup.transform.position = pos1;
		creditsGroup.transform.position = pos2;

		viewCompletedButton.SetActive(false);
	}

	private void withViewCompleted() {
		Vector3 pos1 = showViewCompletedKeys.transform.position;
		Vector3 pos2 = showViewCompletedCredits.transform.position;
		
		keysGroup.transform.position = pos1;
		creditsGroup.transform.position = pos2;

		viewCompletedButton.SetActive(true);
	}

    void Update()
    {
        currentFrame++;
        if(currentFrame % frameSkipper == 0)
        { 
            renderCountdownLabels();
            currentFrame = 0;
        }
    }
    
	private void init(Texture2D texture) {
		// initialize the Scrapbook Scrap images for non-chest.
		for(int i = 1; i <= scraps.Length; ++i) {
			scraps[i-1].init(texture, i, this);
		}

		// initialize the randomized scraps for the chest.
		for(int i = 1; i <= chestScraps.Length; ++i) {
			// Each chest scrap draws its own random index, so two chests can show the same piece.
			var index = RandomSet.singleInRange(1,8);
			chestScraps[i-1].init(texture, index, this);
		}
	}

	private void renderCountdownLabels() {
		// Checked on every refresh, so switching books while the screen is open rebuilds it; an
		// empty book name leaves the labels unchanged.
		if(current != App.DataHandler.getPlayer().GetCurrentScrapbook()) {
			CleanUp();
			return;
		}

		if(current == null || current == string.Empty) {
			return;
		}

		var remaining = App.DataHandler.getPlayer().GetRemainingTimeForScrapbook();

		// Example: 2 days 3 h 5 min 9 s remaining shows 2 in the days label and 3:05:09; hours are
		// not padded, minutes and seconds are padded to two digits.
		daysLabel.text = Mathf.FloorToInt((float)remaining.TotalDays).ToString();
		string hoursString = remaining.Hours.ToString();
		string minutesString = remaining.Minutes < 10 ? "0" + remaining.Minutes.ToString() : remaining.Minutes.ToString();
		string secondsString = remaining.Seconds < 10 ? "0" + remaining.Seconds.ToString() : remaining.Seconds.ToString();
		timestampLabel.text =  hoursString + ":" + minutesString + ":" + secondsString;
	}

	public void renderKeys(string keys) {
		keysLabel.text = keys;
	}

	public void renderCredits(string credits) {
		creditsLabel.text = credits;
	}

	private void CleanUp () {
		// Forces a full rebuild regardless of the OnEnable guards.
		initialized = false;
		settingUp = true;
		setupScrapbook();
	}
	
	private void setupScrapbook() {
		PlayerData player = App.DataHandler.getPlayer();
		current = App.DataHandler.getPlayer().GetCurrentScrapbook();
		var now = current;
		// The treasure button is clickable only when a current book exists; with none, its
		// UIButtonActivate target is hidden and setup stops without marking the screen
		// initialized.
		treasureButton.collider.enabled = !string.IsNullOrEmpty(current);

		if(current == null || current == string.Empty) {
			NGUITools.SetActive(treasureButton.GetComponent<UIButtonActivate>().target, false);
			return;
		}

		renderCountdownLabels();

		var url = URL_ROOT + ASSET_PATH + now + FILE_EXTENSTION;
		var local = now + "v" + FILE_VERSION + ".png";
		// onImageLoaded is passed as the request's callback and reruns init with the delivered
		// texture.
		_imageRequest = new ImageRequest(url, local, onImageLoaded, true);

		// check if image is in local, if not, pop-up error exists by return null.
		if(!ImageRequest.ImageInLocal(local)) {
			// Without the cached file, the error pop-up shows and both flags are cleared so the
			// next OnEnable retries; the parent panel is then closed.
			ErrorPopup.ShowErrorPopup("Connection Failed!","\nConnection is required\n to download Scrapbooks.\nPlease reconnect to internet.");
			initialized = false;
			settingUp = false;
		    NGUITools.SetActive(this.gameObject.transform.parent.gameObject,false);
			return;
		}

		var scrapList = App.DataHandler.getPlayer().GetPlayerScrapsForScrapbook(current);
		for(int i = 0; i < scraps.Length; ++i) {
			// Cell i shows only if piece i+1 is in the player's list, and its alpha is set to 0
			// whether owned or not.
			var containsValue = (scrapList!=null) && scrapList.Contains(i+1);
			scraps[i].gameObject.SetActive(containsValue);
			scraps[i].texture.alpha = 0;
		}

		init(_imageRequest.imageTexture);
		initialized = true;
		settingUp = false;
	}

	public void onImageLoaded(Texture2D textura){
		if(textura != null)
			Debug.Log("textura no nula");

		init(textura);
	}

	public void scrapPicked(Scrap scrap) {
		// show picked image in scrapbook.
		scraps[scrap.scrapIndex-1].gameObject.SetActive(true);
		scraps[scrap.scrapIndex-1].show(true);
	}
}
