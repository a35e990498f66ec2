/*
 * Shows a "more games" dialog through the immediate-mode GUI while showGUI is true; the more-games
 * button sets that flag. It measures the touch hold the same way as the upgrade popup. Yes opens a
 * store search only after a hold longer than 3 s, and No hides the dialog. On non-Android
 * platforms the hold counts as 4 s, so one click passes.
 */
using UnityEngine;

public class PopUpSimpleScript : MonoBehaviour {

		public GUISkin		skin;
		public bool			showGUI;

		public GUIStyle		labelStyleSmall;
		public GUIStyle		labelStyleBig;

		/// <summary>
		/// These keep their values across frames so that touchEnded minus touchBegan gives the
		/// length of the current hold.
		/// </summary>
		float				touchBegan;
		float				touchEnded;

		void OnGUI ()
		{
				float windowTopLeftX = (Screen.width * 0.05f);
				float windowTopLeftY = (Screen.height * 0.05f);
				
				float windowSizeX = (Screen.width * 0.9f);
				float windowSizeY = (Screen.height * 0.9f);
				float textAdjustment = 25;
				
				float touchLength = 0;
				if (Application.platform == RuntimePlatform.Android) {
						for (int i=0; i < Input.touchCount; ++i) {
								if (Input.GetTouch (i).phase == TouchPhase.Began) {
										touchBegan = Time.time;
								}
								// Every phase except Canceled updates touchEnded, so during a hold
								// the difference grows with the time since the last Began.
								if (Input.GetTouch (i).phase <= TouchPhase.Ended) {
										touchEnded = Time.time;
								}
						}
						touchLength = touchEnded - touchBegan;
				} else {
						// A fixed value above the 3-second threshold lets desktop clicks through.
						touchLength = 4;
				}

				if (showGUI) {
						GUI.skin = skin;
						GUI.Box (new Rect (windowTopLeftX, windowTopLeftY, windowSizeX, windowSizeY), "");
						GUI.Label (new Rect (windowTopLeftX + textAdjustment, windowTopLeftY, windowSizeX, 30), "Get More Games");
						GUI.Label (new Rect (windowTopLeftX + textAdjustment, windowTopLeftY + 20, windowSizeX, 30), "To see more super fun kids apps");
						GUI.Label (new Rect (windowTopLeftX + textAdjustment, windowTopLeftY + 40, windowSizeX, 30), "click and hold Yes below!");
						GUI.Label (new Rect (windowTopLeftX + 100, windowTopLeftY + (windowSizeY * 0.6f), windowSizeX, 30), "To prevent accidental use by kids,", labelStyleSmall);
						GUI.Label (new Rect (windowTopLeftX + 100, windowTopLeftY + (windowSizeY * 0.7f), windowSizeX, 30), "please hold down the left button for 3 seconds", labelStyleSmall);
						
						if (GUI.Button (new Rect (windowTopLeftX + textAdjustment, windowTopLeftY + (windowSizeY * 0.8f), windowSizeX * 0.4f, 60), "Yes. Show me more! ")) {
								// A tap shorter than 3 s is ignored and the dialog stays up.
								if (touchLength > 3.0f) {
										Application.OpenURL ("market://search?q=pub:Pocket Guru");
								}
						}
						
						if (GUI.Button (new Rect (windowTopLeftX + (windowSizeX * 0.5f), windowTopLeftY + (windowSizeY * 0.8f), windowSizeX * 0.4f, 60), "No")) {
								showGUI = false;
						}
				}
		}
}
