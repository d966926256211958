/*
 * Job marker that spins about Y at SPEED degrees per second while shown. It swaps its mesh between
 * red and green; both setters ignore values equal to the current state.
 */
using UnityEngine;

public class JobPointer : MonoBehaviour
{
    private const float SPEED = 25f;
    public MeshFilter meshFilter;
    public Mesh red;
    public Mesh green;
    private Renderer _render;
    private Transform _transform;
    private bool show;
    /// <summary>
    /// Starts true, so a first RedMode = true keeps whatever mesh meshFilter already has.
    /// </summary>
    private bool redMode = true;

    private void Awake()
    {
        _transform = transform;
        _render = GetComponent<Renderer>();
    }

    private void Start()
    {
        // Hidden at start to match show, which begins false.
        _render.enabled = false;
    }

    private void Update()
    {
        if (show)
        {
            _transform.localEulerAngles += new Vector3(0f, SPEED * Time.deltaTime, 0f);
        }
    }

    public bool Show
    {
        set
        {
            if (value != show)
            {
                show = value;
                _render.enabled = value;
            }
        }
    }

    public bool RedMode
    {
        set
        {
            if (value != redMode)
            {
                redMode = value;
                if (redMode)
                {
                    meshFilter.mesh = red;
                }
                else
                {
                    meshFilter.mesh = green;
                }
            }
        }
    }
}
