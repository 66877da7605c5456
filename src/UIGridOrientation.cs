/*
 * Switches a grid, its clipping panel and an optional drag panel between portrait and landscape
 * settings. It applies the current layout in Start and again on every OnLayoutChanged event from
 * UISavedLayoutsManager, unsubscribing in OnDestroy. Each enable can also reset the drag panel's
 * scroll position at the end of that frame.
 */
using UnityEngine;
using System.Collections;

public class UIGridOrientation : MonoBehaviour {

	public UIGrid.Arrangement portraitView = UIGrid.Arrangement.Vertical;
	public UIGrid.Arrangement landscapeView;
	public UIGrid grid;
	public UIDraggablePanel dragPanel;
	public Vector3 dragScalePortrait = Vector3.up;
	public Vector3 dragScaleLandscape = Vector3.right;
	public UIPanel panel;
	public Vector4 panelClipPosLandscape = Vector4.zero;
	public Vector4 panelClipPosPortait = Vector4.zero;
	public float widthPortrait = 0f;
	public float heightPortrait = 0f;
	public float widthLandscape = 0f;
	public float heightLandscape = 0f;
	public bool autoResetPositionOnDragPanel = true;
	private UISavedLayoutsManager manager;

	private void Start(){

		manager = UISavedLayoutsManager.Instance;
		manager.OnLayoutChanged += OnLayoutChange;
		OnLayoutChange ();
	}

	private void OnDestroy(){
		if (manager != null) manager.OnLayoutChanged -= OnLayoutChange;
	}

	private void OnEnable() {
		if (autoResetPositionOnDragPanel)
		{
			StartCoroutine (WaitAndReset ());	
		}
	}

	IEnumerator WaitAndReset()
	{
		yield return new WaitForEndOfFrame();
		dragPanel.ResetPosition ();	
	}

	private void OnLayoutChange(){

		if (dragPanel != null)
		{
			// Any layout type other than Portrait takes the landscape values; a drag scale of up
			// limits dragging to the vertical axis, and right to the horizontal.
			dragPanel.scale = UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Portrait ? dragScalePortrait : dragScaleLandscape;	
		}
		grid.arrangement = UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Portrait ? portraitView : landscapeView;
		grid.cellWidth = UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Portrait ? widthPortrait : widthLandscape;
		grid.cellHeight = UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Portrait ? heightPortrait : heightLandscape;
		panel.clipRange = UISavedLayoutsManager.Instance.currentLayoutType == UISavedLayoutType.Portrait ? panelClipPosPortait : panelClipPosLandscape;
		// With the new cell size and arrangement set, the grid is laid out at once and flagged for
		// another reposition, then the drag panel is reset to fit the new contents.
		grid.Reposition ();
        grid.repositionNow = true;
		if (dragPanel != null)
		{
			dragPanel.ResetPosition ();
		}
	}
}
