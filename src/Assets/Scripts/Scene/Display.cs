using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Display - класс для поддержки отображения для игры
/// </summary>
public static class Display {
	
	/// <summary>
	/// Перезагрузить разрешение камеры для всего игрового процесса
	/// </summary>
	public static event EventHandler EventReplaceResolution;
	
	/// <summary>
	/// Returns a GUI rect centred on the projected world point, sized as a fraction of the screen.
	/// At 1280x720 with sizeX 4 and sizeY 6 it is 320x120.
	/// </summary>
	public static Rect GetRectForResolution(Vector3 point, float sizeX, float sizeY) {
		float px, py, pw, ph;
		Vector3 p = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>().WorldToScreenPoint(point);
		
		pw = Width  / sizeX;
		ph = Height / sizeY;
		
		px = p.x - pw * 0.5f;
		// WorldToScreenPoint counts y from the bottom, while the GUI rect counts from the top, so
		// y is flipped against Height.
		py = Height - (p.y + ph * 0.5f); 
		
		return new Rect(px, py, pw, ph); 
	}
	
	public static Rect GetRectForResolutionNew(Vector3 point, float sizeX, float sizeY) {
		Camera cam = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		
		// The point's y is negated before projecting. The rect spans from corner p1 to corner p2,
		// so its size follows the camera's projection.
		Vector3 p1 = cam.WorldToScreenPoint(new Vector3(point.x, point.y * -1, point.z) - new Vector3(sizeX, sizeY, 0));
		Vector3 p2 = cam.WorldToScreenPoint(new Vector3(point.x, point.y * -1, point.z) + new Vector3(sizeX, sizeY, 0));
		
		return new Rect(p1.x, p1.y, p2.x - p1.x, p2.y - p1.y);
	}

	
	#region Отображение панелей
	
	/// <summary>
	/// Only aspect ratios from 1.25 (5:4) up to about 1.7778 (16:9) are offered to the player.
	/// </summary>
	private const float ASPECT_MIN =  1.25f;
	private const float ASPECT_MAX =  1.777778f;
	
	/// <summary>
	/// Отскан набор ширины и высоты экрана сторонних приложений
	/// </summary>
	private static Resolution[] resolutions = Screen.resolutions;
	
	/// <summary>
	/// Набор разрешений для игры
	/// </summary>
	private static Resolution[] listGameResolutions;
	
	/// <summary>
	/// Установлено ли разрешение камер для игры?
	/// </summary>
	private static bool ResolReplace;
	private static int resolutionReplaceFrame;
	
	/// <summary>
	/// Ширина экрана
	/// </summary>
	public static float Width {
		get {
			return Screen.width;
		}
	}
	
	/// <summary>
	/// Высота экрана
	/// </summary>
	public static float Height {
		get {
			return Screen.height;
		}
	}
	
	/// <summary>
	/// Соотношение игрового экрана
	/// </summary>
	public static float Aspect {
		get {
			return (float) Screen.width / (float) Screen.height;
		}
	}
	
	/// <summary>
	/// Перезагружаем разрешение камеры для игры!
	/// </summary>
	public static void UpdateReplaceResolution() {
		// Fires once per SetResolution call, and only on a later frame than the call. The new
		// screen size applies after the frame ends, so listeners then read it.
		if (!ResolReplace && resolutionReplaceFrame < Time.frameCount) {
			ResolReplace = true;
			DoReplaceResolution();
		}
	}
	
	/// <summary>
	/// Список разрешений для игры 
	/// </summary>
	/// <returns>
	/// Resolution[]
	/// </returns>
	public static Resolution[] Resolutions() {
		ScanResolutionForGame();
		return listGameResolutions;
	}
	
	/// <summary>
	/// Просканировать разрешения для игры
	/// </summary>
	static void ScanResolutionForGame() {
		// The list is built once and cached. Modes added later to Screen.resolutions are ignored.
		// If no mode is in range, the array is empty.
		if (listGameResolutions == null) {
			List<Resolution> listRes = new List<Resolution>();
			foreach(Resolution res in resolutions) {
				float aspect = (float) res.width / (float) res.height;
				
				if (aspect >= ASPECT_MIN && aspect <= ASPECT_MAX) {
					listRes.Add(res);
				}
			}
			listGameResolutions = new Resolution[listRes.Count];
			for (int i = 0; i < listGameResolutions.Length; i++) {
				listGameResolutions[i] = listRes[i];
			}
		}
	}
	
	/// <summary>
	/// Перезагружаем все камеры с учетом разрешения экрана
	/// </summary>
	public static void DoReplaceResolution() {
		if (EventReplaceResolution != null) {
			EventReplaceResolution();
		}
	}
	
	/// <summary>
	/// Устанавливаем разрешение игры
	/// </summary>
	/// <param name="width">
	/// Ширина
	/// <see cref="System.Int32"/>
	/// </param>
	/// <param name="height">
	/// Высота
	/// <see cref="System.Int32"/>
	/// </param>
	/// <param name="fullscreen">
	/// Фулскрин
	/// <see cref="System.Boolean"/>
	/// </param>
	public static void SetResolution(int width, int height, bool fullscreen) {
		// Records the frame and clears the flag so that UpdateReplaceResolution raises the event
		// exactly once afterwards.
		resolutionReplaceFrame = Time.frameCount;
		ResolReplace          = false;
		
		Screen.SetResolution(
			width, height, fullscreen
		);
	}
	
	/// <summary>
	/// Определяем, возможно ли установить, игру с данным разрешением
	/// </summary>
	/// <param name="width">
	/// Ширина
	/// <see cref="System.Int32"/>
	/// </param>
	/// <param name="height">
	/// Высота
	/// <see cref="System.Int32"/>
	/// </param>
	public static bool ResolutionIs(int width, int height) {
		// Only sizes from the filtered list count, so a valid mode outside the aspect range gives
		// false.
		foreach(Resolution r in Resolutions()) {
			if (r.width == width && r.height == height)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Обновляем угол обзора камеры в зависимости от соотношения экрана 
	/// </summary>
	public static void UpdateFOV() {
		// Maps 1.25 to 0 and 16:9 to 1, so FOV runs from 13.6 down to 9.6. For 4:3, t is about
		// 0.158 and FOV about 12.97. Mathf.Lerp clamps t outside the range.
		float aspect = (Aspect - ASPECT_MIN) / (ASPECT_MAX - ASPECT_MIN);
		
		Camera.main.fieldOfView = Mathf.Lerp(13.6f, 9.6f, aspect);
	}
	
	#endregion
}
