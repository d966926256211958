/*
 * Creates GUI panel prefabs from prefPanels by MGUIPanels index and parents them under the
 * CameraGUI camera with the prefab's local transform. It remembers the previous and current panel
 * ids so OpenOldPanel can reload the previous one. Its static methods work through _this, the last
 * instance to run Awake, which OnDestroy clears.
 */
using UnityEngine;

public class MGUIPanelLoader : MonoBehaviour
{
	public MGUIPanels[] panelsForPref;
	public GameObject[] prefPanels;
	private static MGUIPanelLoader _this;
	private MGUIPanels oldPanel;
	private MGUIPanels ticPanel;
	Transform guiCamera;


	private void Awake ()
	{
		guiCamera = GameObject.FindGameObjectWithTag ("CameraGUI").transform;
		useGUILayout=false;
		_this = this;
	}
	
	private void OnDestroy ()
	{
		_this = null;
	}
	
	public static GameObject LoadPanel (MGUIPanels panel)
	{
		return LoadPanel (panel, false, 0);
	}

	public static GameObject LoadPanel (MGUIPanels panel, bool openOldPanel)
	{
		return LoadPanel (panel, openOldPanel, 0);
	}
	
	public static GameObject LoadPanel (MGUIPanels panel, bool openOldPanel, int param)
	{
		// The panel shown before this call becomes the one OpenOldPanel will reload.
		_this.oldPanel = _this.ticPanel;
		GameObject pref=_this.prefPanels[(int)panel];
		GameObject PanelLoad =GameObject.Instantiate(pref);  

		MGUIPanel _panel = PanelLoad.GetComponent<MGUIPanel> ();
		if (_panel != null) {
			_panel.openOldPanel = openOldPanel;
			_panel.param = param;
		}
		
		PanelLoad.transform.parent = _this.guiCamera;
		PanelLoad.transform.localPosition = pref.transform.localPosition;
		PanelLoad.transform.localScale =pref.transform.localScale;
		PanelLoad.transform.localEulerAngles = pref.transform.localEulerAngles;

		_this.ticPanel = panel;
		
		return PanelLoad;
	}
	
	public static void OpenOldPanel ()
	{
		LoadPanel (_this.oldPanel);
	}


}
