/*
 * Adds a slide animation to the character portraits. A shown face moves toward its rest position
 * while its slot has a dialog open, and sinks toward a point 1.5 units lower when it has none.
 * Awake records each face's scene position as its rest point, then calls base.Awake, which hides
 * everything through the overrides and so clears the flags. Each Show or Hide override calls the
 * base version first and then sets the per-slot flag that Update reads.
 */
using UnityEngine;

public class GUICharactersGame : GUICharactersBase
{
    public static GUICharactersGame _this;

    private bool[] showingDialog = new bool[2];
    private bool[] showingFace = new bool[2];

    private Transform[] trFace = new Transform[2];
    private Vector3[] posFace = new Vector3[2];
    private Vector3[] downPos = new Vector3[2];

    void OnDestroy()
    {
        _this = null;
    }

    protected override void Awake()
    {
        _this = this;
        trFace[0] = face[0].transform;
        trFace[1] = face[1].transform;
        posFace[0] = trFace[0].position;
        posFace[1] = trFace[1].position;
        downPos[0] = posFace[0] - new Vector3(0, 1.5f, 0f);
        downPos[1] = posFace[1] - new Vector3(0, 1.5f, 0f);
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
        if (showingFace[0] || showingFace[1])
        {
            for (int i = 0; i < 2; i++)
            {
                if (showingFace[i])
                {
                    if (showingDialog[i])
                    {
                        // Lerp with a factor of 2 * deltaTime eases toward the target: each frame
                        // it covers a share of the remaining distance rather than moving at a
                        // constant speed.
                        trFace[i].position = Vector3.Lerp(trFace[i].position, posFace[i], 2f * Time.deltaTime);
                    }
                    else
                    {
                        trFace[i].position = Vector3.Lerp(trFace[i].position, downPos[i], 2f * Time.deltaTime);
                    }
                }
            }
        }
    }

    public override void ShowFace(Faces face, GUICharactersPosition pos)
    {
        base.ShowFace(face, pos);
        int id = (int)pos - 1;
        // Only a face that was hidden jumps to the lowered point. Showing a face that is already
        // visible swaps its mesh without restarting the slide.
        if (!showingFace[id])
            trFace[id].position = downPos[id];
        showingFace[id] = true;
    }

    public override void HideFace(GUICharactersPosition pos)
    {
        base.HideFace(pos);
        showingFace[(int)pos - 1] = false;
    }

    public override void ShowDialog(Mesh meshText, Material mat, GUICharactersPosition pos)
    {
        base.ShowDialog(meshText, mat, pos);
        showingDialog[(int)pos - 1] = true;
    }

    public override void HideDialog(GUICharactersPosition pos)
    {
        base.HideDialog(pos);
        showingDialog[(int)pos - 1] = false;
    }
}
