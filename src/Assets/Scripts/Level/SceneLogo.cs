/*
 * Shows a list of logo textures on a renderer one after another and then loads nextSceneName after
 * the last one. A logo advances on a timer or on any key press, with fades done through
 * ScreenFade. Update does nothing further until loadDone is set. While a WWW batch in listLogoWWW
 * is still pending, Update waits up to seven seconds and then treats the scene as having no logos.
 * Next and SelectLogo cooperate through the next flag: Next starts the fade-out, and SelectLogo
 * moves the index forward only after ScreenFade has stopped playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLogo : MonoBehaviour
{
		public float pause = 3;
		public List<Texture> listLogo = new List<Texture>();
		private int currentLogo = 0;
		public Renderer rendererMat;
		private bool next = false;
		public bool scanFile = false;
		public string nextSceneName;
		private List<WWW> listLogoWWW = new List<WWW>();
		private bool loadLevel = false;
		private bool loadDone = true;
		private bool noLogo = false;
		private float time = 0;
		private float timeErrorBreak = 0;

		private void Awake ()
		{
				useGUILayout = false;
		}
	
		private void Start ()
		{
				if (scanFile) {
				
				} else {
						SetLogo ();

						// With an empty list, Update loads the next scene on its first frame.
						if (listLogo.Count == 0) {
								noLogo = true;
						}
				}
		}
	
	
		private void Update ()
		{
		
	
				if (!loadDone) {
						bool allLoaded = true;
						foreach(WWW www in listLogoWWW) {
								if (!www.isDone) {
										allLoaded = false;
										break;
								}
						}

						if (allLoaded) {
								foreach(WWW www in listLogoWWW) {
										listLogo.Add(www.texture);
								}

								loadDone = true;
								SetLogo ();
								ScreenFade.Fade = false;
						} else {
								timeErrorBreak += Time.deltaTime;
								// After 7 seconds of unfinished downloads the batch is dropped,
								// and noLogo sends Update straight to the next scene.
								if (timeErrorBreak >= 7) {
										loadDone = noLogo = true;
								}
						}
				}

				if (loadDone) {
						if (noLogo || (loadLevel && !ScreenFade.Playing)) {
								Application.LoadLevel (nextSceneName);
						}
			
						if (!loadLevel) {
								SelectLogo ();
						}
				}
		}

		private void SelectLogo ()
		{
				if (!ScreenFade.Playing) {
						if (Input.anyKeyDown) {
								Next ();
						}

						time += Time.deltaTime;
						if (time >= pause) {
								time = 0;
								Next ();
						}
				}

				if (next && !ScreenFade.Playing) {
						currentLogo++;

						// Moving past the last index, e.g. currentLogo 3 with 3 logos, fades out
						// and sets loadLevel; Update loads the scene once the fade stops playing.
						if (currentLogo > listLogo.Count - 1) {
								ScreenFade.Fade = true;
								loadLevel = true;
						} else {
								SetLogo ();
								next = false;
								ScreenFade.Fade = false;
						}
				}	
		}

		private void Next ()
		{
				// On the last logo no fade is started here; SelectLogo starts it when it sets
				// loadLevel.
				if (currentLogo < listLogo.Count - 1) {
						ScreenFade.Fade = true;
				}

				next = true;
				time = 0;
		}

		private void SetLogo ()
		{
				if ((listLogo.Count - 1) >= currentLogo) {
						if (listLogo [currentLogo] != null) {
								rendererMat.material.mainTexture = listLogo [currentLogo];
						}
				}
		}
}
