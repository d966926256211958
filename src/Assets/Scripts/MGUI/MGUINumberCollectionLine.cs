/*
 * Shows an integer as a row of digit meshes cloned from a template object. Activate builds the row
 * once, on the first Clear: it creates length digit slots spaced by space and destroys the
 * template. Set then turns on one slot per digit and takes its mesh from meshNumbers, which holds
 * ten digit meshes per color, one block of ten for each colorFrame.
 */
using UnityEngine;

public class MGUINumberCollectionLine : MonoBehaviour
{

	public GameObject number;
	public bool toLeft = false;
	public bool textCenter = false;
	public Mesh[] meshNumbers;
	public int numOnStart = 0;
	public int length = 10;
	public float space = 0.35f;
	public bool startClear = false;
	public MGUINumberColor numColor;
	public bool inScenePosition;
	private MeshFilter[] collectNumbers;
	private Transform[] listNumbersTransform;
	private bool activate = false;
	private string shownText;
	private Vector3 startPosition;
	
	private int colorFrame = 0;
	
	void Awake ()
	{
		useGUILayout = false;
		colorFrame = (int)numColor;
		SetNumber (numOnStart);
		if (startClear) {
			Clear ();
		}
	}
	

	
	public void SetNumber (int num)
	{
		Set (num.ToString ());		
	}
	
	private void Set (string s)
	{
		Clear ();
		shownText = s;
		int lenString = s.Length;
		
		//цифры не длиннее,стем числом,что мы получаем.
		if (lenString > length) {
			lenString = length;
			
			s = string.Empty;
			for (int i=0; i<length; i++) {
				s += "9";
			}
		}
		
		if (textCenter) {		
			// Centering offset: 3 digits with space 0.35 give 0.35*3/2 - 0.175 = 0.35, shifting
			// the slots so the digits sit around the origin.
			float toMove = space * lenString / 2 - space / 2;
			
			for (int i = 0; i< listNumbersTransform.Length; i++) {
				listNumbersTransform [i].localPosition = startPosition +
					new Vector3 (startPosition.x - toMove + space * i, 0, 0);
			}
		}

		for (int i=0; i<lenString; i++) {
			if (i < length) {
				// Subtracting 48, the character code of '0', turns '7' into 7.
				int intCur = (s [i] - 48);
				int slot = i;
				if (toLeft) {
					// With toLeft the slots run leftward, so digits fill from the last used slot
					// back and the most significant digit stays leftmost.
					slot = lenString - 1 - i;
				}
				collectNumbers [slot].GetComponent<Renderer>().enabled = true;
				// The index is 10 * colorFrame + digit: color 2 and digit 7 select mesh 27.
				collectNumbers [slot].mesh = meshNumbers [10 * colorFrame + intCur];
			} else {
				break;
			}
		}
	}
	
	//Установить число с конкретным цветом
	public void SetNumber (int num, MGUINumberColor col)
	{
		colorFrame = (int)col;
		SetNumber (num);
	}
	
	public void SetColor (MGUINumberColor col)
	{
		colorFrame = (int)col;
		// Redraws the text shown last, now in the new color.
		Set (shownText);
	}
	
	public void Clear ()
	{
		Activate ();
		for (int i=0; i<length; i++) {
			collectNumbers [i].GetComponent<Renderer>().enabled = false;
		}
	}

	private void Activate ()
	{
		if (!activate) {
			collectNumbers = new MeshFilter[length];

			Transform _number;
			Transform numberTemplate = number.transform;

			float _toMove = space;
			if (toLeft) {
				_toMove *= -1;
			}
			startPosition = Vector3.zero;
			
			listNumbersTransform = new Transform[length];
			
			for (int i=0; i<length; i++) {
				_number = Instantiate (number).transform;
				_number.parent = transform;
				listNumbersTransform [i] = _number;

				if (inScenePosition) {
					// inScenePosition also shifts each digit in z by the same amount as in x.
					_number.localPosition = new Vector3 (_toMove * i, 0, -(_toMove * i));
				} else {
					_number.localPosition = new Vector3 (_toMove * i, 0, 0);
				}

				_number.localScale = numberTemplate.localScale;
				_number.localRotation = numberTemplate.localRotation;

				collectNumbers [i] = _number.GetComponent<MeshFilter> ();
			}
		
			// The template is destroyed after cloning, so the row can be built only once.
			Destroy (number);
			activate = true;
		}
	}
	
	
}
