/*
 * One scrapbook piece. It shows one cell of the book image by setting the texture's UV rect from
 * the static x and y tables. When picked, it records the piece in player data and tells its
 * Scrapbook to reveal it.
 */
using UnityEngine;
using pririto.storage;

public class Scrap : MonoBehaviour {
	/// <summary>
	/// Indices 1 to 4 are the top row (y .5) and 5 to 8 the bottom row (y 0), each a quarter wide;
	/// index 3 gives rect (.5, .5, .25, .5).
	/// </summary>
	public static float[] x = {0, 0, .25f,  .5f, .75f, 0, .25f,  .5f, .75f} ;
	public static float[] y = {0,.5f,  .5f,  .5f,  .5f, 0,    0,    0,   0};
	public static float width = .25f;
	public static float height = .5f;

	public UITexture texture;
	public UITweener scrapPiece;

	public ParticleSystem smoke;

	public bool isChestPiece;

    private Scrapbook _scrapbook;
    private int _scrapIndex;
    
    public int scrapIndex {
        get { return _scrapIndex; }
	}


	public void init(Texture2D t, int index, Scrapbook scrapbook) {
		_scrapbook = scrapbook;
		texture.mainTexture = t;
		setIndex(index);
	}

	public void setIndex(int index) {
		_scrapIndex = index;
		Rect rect = new Rect(x[index], y[index], width, height);
		texture.uvRect = rect;
	}

	public void show(bool forward) {
		smoke.Play();

		if(isChestPiece) {
			this.scrapPiece.Reset();
			scrapPiece.Play(true);
		}
	}

	public void pickScrap() {
		// find the player to modify.
		PlayerData player = App.DataHandler.getPlayer();

		// which is the current scrapbook being played?
		string current = App.DataHandler.getPlayer().GetCurrentScrapbook();
		player.addScrapPiece(current, scrapIndex);

        player.saveState();
		_scrapbook.scrapPicked(this);
	}


}
