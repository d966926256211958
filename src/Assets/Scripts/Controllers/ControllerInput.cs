/*
 * Each frame reads one pointer (the first touch, or mouse button 0 when touch mode is off) into
 * static fields that any script can read without a reference. It then casts a ray from the GUI
 * camera through that point onto the GUI layer and notifies the MGUIButton it hits. Update runs
 * the input step before UpdateMGUI, so the ray uses this frame's position. Both input paths start
 * with Clear, so Push, Pushing and PushEnd hold only for the frame in which they were set.
 */
using UnityEngine;

// класс обработки ввода мыши и тача в 3Д мире
public class ControllerInput : MonoBehaviour
{
	//===========================================================
	private static bool _pushEnd;
	private static bool _pushing;
	private static bool _push;
	private static bool _pickInMGUI;
	private static bool _isMGUIContact;
	private static bool _anyClick;
	private static Vector3 _position;

	//===========================================================
	public static bool Pushing { get { return _pushing; } }
	public static bool Push { get { return _push; } }
	public static bool PushEnd { get { return _pushEnd; } }
	public static Vector3 Position { get { return _position; } }
	public static bool PickInMGUI { get { return _pickInMGUI; } }
	public static bool IsMGUIContact { get { return _isMGUIContact; } }
	public static bool AnyKey { get { return _anyClick; } }
	/// <summary>
	/// This is hard-wired to true, so Update always takes the touch path, and MouseCikl and the
	/// CursorOnButton call are never reached.
	/// </summary>
	public static bool TouchMode { get { return true; } }

	//===========================================================
	private Camera cam;
	private int maskGUI;
	private MGUIButton oldButton;
	private RaycastHit hit; // класс контакта с объектом
	private Ray ray;
	private Touch touch; // текущий тач
	private bool touchTrue; // есть ли новые тачи

	//===========================================================
	public static void Clear()
	{
		_anyClick = _isMGUIContact = _pickInMGUI = _push = _pushing = _pushEnd = false;
		// An x of -100 puts the pointer left of the screen's left edge, outside every on-screen
		// button.
		_position = new Vector3(-100, 0, -100);
	}

	//===========================================================
	protected virtual void Awake()
	{
		Clear();
		useGUILayout = false;
		//===========================================================
		cam = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		maskGUI = 1 << LayerMask.NameToLayer("GUI");
	}

	//===========================================================
	private void Update()
	{
		if (TouchMode == false)
		{
			MouseCikl();
			_anyClick = Input.anyKey;
		}
		//-------------------------------------------------------
		else // если режим тачей
		{
			TouchCikl();
			// TouchReturnClick has already cleared _anyClick, so it ends up equal to touchTrue.
			if (touchTrue) _anyClick = touchTrue;
		}

		UpdateMGUI();
	}

	//===========================================================
	private void OnDestroy()
	{
		Clear();
	}

	// обновление MGUI на 3Д палубе
	private MGUIButton button;
	private void UpdateMGUI()
	{
		// проерка на нажатие 3Д кнопок
		ray = cam.ScreenPointToRay(_position);
		_isMGUIContact = false;
		if (Physics.Raycast(ray, out hit, 1000, maskGUI))
		{
			button = hit.transform.GetComponent<MGUIButton>();

			if (button != null)
			{
				// oldButton is kept through frames with no button hit, so leaving one button and
				// coming back to it still counts as the same button.
				if (oldButton == button) _pickInMGUI = true;
				else _pickInMGUI = false;

				button.PushOnButton();
				button.PickingOfButton();
				if (TouchMode == false) button.CursorOnButton();

				oldButton = button;
			}

			// This is set for any GUI-layer hit, even an object without an MGUIButton.
			_isMGUIContact = true;
		}  // касание с объектом
	}

	//===========================================================
	// движение мыши
	private void MouseCikl()
	{
		MouseReturnClick();
	}

	// обработка мыши с сериями нажатия
	private void MouseReturnClick()
	{
		Clear();

		// кобработка нажатий и перемещений
		_position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) _push = true;
		if (Input.GetMouseButtonUp(0)) _pushEnd = true;
		if (Input.GetMouseButton(0)) _pushing = true;
	}

	//===========================================================
	private void TouchCikl()
	{
		touchTrue = false;
		if (Input.touches.Length >= 1)
		{
			touchTrue = true;
			// Only the first touch is read; other fingers are ignored.
			touch = Input.touches[0];
		}

		TouchReturnClick();
	}

	// обработка тача с сериями нажатия
	private void TouchReturnClick()
	{
		Clear();
		if (touchTrue)
		{
			_position = touch.position;
			if (touch.phase == TouchPhase.Began) _push = true;
			if (touch.phase == TouchPhase.Ended) _pushEnd = true;
			// The Began frame sets only Push, not Pushing, whereas on the mouse path
			// GetMouseButton is also true on the press frame.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) _pushing = true;
		}
	}
}
