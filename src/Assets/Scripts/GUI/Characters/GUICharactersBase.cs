/*
 * Shows and hides character portraits, dialog text with its backdrop, and a next button for two
 * screen slots by toggling renderers and colliders. Every method maps a GUICharactersPosition to
 * an array index as its value minus one, so each position used needs a value of at least 1 and an
 * entry in each array. Awake hides everything, so nothing is visible until ShowFace or ShowDialog
 * is called.
 */
using UnityEngine;

public class GUICharactersBase : MonoBehaviour
{
    public Renderer[] face;
    public Renderer[] dialogText;
    public Renderer[] dialogFon;

    public MeshFilter[] faceMeshFilter;
    public MeshFilter[] dialogTextMeshFilter;

    public Renderer[] buttons;

    public Mesh[] meshesFaces;

    protected virtual void Awake()
    {
        HideAll();
    }

    protected virtual void Start()
	{

	}

    protected virtual void Update()
	{

	}

    public virtual void ShowFace(Faces f, GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        face[id].enabled = true;
        // The face enum is one-based as well: a Faces value of 1 picks meshesFaces[0].
        faceMeshFilter[id].mesh = meshesFaces[(int)f - 1];
    }

    public virtual void ShowDialog(Mesh meshText, Material mat, GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        dialogText[id].enabled = true;
        dialogFon[id].enabled = true;
        dialogTextMeshFilter[id].mesh = meshText;
        // The material is set on the renderer of the same object that holds the text mesh filter.
        dialogTextMeshFilter[id].GetComponent<Renderer>().material = mat;
    }

    public virtual void HideFace(GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        face[id].enabled = false;
    }

    public virtual void HideDialog(GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        dialogText[id].enabled = false;
        dialogFon[id].enabled = false;
        // Hiding the dialog also hides and disables the next button, so after a later ShowDialog,
        // ShowButtonNext is needed to bring it back.
        buttons[id].enabled = false;
        buttons[id].gameObject.GetComponent<Collider>().enabled = false;
    }

    public virtual void ShowButtonNext(GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        buttons[id].enabled = true;
        buttons[id].gameObject.GetComponent<Collider>().enabled = true;
    }

    public virtual void HideButtonNext(GUICharactersPosition pos)
    {
        int id = (int)pos - 1;
        buttons[id].enabled = false;
        buttons[id].gameObject.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Calls the virtual hide methods, so subclass overrides run too, including when HideAll is
    /// called from Awake.
    /// </summary>
    public virtual void HideAll()
    {
        HideFace(GUICharactersPosition.Left);
        HideFace(GUICharactersPosition.Right);
        HideDialog(GUICharactersPosition.Left);
        HideDialog(GUICharactersPosition.Right);
    }
}
