/*
 * Draws a full-screen debug panel, while activate is true, that lists every tracker in
 * App.Tracker.Trackers with its event names and counts. Awake sets up the text and background
 * styles once. OnGUI then lays out a header with a close button, and LogEvents draws one block per
 * tracker with a Clear button and that tracker's EventCounter entries. The X button sets activate
 * to false, so the panel stays hidden until something sets it again.
 */
using UnityEngine;

public class AuditTracker : MonoBehaviour 
{
	public bool activate;
	/// <summary>
	/// This is recomputed on every OnGUI pass, so the panel follows changes in screen size; the
	/// value set in Awake is only a starting point.
	/// </summary>
	private Rect areaRect;
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle listStyle = new GUIStyle();
	private GUIStyle counterStyle = new GUIStyle();
	/// <summary>
	/// Every block and row shares this style. GUI.color tints its texture, so the code sets black
	/// before each Begin call and switches to white or green before drawing contents.
	/// </summary>
	private GUIStyle backgroundStyle = new GUIStyle();
	private Vector2 scrollPosition0 = Vector2.zero;
	private Vector2 scrollPosition1 = Vector2.zero;
	private Vector2 scrollPosition2 = Vector2.zero;
	private Vector2 scrollPosition3 = Vector2.zero;
	
	public GUISkin guiskin;

	void Awake () 
	{
		areaRect = new Rect(10, 10, Screen.width - 20, Screen.height - 20);
		labelStyle.alignment = TextAnchor.UpperCenter;
		labelStyle.normal.textColor = Color.green;
		listStyle.fontSize = 20;
		listStyle.alignment = TextAnchor.MiddleLeft;
		listStyle.normal.textColor = Color.white;
		counterStyle.alignment = TextAnchor.MiddleRight;
		counterStyle.fontSize = 20;
		counterStyle.normal.textColor = Color.white;
		backgroundStyle.normal.background = new Texture2D(Screen.width - 20, Screen.height - 20);
	}

	void Start() 
	{
	}
	
	void OnGUI() 
	{
		if(!activate){
			return;
		}
		
		GUI.skin = guiskin;
		areaRect.Set(10, 10, Screen.width - 20, Screen.height - 20);

		GUI.color = Color.black;
		GUILayout.BeginArea(areaRect);

		GUILayout.BeginHorizontal(backgroundStyle);
		GUI.color = Color.white;	
		if (GUILayout.Button("X", GUILayout.Width(70), GUILayout.Height(70))){
			activate = false;
		}

		GUILayout.Label("Audit Tracking Events:", labelStyle);
		GUILayout.EndHorizontal();

		GUI.color = Color.black;
		GUILayout.BeginHorizontal(backgroundStyle);
		
		LogEvents();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
	}
	
	private void LogEvents() 
	{
		System.Collections.Generic.List<Tracker> trackers = App.Tracker.Trackers;
		for (int tracker = 0; tracker < trackers.Count; tracker++) 
		{
			GUI.color = Color.black;
			GUILayout.BeginVertical(backgroundStyle);

			GUI.color = Color.black;
			GUILayout.BeginHorizontal(backgroundStyle);
			GUI.color = Color.white;	
			GUILayout.Label(trackers[tracker].GetType().ToString());
			
			if (GUILayout.Button("Clear", GUILayout.MinHeight(60), GUILayout.MinWidth(70))) 
			{
				trackers[tracker].ClearCounters();
			}
			GUILayout.EndHorizontal();
			GUI.color = Color.white;

			// Scroll positions are kept for the first four trackers only; the rest are listed without
			// a scroll view.
			switch (tracker) 
			{
				case 0: scrollPosition0 = GUILayout.BeginScrollView(scrollPosition0); break;
				case 1: scrollPosition1 = GUILayout.BeginScrollView(scrollPosition1); break;
				case 2: scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2); break;
				case 3: scrollPosition3 = GUILayout.BeginScrollView(scrollPosition3); break;
			}

			System.Collections.Generic.Dictionary<string, int> eventCounter = trackers[tracker].EventCounter;

			foreach (System.Collections.Generic.KeyValuePair<string, int> pair in eventCounter) 
			{
				GUI.color = Color.black;
				GUILayout.BeginHorizontal(backgroundStyle);
				GUI.color = Color.green;	
				// Counts above zero show in green and zero counts in white; for example, a key
				// with value 3 is green and one with value 0 is white.
				if (pair.Value == 0) 
				{
					GUI.color = Color.white;
				}
				GUILayout.Label(pair.Key, listStyle);
				GUILayout.Label(pair.Value.ToString(), counterStyle);
				GUILayout.EndHorizontal();
			}
			// This must match the switch above: only trackers 0 to 3 opened a scroll view, so
			// closing one for a later tracker would unbalance the layout groups.
			if (tracker < 4) 
			{
				GUILayout.EndScrollView();
			}
			GUILayout.EndVertical();
		}
	}
}
