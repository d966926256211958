/*
 * Profile picker with ten slots. Clicking a slot selects it and, in OnGUI, turns its label into a
 * text field for a name; Ok then renames, activates or creates the profile for that slot.
 * UpdateLines runs every frame and uses the names array to set which remove buttons are blocked,
 * which slots show a create label and which are marked. IMGUI labels are drawn at screen rects
 * computed once in Start from the button positions.
 */
using UnityEngine;

public class PanelProfile : MGUIPanel
{
	const int MAX_NAME_LENGTH = 14;
	public GUIStyle guiStyle;
	/// <summary>
	/// Set after a slot click; switches OnGUI to edit mode and lets ClickOk act.
	/// </summary>
	bool isClick = false;
	string enterName = null;
	public MGUIButton[] buttonsRemove = null;
	public MGUIButton[] buttonsPlayer = null;
	public Renderer[] buttonsSelections = null;
	public Renderer[] textsCreate = null;
	public GameObject prefPanelProfileRemove = null;
	
	Rect[] namesPos = new Rect[10];
	string[] names = new string[10];
	/// <summary>
	/// Slot being edited; -1 before any click.
	/// </summary>
	int clickOnID = -1;

	protected override void Start()
	{
		base.Start();
		//subsribe
		for (int i = 0; i < buttonsPlayer.Length; i++)
		{
			buttonsPlayer[i].eventPushOnButton += ClickButtomSelect;
		}
		for (int i = 0; i < buttonsRemove.Length; i++)
		{
			buttonsRemove[i].eventPushOnButton += ClickButtomRemove;
		}
		buttons[0].eventPushOnButton += CloseDefault;
		buttons[1].eventPushOnButton += ClickOk;
		//init font name size
		float fontSize = Display.GetRectForResolutionNew(buttonsPlayer[0].transform.position, 2.9f, 0.2f).width / 17.0f; //17 - количество букв, которые должны попасть в строку
		// The pixel font size follows the screen width of the first name rect, so it scales with
		// resolution.
		guiStyle.fontSize = Mathf.RoundToInt(fontSize);
		//init labels pos
		for (int i = 0; i < buttonsPlayer.Length; i++)
		{
			namesPos[i] = Display.GetRectForResolutionNew(buttonsPlayer[i].transform.position, 2.9f, 0.2f);
		}
		names = Profile.GetNames();
		ShowTicProf(Profile.ActiveProfile);
		UpdateLines();
		useGUILayout = true;
	}

	protected override void Update()
	{
		base.Update();
		UpdateLines();
	}

	void ClickButtomSelect(MGUIButton b)
	{
		isClick = true;
		clickOnID = b.ButtonID;
		// Editing starts from the slot's current name.
		enterName = names[clickOnID];
		ShowTicProf(clickOnID);
	}

	void ClickButtomRemove(MGUIButton b)
	{
		MGUIPanelLoader.LoadPanel(MGUIPanels.ProfileRemove, true, b.ButtonID);
		CloseDefault(null);
	}

	void ClickOk(MGUIButton b)
	{
		// For an existing profile a changed, valid name is saved first; then a valid name
		// activates that profile or creates one in an empty slot. An invalid name on an empty slot
		// creates nothing, and the panel closes in every case.
		if (isClick)
		{
			if (Profile.PlayerIs(clickOnID))
			{
				if (enterName != Profile.GetName(clickOnID) && Profile.NameCorrect(enterName))
				{
					Profile.NameRename(clickOnID, enterName);
				}
			}
			if (Profile.NameCorrect(enterName))
			{
				if (Profile.PlayerIs(clickOnID))
				{
					Profile.ActiveProfile = clickOnID;
				}
				else
				{
					Profile.CreatePlayer(enterName, clickOnID);
				}
			}
		}
		CloseDefault(null);
	}

	void OnGUI()
	{
		for (int i = 0; i < namesPos.Length; i++)
		{
			if (!isClick && names[i] != string.Empty)
			{
				GUI.Box(namesPos[i], names[i], guiStyle);
			}
			if (isClick && i != clickOnID && names[i] != string.Empty)
			{
				GUI.Box(namesPos[i], names[i], guiStyle);
			}
			if (isClick && i == clickOnID)
			{
				//remove "enter" simbol
				if (Event.current.character == '\n')
				{
					Event.current.character = '\0';
				}
				GUI.SetNextControlName("MyTextField");
				// Input is capped at MAX_NAME_LENGTH and trimmed every frame, so leading or
				// trailing spaces never remain in enterName.
				enterName = GUI.TextField(namesPos[i], enterName, MAX_NAME_LENGTH, guiStyle).Trim();
				// Focus is forced every frame, so typing goes to the field without a click.
				GUI.FocusControl("MyTextField");
			}
		}
	}

	protected override void CloseDefault(MGUIButton button)
	{
		base.CloseDefault(button);
	}

	public static void LoadPanel(GameObject prefPanel)
	{
		GameObject go = Instantiate(prefPanel);
		//slide to panel
		go.transform.parent = Camera.main.transform;
		// Setting the parent keeps the world transform, so the prefab's local position, rotation
		// and scale are copied afterwards to place the panel relative to the main camera.
		go.transform.localPosition = prefPanel.transform.localPosition;
		go.transform.localEulerAngles = prefPanel.transform.localEulerAngles;
		go.transform.localScale = prefPanel.transform.localScale;
	}

	void ShowTicProf(int nom)
	{
		for (int i = 0; i < buttonsSelections.Length; i++)
		{
			// Only the selection mark of slot nom is shown; -1 hides them all.
			buttonsSelections[i].enabled = i == nom;
		}
	}

	void UpdateLines()
	{
		int profileCount = 0;
		for (int i = 0; i < names.Length; i++)
		{
			textsCreate[i].enabled = false;
			if (names[i] != string.Empty)
			{
				profileCount++;
				buttonsRemove[i].BlockButton = false;
				buttonsPlayer[i].ChickPoint = false;
			}
			else
			{
				// An empty slot can't be removed and is marked, except the slot currently being
				// named.
				buttonsRemove[i].BlockButton = true;
				buttonsPlayer[i].ChickPoint = true;
				if (i != clickOnID)//create new
				{
					textsCreate[i].enabled = true;
				}
				if (isClick && i == clickOnID)//enter new name
				{
					buttonsPlayer[i].ChickPoint = false;
				}
			}
		}
		// With one profile or none, every remove button is blocked, so the last profile can't be
		// removed from here.
		if (profileCount <= 1)
		{
			for (int i = 0; i < buttonsRemove.Length; i++)
			{
				buttonsRemove[i].BlockButton = true;
			}
		}
	}
}
