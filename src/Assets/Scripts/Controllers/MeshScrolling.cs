/*
 * Plays a sprite-sheet animation by shifting every UV of the mesh by whole cells of a countFrameX
 * by countFrameY grid. The parallel key arrays describe clips, each with a start cell, a length in
 * steps and a play flag, and currentKey selects one. Update steps one cell every fpsPause seconds
 * along a row, wrapping to the next row, and jumps back to the key's start cell once the key's
 * length has been played. The key setters restart or switch clips from outside.
 */
using UnityEngine;

// плавная смена UV координат (эмуляция движения),
public class MeshScrolling : MonoBehaviour
{
	//===========================================================
	public bool animOnPause;
	public bool rndFrameX;
	public int countFrameX = 1;
	public int countFrameY = 1;
	public float fps = 20;
	public bool[] playAnimation;
	public int[] startKeysFrameX;
	public int[] startKeysFrameY;
	public int[] countAnimKeysFrame;

	//===========================================================
	private Vector2[] defaultUV;
	private Vector2[] frameUV;
	private Vector2 moveX;
	private Vector2 moveY;
	private Mesh mesh;

	private float timePause;
	private int playedFrame;
	private int currentFrameX;
	private int currentFrameY;
	private int currentKey;
	private float fpsPause;
	private int maxFrame;
	private bool playAnimations;
	private Renderer _renderer;

	//===========================================================
	private void Awake()
	{
		useGUILayout = false;
		fpsPause = 1 / fps;
		mesh = GetComponent<MeshFilter>().mesh;
		_renderer = GetComponent<Renderer>();
		moveX = new Vector2(1.0f / countFrameX, 0);
		// The step is negative so higher row numbers move down the texture; for example, 4 columns
		// and 2 rows give cell (3,1) an offset of (0.75, -0.5).
		moveY = new Vector2(0, - (1.0f / countFrameY));

		defaultUV = new Vector2[mesh.uv.Length];
		frameUV = new Vector2[mesh.uv.Length];

		for (int i = 0; i < mesh.uv.Length; i++) // начало первого кадра
		{
			defaultUV[i].x = mesh.uv[i].x;
			defaultUV[i].y = mesh.uv[i].y;
		}

		// Random.Range with ints excludes the upper bound, so this gives a column from 0 to
		// countFrameX-1; playedFrame also starts there, so the first pass of the key ends sooner.
		if (rndFrameX) playedFrame = currentFrameX = Random.Range(0, countFrameX);
	}

	// включение/отключение текстуры
	public bool Show
	{
		set { _renderer.enabled = value; }
	}

	//===========================================================
	private void Start()
	{
		if (!rndFrameX) currentFrameX = startKeysFrameX[currentKey];
		SetFrame(currentFrameX, startKeysFrameY[currentKey]);
		currentFrameY = startKeysFrameY[currentKey];
	}

	//===========================================================
	private void Update()
	{
		// A key past the end of playAnimation falls back to its first entry, and
		// countAnimKeysFrame does the same further down.
		if (currentKey >= playAnimation.Length) playAnimations = playAnimation[0];
		else playAnimations = playAnimation[currentKey];

		if (playAnimations)
		{
			float dt = 0;
			// With animOnPause set, the animation keeps running while TimePause has the game
			// paused.
			if (animOnPause) dt = TimePause.deltaTime;
			else dt = Time.deltaTime;

			timePause += dt;
			if (timePause >= fpsPause)
			{
				playedFrame++;
				currentFrameX++;

				timePause = 0;

				if (currentFrameX >= countFrameX)
				{
					currentFrameX = 0;
					currentFrameY++;
					if (currentFrameY >= countFrameY) currentFrameY = 0;
				}

				SetFrame(currentFrameX, currentFrameY);

				if (currentKey >= countAnimKeysFrame.Length) maxFrame = countAnimKeysFrame[0];
				else maxFrame = countAnimKeysFrame[currentKey];

				// playedFrame counts steps since the key started; for example, a length of 8
				// returns to the start cell after 8 steps.
				if (playedFrame >= maxFrame)
				{
					playedFrame = 0;

					SetFrame(startKeysFrameX[currentKey], startKeysFrameY[currentKey]);
					currentFrameX = startKeysFrameX[currentKey];
					currentFrameY = startKeysFrameY[currentKey];
				}
			}
		}
	}

	//===========================================================
	private void SetFrame(int x, int y)
	{
		for (int i = 0; i < defaultUV.Length; i++)
		{
			frameUV[i] = defaultUV[i] + ((moveX * x) + (moveY * y));
		}

		mesh.uv = frameUV;
	}

	//===========================================================
	public int SetCurrentKey
	{
		get { return currentKey; }
		set
		{
			if (value != currentKey)
			{
				if (value < startKeysFrameX.Length)
				{
					currentKey = value;
					playedFrame = 0;
					SetFrame(startKeysFrameX[currentKey], startKeysFrameY[currentKey]);
					currentFrameX = startKeysFrameX[currentKey];
					currentFrameY = startKeysFrameY[currentKey];
				} else
					Debug.Log("No is frame key");
			}
		}
	}

	//===========================================================
	public int SetCurrentKeyAndFrame
	{
		get { return currentKey; }
		set
		{
			if (value != currentKey)
			{
				if (value < startKeysFrameX.Length)
				{
					currentKey = value;
					SetFrame(startKeysFrameX[currentKey], startKeysFrameY[currentKey]);
					// Unlike SetCurrentKey, this leaves playedFrame and currentFrameX unchanged,
					// so the next step continues from the old column in the new key's row.
					currentFrameY = startKeysFrameY[currentKey];
				}
				else
					Debug.Log("No is frame key");
			}
		}
	}

	//===========================================================
	public int GetCurrentKey
	{	
		get { return currentKey; }
	}

	//===========================================================
	public float SetSpeed
	{
		// The value is frames per second; 0 makes fpsPause infinite, so frames stop advancing.
		set { fpsPause = 1 / value; }
	}
}
