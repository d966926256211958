/*
 * Runs a story dialogue with two slots, each holding a face and a text renderer, driven by
 * HistoryDialogFrame objects through the static _this. ShowFace and ShowDialog can fade a slot in
 * from alpha 0 toward 0.5, and slide the face in from ±0.1, which Update eases back. Skip either
 * loads the configured scene or ends the dialogue. End hides everything and disables the skip and
 * exit colliders.
 */
using UnityEngine;
//---------------------------------------------
public class HistoryDialogController : MonoBehaviour
{
public Renderer[] face;
public Transform[] faceTr;


public Renderer[] dialogText;

public MeshFilter[] faceMeshFilter;
public MeshFilter[] dialogTextMeshFilter;

public Material[] matFons1;
public Material[] matFons2;

public Renderer fon1;
public Renderer fon2;
public Renderer button;
public Renderer textFon;

public MGUIButton buttonSkip;
public MGUIButton buttonExitToMenu;



public Mesh[] meshesFaces;

/// <summary>
/// Set in Awake and cleared on destroy; frames use it without checking.
/// </summary>
public static HistoryDialogController _this;
public string loadSceneOnSkip;
public bool isPlaying=true;

/// <summary>
/// Per-slot tint alpha and face x offset, indexed by the position enum value minus one.
/// </summary>
float[] alpha=new float[2];
float[] move=new float[2];
void OnDestroy()
{
_this=null;
}
protected virtual void Awake()
{
HideAll();
_this=this;
}
protected virtual void Start()
{
GetComponent<Collider>().enabled=true;
TextFonHide();
// Starting at 0.5 keeps Update from fading until a show resets a slot to 0.
alpha[0]=alpha[1]=0.5f;
buttonSkip.eventPushOnButton+=Skip;
buttonExitToMenu.eventPushOnButton+=ExitToMenu;
}
void ExitToMenu(MGUIButton b)
{
ScreenFade.SwitchScene(Scenes.NameMenu,false);
}
void Skip(MGUIButton b)
{
  // An empty loadSceneOnSkip ends the dialogue in place instead of loading a scene.
  if(loadSceneOnSkip!=string.Empty)
  {
  ScreenFade.SwitchScene(loadSceneOnSkip,false);
  }
else
  End();
// Blocks skip after one press in either case.
buttonSkip.BlockButton=true;
}

public void End()
{
isPlaying=false;
HideAll();
TextFonHide();
buttonSkip.GetComponent<Collider>().enabled=false;
buttonExitToMenu.GetComponent<Collider>().enabled=false;

}

void Update()
{
for(int i=0;i<2;i++)
 {
 if(move[i]!=0)
   {
   move[i]=Mathf.Lerp(move[i],0,Time.deltaTime*5);
   faceTr[i].localPosition=new Vector3(move[i],faceTr[i].localPosition.y,faceTr[i].localPosition.z);
   }
 if(alpha[i]<0.5f)
  {
  alpha[i]=Mathf.Lerp(alpha[i],0.5f,Time.deltaTime*5);
  // Alpha 0.5 is the resting tint; the fade raises it toward that.
  face[i].material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,alpha[i]));
  dialogText[i].material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,alpha[i]));
  }

 }
}
public virtual void ShowFace(Faces f,GUICharactersPosition pos,bool showingFx)
{
// For example, a position whose value is 1 uses slot 0.
int i=(int)(pos)-1;
face[i].enabled=true;
// The Faces value minus one indexes meshesFaces.
faceMeshFilter[i].mesh=meshesFaces[(int)f-1];
if(showingFx)
  {
   alpha[i]=0;
   move[i]=(pos==GUICharactersPosition.Left) ? -0.1f: 0.1f;
   faceTr[i].localPosition=new Vector3(move[i],faceTr[i].localPosition.y,faceTr[i].localPosition.z);
   face[i].material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,alpha[i]));
  }
}
public virtual void ShowDialog(Mesh meshText,Material mat,GUICharactersPosition pos,bool showingFx)
{
int i=(int)(pos)-1;
dialogText[i].enabled=true;

dialogTextMeshFilter[i].mesh=meshText;
dialogTextMeshFilter[i].GetComponent<Renderer>().material=mat;
if(showingFx)
  {
    alpha[i]=0;
    dialogText[i].material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,alpha[i]));
  }
}
public virtual void HideFace(GUICharactersPosition pos)
{
int i=(int)(pos)-1;
face[i].enabled=false;
}
public virtual void HideDialog(GUICharactersPosition pos)
{
int i=(int)(pos)-1;
dialogText[i].enabled=false;
// Hiding a dialog also hides the next button.
button.enabled=false;
}
public virtual void ShowButtonNext()
{
button.enabled=true;
}
public virtual void HideButtonNext()
{
button.enabled=false;
}
public virtual void HideAll()
{
HideFace(GUICharactersPosition.Left);
HideFace(GUICharactersPosition.Right);
HideDialog(GUICharactersPosition.Left);
HideDialog(GUICharactersPosition.Right);
// Awake calls this too, and Start then turns the collider back on.
GetComponent<Collider>().enabled=false;
}

public void SetMatFon(int id)
{
 fon1.GetComponent<Renderer>().material=matFons1[id];
 fon2.GetComponent<Renderer>().material=matFons2[id];
}
public void TextFonHide()
{
textFon.enabled=false;
buttonSkip.BlockButton=true;
}
public void TextFonShow()
{
textFon.enabled=true;
buttonSkip.BlockButton=false;
}
}
