/*
 * Shows a banner centered along the bottom of the screen while enabled, switching every ten
 * seconds to a different random image from Resources/werbung. OnGUI draws it at depth -2, above
 * GUI drawn at depth 0.
 */
using UnityEngine;
using System;

public class werbung : MonoBehaviour {
  private static bool anWerbung = false;
  private static Rect rectWerbung;
  private static Texture2D bmpWerbung;
  private static int aktWerbung;
  private static float timerWerbung;

  private static int maxWerbung = 3;

  void Start() {
  }

  void Update() {
    Update_Werbung();
  }

  void OnGUI() {
    GUI.depth = -2;
    Draw_Werbung();
    GUI.depth = 0;
  }

  public static void Show_Werbung( bool an) {
    anWerbung = an;

    float height = Screen.height / 8f;

  	// On an 800-pixel-high screen the banner is 100 high and about 425.5 wide.
  	float width  = height / 0.235f;  // Verhältnis 235 x 1000 Pixel

    float startx = (Screen.width-width) / 2;

    rectWerbung = new Rect( startx, Screen.height - height, width, height);
  }

  private static void Update_Werbung() {
    if( anWerbung) {
      // neue Werbung anzeigen...
      if( Time.time > timerWerbung) {
        // alte Nummer merken und neu generieren...
        int merker = aktWerbung;

        // Redraws until the number differs from the current one. aktWerbung starts at 0, so the
        // first pick can be any of 1 to 3.
        while( aktWerbung == merker) {
          aktWerbung = UnityEngine.Random.Range( 1, maxWerbung + 1);
        }

        bmpWerbung = Resources.Load("werbung/werbung_" + aktWerbung) as Texture2D;
        timerWerbung = Time.time + 10;
      }
    }
  }

  private static void Draw_Werbung() {
    if( anWerbung && bmpWerbung != null) {
			GUI.DrawTexture( rectWerbung, bmpWerbung);
    }
  }
}
