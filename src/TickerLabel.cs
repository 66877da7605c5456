using UnityEngine;

/// <summary>
/// Counts a label up to a new value over about 50 frames; decreases jump straight to the target.
/// </summary>
public class TickerLabel : MonoBehaviour {

	private const float NUM_FRAMES = 50;

	private UILabel _uiLabel;
	private int _realValue;
	private float _tickerValue;
	private float _perFrame;

    private bool hasInitialized;
	
	// Use this for initialization
	void Start () 
	{
        Initialize();
	}

	void Initialize()
	{
        if (!hasInitialized)
        {
            _uiLabel = gameObject.GetComponent<UILabel>();
            if (_uiLabel == null)
            {
                _uiLabel = gameObject.AddComponent<UILabel>();
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_realValue > _tickerValue)
		{
			_tickerValue += _perFrame;
			// Clamped so the last step never overshoots the target.
			if(_tickerValue > _realValue)
			{
				_tickerValue = _realValue;
			}	
			_uiLabel.text = Mathf.CeilToInt(_tickerValue).ToString();
		}
		else if(_realValue != _tickerValue)
		{
			_tickerValue = _realValue;	
			_uiLabel.text = Mathf.CeilToInt(_tickerValue).ToString();	
		}		
	}
	
	public string text
	{
		set
		{
			// Starts from the number currently shown; the label text must parse as an int or this
			// throws.
			_tickerValue = (_uiLabel != null && _uiLabel.text != null) ? int.Parse(_uiLabel.text) : 0;
			_realValue = int.Parse(value);
			
			if(_realValue > _tickerValue)
			{
				// Example: showing 100, target 600, gives 500 / 50 = 10 per frame.
				_perFrame = (_realValue - _tickerValue) / NUM_FRAMES;
			}
		}
	}

	/// <summary>
	// Hack, skips ticker animation ie. makes sure it is always in the correct state so that
	// the player never sees it increasing after a few seconds of being on the screen.  
	/// </summary>
	public void skip()
	{		
		// Ensures the label exists when skip runs before Start.
		Initialize();

		_tickerValue = _realValue;
		_uiLabel.text = Mathf.CeilToInt(_tickerValue).ToString();
	}
}
