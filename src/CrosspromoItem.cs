/*
 * Shows one cross-promotion tile cut from a texture shared by all tiles and laid out in rows of
 * ROW_LENGTH cells. init turns the item index into a UV rect. ClickedPromo runs the callback, then
 * opens the item's "android" URL.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrosspromoItem : MonoBehaviour {
	public static int ROW_LENGTH = 4;

	private string _tag;
	private Dictionary<string, string> _urls;

	private System.Action _callback;
	public UILabel label;

	public UITexture uiTexture;

	private Texture2D _texture;
	private int _index;

	private float _positionX;
	private float _positionY;
	private float _xPercentage;
	private float _yPercentage;

	public void init(string tag, int index, int totalRows, Texture2D  texture, Dictionary<string, string> urls, System.Action clickCallback){
		this._tag = tag;
		this._texture = texture;
		this._index = index;
		this._urls = urls;
		this._callback = clickCallback;

		label.text = this._tag;

		// Index 5 gives column 1 and row 1. With 2 rows, that is the rect (0.25, 0, 0.25, 0.5).
		int column = index % ROW_LENGTH;
		int row = index / ROW_LENGTH;

		// percentage of each item in U coordinates
		this._xPercentage = 1.0f / ROW_LENGTH;
		this._yPercentage = 1.0f / totalRows;

		// starting U and V coordinates
		this._positionX = _xPercentage * column;
		// V counts up from the bottom, so row 0 takes the top strip.
		this._positionY = 1.0f - _yPercentage * (row + 1);

		// set up the UV rect itself
		Rect textureUVRect = new Rect (this._positionX, this._positionY, this._xPercentage, this._yPercentage);

		uiTexture.mainTexture = texture;
		uiTexture.uvRect = textureUVRect;

	}

	public void ClickedPromo(){
		if (this._callback != null) {
			this._callback();
		}
		string platform = "android";
		// urls needs an "android" key, or the dictionary indexer throws.
		string url = this._urls [platform];

		Application.OpenURL(url);
	}



}
