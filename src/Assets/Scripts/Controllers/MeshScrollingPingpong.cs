/*
 * Scrolls the mesh UVs through a grid of cells but steps either forward or backward, and
 * SetPointRnd re-rolls the direction, step rate and run length at random. Going past
 * countAnimKeysFrame steps wraps to the start cell, and going below zero wraps to the end cell, so
 * the clip loops in both directions.
 */
using UnityEngine;

// перемещение UV координат вперед и назад, при достижении ключевого кадра меняется скорость и направление
public class MeshScrollingPingpong : MonoBehaviour
{
	//===========================================================
	public int countFrameX = 1;
	public int countFrameY = 1;
	public float fps = 20;

	public int startKeysFrameX;
	public int startKeysFrameY;
	public MeshFilter meshFilter;
	public int endKeysFrameX; // до какого кадра прокручивать
	public int endKeysFrameY;
	public int countAnimKeysFrame;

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
	private float fpsPause;
	private int rndFrame;

	private int moveTo = 1;

	//===========================================================
	private void Start()
	{
		useGUILayout = false;
		fpsPause = 1 / fps;

		if (meshFilter == null) meshFilter = GetComponent<MeshFilter>();
		
		mesh = meshFilter.mesh;
		moveX = new Vector2(1.0f / countFrameX, 0);
		moveY = new Vector2(0, - (1.0f / countFrameY));

		defaultUV = new Vector2[mesh.uv.Length];
		frameUV = new Vector2[mesh.uv.Length];

		for (int i = 0; i < mesh.uv.Length; i++) // начало первого кадра
		{
			defaultUV[i].x = mesh.uv[i].x;
			defaultUV[i].y = mesh.uv[i].y;
		}

		// playedFrame keeps this random value while currentFrameX is overwritten below, so the
		// first run starts at a random step count.
		playedFrame = currentFrameX = Random.Range(startKeysFrameX, countFrameX);

		SetFrame(startKeysFrameX, startKeysFrameY);
		currentFrameX = startKeysFrameX;
		currentFrameY = startKeysFrameY;
		SetPointRnd();
	}
	
	//===========================================================
	private void Update()
	{
		if ((timePause += Time.deltaTime) >= fpsPause)
		{
			// Because of the post-decrement, the counter is compared before it drops, so a re-roll
			// happens once it reaches zero.
			if (rndFrame-- <= 0) SetPointRnd();

			playedFrame += moveTo;
			currentFrameX += moveTo;

			timePause = 0;

			if (currentFrameX >= countFrameX)
			{
				currentFrameX = 0;
				currentFrameY++;
				if (currentFrameY >= countFrameY) currentFrameY = 0;
			}

			if (currentFrameX < 0)
			{
				// Stepping back from column 0 moves to the last column of the previous row,
				// wrapping to the last row.
				currentFrameX = countFrameX - 1;
				currentFrameY--;
				if (currentFrameY < 0) currentFrameY = countFrameY - 1;
			}

			if (playedFrame > countAnimKeysFrame)
			{
				playedFrame = 0;
				currentFrameX = startKeysFrameX;
				currentFrameY = startKeysFrameY;
			}

			if (playedFrame < 0)
			{
				playedFrame = countAnimKeysFrame;
				currentFrameX = endKeysFrameX;
				currentFrameY = endKeysFrameY;
			}

			SetFrame(currentFrameX, currentFrameY);
		}
	}

	//===========================================================
	private void SetPointRnd()
	{
		// For example, countAnimKeysFrame 30 and fps 20 give 10 to 29 steps before the next
		// re-roll, at a rate between 10 and 20 steps per second.
		rndFrame = Random.Range(countAnimKeysFrame / 3, countAnimKeysFrame);
		moveTo = Random.Range(0, 2) == 0 ? -1 : 1;
		fpsPause = 1 / Random.Range(fps/2f, fps);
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
}
