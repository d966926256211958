/*
 * Makes a mesh object act as a GUI button. It raises events for push, pick, cursor enter and
 * cursor leave, swaps meshes for the hover, block and check-point states, and can scale up while
 * hovered. Input code calls CursorOnButton, PushOnButton and PickingOfButton. The static
 * oldPushButton remembers the last hovered button, so in Update a button sends CursorOutButton
 * when another button takes the cursor or when ControllerInput.PickInMGUI is off. Blocking
 * suppresses the hover effects and most events, but not eventPushOnButtonOverBlock.
 */
using UnityEngine;
public delegate void EventHandlerMGUIButton(MGUIButton but);
public delegate void EventHandlerMGUIButtonFloat(MGUIButton but, float val);

public class MGUIButton : MonoBehaviour
{
	public enum BlockEffect
	{
		None,
		Hide,
		NewMesh
	}

	/// <summary>
	/// Shared by all buttons, so only the most recently hovered one keeps its hover state.
	/// </summary>
	private static MGUIButton oldPushButton;

	private bool onButton;

	public event EventHandlerMGUIButton eventPushOnButton;
	public event EventHandlerMGUIButton eventPushOnButtonOverBlock;
	public event EventHandlerMGUIButtonFloat eventPickingOfButton;


	public event EventHandlerMGUIButton eventCursorOnButton;
	public event EventHandlerMGUIButton eventCursorOutButton;

	public MGUIDescriptionElement description;
	public bool blockButton;
	public BlockEffect blockEffect;
	public Mesh blockEffectMesh;
	public int ButtonID;
	public Mesh effectOnButton;
	
	public bool chickPoint;
	public bool chickPointHide;
	public Mesh effectChickPoint;

	public bool isEffectScaleOnButton;
	public Vector3 effectScaleOnButton;
	public float effectScaleSpeedOnButton;
	public string myTag;
	public bool pauseDeltaTime;

	private MeshFilter _meshFilter;
	/// <summary>
	/// The mesh the filter started with, restored when the hover, check-point or block mesh effects
	/// end.
	/// </summary>
	private Mesh mesh;
	private Vector3 startSize;
	private Vector3 toScaling;
	protected Transform _transformBut;

	protected virtual void Awake ()
	{
		useGUILayout = false;
		_meshFilter = GetComponent<MeshFilter> ();
		if (_meshFilter != null) {
			mesh = _meshFilter.mesh;
		}
		// Runs the ChickPoint setter so the value set in the inspector applies its mesh or
		// visibility effect at startup.
		ChickPoint = chickPoint;
		_transformBut = transform;
		startSize = _transformBut.localScale;
		// The hover target scale is the start scale plus an offset, e.g. (1,1,1) plus (0.2,0.2,0)
		// gives (1.2,1.2,1).
		toScaling = startSize + effectScaleOnButton;

	}

	protected virtual void Start ()
	{
		if (blockButton) {
			SetBlockEffect (blockEffect);
		}
	}

	protected virtual void Update ()
	{

		if (onButton) {
			if (description != null) {
				description.Activate ();
			}

			// Hover ends when another button has become oldPushButton or when picking in the GUI
			// is off.
			if (oldPushButton != this || !ControllerInput.PickInMGUI) {
				CursorOutButton ();
				onButton = false;
			}
		}

		if (isEffectScaleOnButton) {


			if (!blockButton) {
				// pauseDeltaTime selects TimePause.deltaTime instead of Time.deltaTime as the Lerp
				// step.
				float dt=pauseDeltaTime ? TimePause.deltaTime : Time.deltaTime;
		
				if (onButton) {
					_transformBut.localScale = Vector3.Lerp (_transformBut.localScale, toScaling, dt * effectScaleSpeedOnButton);
				} else {
					_transformBut.localScale = Vector3.Lerp (_transformBut.localScale, startSize, dt * effectScaleSpeedOnButton);
				}
			}

			// A blocked button snaps back to its start scale instead of animating back.
			if (blockButton && _transformBut.localScale != startSize) {
				_transformBut.localScale = startSize;
			}
		}
	}

	public bool SetCollision {
		set {
			CollisionActivate = value;
		}
	}

	public bool ChickPoint {
		get {
			return chickPoint;
		}
		set {
			chickPoint = value;
			
			// A check-point mesh takes precedence; the renderer is hidden only when no such mesh
			// is set and chickPointHide is on.
			if (effectChickPoint != null) {
				if (chickPoint) {
					_meshFilter.mesh = effectChickPoint;
				} else {
					_meshFilter.mesh = mesh;
				}
			} else if (chickPointHide) {
				GetComponent<Renderer>().enabled=!value;
			}
		}
	}

	private void SetBlockEffect (BlockEffect bf)
	{
		blockEffect = bf;
		if (blockEffect == BlockEffect.Hide) {
			GetComponent<Renderer>().enabled = false;
		}
		if (blockEffect == BlockEffect.NewMesh) {
			_meshFilter.mesh = blockEffectMesh;
		}
		
		// When a hover mesh exists and the block effect is not NewMesh, the original mesh is
		// restored so a blocked button does not keep its hover look.
		if (effectOnButton != null && blockEffect != BlockEffect.NewMesh) {
			_meshFilter.mesh = mesh;
		}
	}

	public bool BlockButton {
		get {
			return blockButton;
		}
		set {
			blockButton = value;
			if (blockButton) {
				SetBlockEffect (blockEffect);
			} else {
				ResetBlockEffect ();
			}
		}
	}

	private void ResetBlockEffect ()
	{
		if (_meshFilter != null) {
			GetComponent<Renderer>().enabled = true;
		}
		if (blockEffect == BlockEffect.NewMesh) {
			_meshFilter.mesh = mesh;
		}
	}

	public virtual void PushOnButton ()
	{
		if (!blockButton && ControllerInput.Push && eventPushOnButton != null) {
			eventPushOnButton (this);
		}
			
		// Runs even for blocked buttons, so the over-block event fires whatever blockButton is.
		PushOnButtonOverBlock ();
	}

	public virtual void PushOnButtonOverBlock ()
	{
		if (ControllerInput.Push && eventPushOnButtonOverBlock != null) {
			eventPushOnButtonOverBlock (this);
		}
	}

	public virtual void PickingOfButton ()
	{
		if (!blockButton && eventPickingOfButton != null) {
			eventPickingOfButton (this, 0);
		}
	}

	public virtual void CursorOnButton ()
	{
		// The onButton check keeps eventCursorOnButton from firing on every call while the cursor
		// stays on the button.
		if (!blockButton && !onButton) {
			
			if (eventCursorOnButton != null) {
				eventCursorOnButton (this);
			}

			oldPushButton = this;
			onButton = true;
			
			if (effectOnButton != null) {
				_meshFilter.mesh = effectOnButton;
			}
		}
	}


	public virtual void CursorOutButton ()
	{
		if (!blockButton) {
			if (effectOnButton != null) {
				_meshFilter.mesh = mesh;
			}

			if (eventCursorOutButton != null) {
				eventCursorOutButton (this);
			}
		}
	}

	public void SetMesh (Mesh m)
	{
		_meshFilter.mesh = m;
	}

	public bool CollisionActivate {
		set {		
			GetComponent<Collider>().enabled = value;
		}
	}
}
