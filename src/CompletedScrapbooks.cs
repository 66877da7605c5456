/*
 * Pages through the player's completed scrapbooks, those whose scrap list holds at least 8 pieces.
 * It shows one downloaded image at a time, with back and forward arrows and labels for the current
 * page and the total. Each page change starts a new image request. Update copies the texture into
 * the UITexture once that request completes, and renderedScrapbookIndex records which page is
 * already shown. getCompletedScrapbooks can be called before Awake and runs it on demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using pririto.net;

public class CompletedScrapbooks : MonoBehaviour {
	public UITexture scrapbookTexture;
	public UIButton  backButton;
	public UIButton  forwardButton;
	public UILabel   currentLabel;
	public UILabel   totalLabel;

	private List<string> completedScrapbooks;
	private int completedScrapbookIndex = 0;
	private int renderedScrapbookIndex = -1;
	private ImageRequest _imageRequest;
	private bool initialized = false;

	/// <summary>
	/// Runs Awake first if it has not run, so Scrapbook.OnEnable gets a count even before this
	/// window has been activated.
	/// </summary>
	public int getCompletedScrapbooks () {
		if(!initialized) {
			Awake();
		}
		if (completedScrapbooks == null) {
			return 0;
		}
		return completedScrapbooks.Count;
	}

	void Awake () {
		var player = App.DataHandler.getPlayer();
		completedScrapbooks = new List<string>();
		var sbooks = player.Scrapbooks;
		foreach( KeyValuePair<string,Dictionary<string, object>> s in sbooks) {
			// Each scrapbook entry is expected to hold a scraps list; 8 or more entries marks the
			// book as completed.
			if((s.Value["scraps"] as System.Collections.IList).Count >= 8) {
				completedScrapbooks.Add(s.Key);
			}
		}

		if(completedScrapbooks.Count>0){
		setupCompletedScrapbook(completedScrapbooks[completedScrapbookIndex]);
		}
		bindArrowButtons();
	    renderLabels();
	    initialized = true;
	}

	void Update () {
		// Work happens only while the shown page lags the selected one; once the texture is
		// applied the indices match and later frames do nothing.
		if(renderedScrapbookIndex != completedScrapbookIndex) {
			
			if(_imageRequest !=null &&_imageRequest.completed) {
				renderedScrapbookIndex = completedScrapbookIndex;
				scrapbookTexture.mainTexture = _imageRequest.imageTexture;
			}
		}
	}

	private void setupCompletedScrapbook (string current) {
		// download from the same .png file as the Scrapbook...
		var url = Scrapbook.URL_ROOT + "system/scrapbooks/" + current + ".png";
		// Same URL and local file name that Scrapbook builds for a book: name plus v, version 0
		// and .png.
		var key = current + "v0.png";
		_imageRequest = new pririto.net.ImageRequest(url, key, onImageLoaded, true);
	}

	public void onImageLoaded(Texture2D textura){
		if(textura != null)
			Debug.Log("textura no nula");

		// A late answer for a book paged away from is not the current request's, so it is dropped.
		if(_imageRequest.completed && _imageRequest.imageTexture == textura)
			scrapbookTexture.mainTexture = textura;
	}

	private void bindArrowButtons () {
		// Back shows only past the first page and forward only before the last; with one book both
		// are hidden.
		NGUITools.SetActive(backButton.gameObject, (completedScrapbookIndex > 0));
		NGUITools.SetActive(forwardButton.gameObject, (completedScrapbookIndex < completedScrapbooks.Count-1));
		bindButton(backButton, "backButtonClickHandler");
		bindButton(forwardButton,"forwardButtonClickHandler");
	}

	private void bindButton(UIButton button, string methodName) {
		var buttonMessage = button.gameObject.GetComponent<UIButtonMessage>();
		if(buttonMessage == null) {
			buttonMessage = button.gameObject.AddComponent<UIButtonMessage>();
		}
		buttonMessage.target = gameObject;
		buttonMessage.functionName = methodName;
	}

	void renderLabels () {
		currentLabel.text = (completedScrapbookIndex+1).ToString();
		totalLabel.text = completedScrapbooks.Count.ToString();
	}

	void backButtonClickHandler () {
		completedScrapbookIndex--;
		// Clamped to 0, so a click on the first page reloads that page.
		completedScrapbookIndex = Mathf.Max(completedScrapbookIndex, 0);
		setupCompletedScrapbook(completedScrapbooks[completedScrapbookIndex]);
		bindArrowButtons();
		renderLabels();
	}

	void forwardButtonClickHandler () {
		completedScrapbookIndex++;
		completedScrapbookIndex = Mathf.Min(completedScrapbookIndex, completedScrapbooks.Count-1);
		setupCompletedScrapbook(completedScrapbooks[completedScrapbookIndex]);
		bindArrowButtons();
		renderLabels();
	}
}
