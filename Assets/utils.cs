/*
 * Static helpers shared by the game's scripts: a translation table read from a semicolon-separated
 * text resource, mouse hit tests in GUI coordinates, a horizontal screen fade, a short
 * grow-and-fade flash over the last hovered button, and sound playback switched by a saved
 * preference. Set_Language must run before LANG, Get_Sound before any sound call, and Init_FadeOut
 * before the fade. The Update_ methods advance time-based state each frame, and the Draw_ methods
 * apply it with GUI calls, so they belong in OnGUI.
 */
using UnityEngine;
using System.Collections;
using System;

public class utils : MonoBehaviour {
  // Sound.............................................................................
  public static bool    sound_an;
  private static AudioSource audio_ambiente;
  // Sprachen..........................................................................
  public static string cur_lang;
  // Drehung..........................................................................
  private static bool dreh_screen = false;
  // FX................................................................................
  public static Rect lastMausRect;
  private static Rect rectFX;

  private static Vector2 centerFX;
  private static float scaleFX;
  private static float startFX; 
  private static float alphaFX; 
  private static Texture2D bmpFX;

  private static Vector2 fadeCenter;
  private static float fadeStart;
  private static bool fadeMode;
  private static Vector2 fadeScale;
  private static float fadeStartzeit;

  /// <summary>
  /// Entries sit at indices 1 to lang_anzahl and index 0 stays unused, so at most 999 lines fit.
  /// </summary>
  private static string[] lang_variable     = new string[1000];
  private static string[] lang_uebersetzung = new string[1000];
  private static int lang_anzahl = 0;

  private static float zoom_faktor = 1f;
  private static bool activeFX     = false;

  public static void Set_Language() {
    if( Application.systemLanguage == SystemLanguage.German ) cur_lang = "de";
    else cur_lang = "en";

    Read_LangFile();
  }

  public static string LANG( string was) {
    string erg = string.Empty;

    // Linear search from index 1. An unknown key yields an empty string, and with duplicate keys
    // the first one read wins.
    for( int i=1; i<=lang_anzahl; i++) {
      if( lang_variable[ i] == was) {
        erg = lang_uebersetzung[ i];
        break;
      }
    }

    return erg;
  }

  private static void Read_LangFile() {
    lang_anzahl = 0;

    // Datei einlesen....
    string dateiname = "_lang/lang_" + cur_lang;
    TextAsset fileTA = Resources.Load( dateiname) as TextAsset;
    string[] datensatz = fileTA.text.Replace("\r", "").Split('\n');

    // Jeden Einzeldatensatz herausfiltern...
    for( int i=0; i < datensatz.Length; i++) {
      // Lines of three characters or fewer, blanks included, are skipped. Each kept line is split
      // at ';' with the key in the first field and the text in the second.
      if( datensatz[ i].Length > 3) {
        string[] unterste = datensatz[ i].Split(';');
        lang_anzahl++;
        lang_variable[ lang_anzahl]     = unterste[0];
        lang_uebersetzung[ lang_anzahl] = unterste[1];
      }
    }
  }

  public static bool MausRect( Rect r) {
    // Recorded only while no flash runs, so Init_FX animates the last rectangle tested before the
    // click and a running flash keeps its position.
    if( !activeFX) lastMausRect = r;

    float mausx, mausy;

    mausx = Input.mousePosition.x;
    // Input has y=0 at the bottom while GUI rects start at the top: on a 600-pixel screen a mouse
    // y of 100 becomes 500.
    mausy = Mathf.Abs(Input.mousePosition.y-Screen.height);

    // Strict comparisons, so a point exactly on an edge counts as outside.
    if( mausx > r.x && mausx < r.x+r.width && mausy > r.y && mausy < r.y+r.height) return true;

    return false;
  }

  public static void Init_FadeOut() {
    fadeScale  = new Vector2( 1f, 1f);
    fadeCenter = new Vector2( Screen.width/2, Screen.height/2);
    fadeMode   = false;
  }

  public static void Show_FadeOut( bool zustand) {
    Debug.Log("Show_FadeOut() " + zustand);
    fadeStart = Time.time;
    fadeMode = zustand;

    // true collapses the GUI horizontally from full width, and false starts from a width of 0.001
    // and opens it.
    if(      zustand ) fadeScale  = new Vector2( 1f,   1f);
    else               fadeScale  = new Vector2( 0.001f, 1f);
  }
  
  public static void Update_FadeOut() {
    if(      Input.GetKeyDown("1") ) Show_FadeOut( true);
    if(      Input.GetKeyDown("2") ) Show_FadeOut( false);

    // Sonderfall, da hier die Zeit-Differenz sehr groß ist und somit Sprung auf -1 eintritt
    if(  fadeMode && fadeScale.x == 0.001f)  return;
    if( !fadeMode && fadeScale.x == 1f)      return;

    // Both directions take half a second: 0.25 s after Show_FadeOut(true) the width is 1 - 0.25*2
    // = 0.5.
    if( fadeMode) {
      fadeScale.x = 1f - ( Time.time - fadeStart) * 2f;
      if( fadeScale.x < 0.001f ) fadeScale.x = 0.001f;
    }
    if( !fadeMode) { 
      fadeScale.x = (Time.time - fadeStart)*2f;
      if( fadeScale.x < 0.001f) fadeScale.x = 0.001f;
      if( fadeScale.x > 1f)     fadeScale.x = 1f;
    }
  }

  public static void Draw_FadeOut() {
    // Multiplies into GUI.matrix, so it affects every GUI draw after it in the same OnGUI pass
    // until the matrix is reset.
    GUIUtility.ScaleAroundPivot( fadeScale, fadeCenter);
  }

  public static void Init_FX() {
    // Grafik hernehmen
    rectFX = lastMausRect;
    centerFX = new Vector2( rectFX.x + rectFX.width/2, rectFX.y + rectFX.height/2);
    activeFX = true;
    startFX = Time.time;
    scaleFX = 1f;
    alphaFX = 1f;

    Klang( "click");

    // Loaded once and reused by later flashes.
    if( bmpFX == null) bmpFX = Resources.Load("fx/fx_button") as Texture2D;
  }

  public static void Update_FX() {
    if( !activeFX) return;  // Animations-Flag ist aus... es gibt nichts zu tun...

    // Skalieren
    scaleFX = 1f + (Time.time - startFX) * 2f;
    // Scale grows 2 per second up to 1.5, and alpha falls 4 per second: at 0.125 s scale is 1.25
    // and alpha 0.5, and at 0.25 s the flash ends.
    if( scaleFX > 1.5f) { scaleFX = 1.5f; }

    // Transparenz auf Null setzen
    alphaFX = 1f - (Time.time - startFX) * 4f;
    // AlphaFaktor anpassen
    if( alphaFX <= 0) {
      activeFX = false;
    }
  }

  /// <summary>
  /// Resetting to the identity matrix afterwards also drops any scaling set earlier in the same
  /// pass, such as Draw_FadeOut's.
  /// </summary>
  public static void Draw_FX() {
    if( bmpFX != null) {
      // Aplha-Faktor bestimmen
      GUI.color = new Color( 1, 1, 1, alphaFX);
      // Skalieren
      GUIUtility.ScaleAroundPivot( new Vector2( scaleFX, scaleFX), centerFX);

      GUI.DrawTexture( rectFX, bmpFX);

      // Zurücksetzen
      GUI.matrix = Matrix4x4.identity;
      // Aplha-Faktor wieder auf Normal setzen
      GUI.color = new Color( 1, 1, 1, 1);
    }
  }

  /// <summary>
  /// Coroutine waiting one second; it only waits when run through StartCoroutine or yielded from
  /// another coroutine.
  /// </summary>
  public static IEnumerator Pause()     { yield return new WaitForSeconds(1); }

  public static void Get_Sound() {
    // A missing preference defaults to 1, so sound is on at first start.
    if( PlayerPrefs.GetInt( "sound", 1) == 1 ) { sound_an = true; }
    else { sound_an = false; }
  }

  /// <summary>
  /// Saves sound_an and mutes or restores only the looping ambient source; one-shot sounds check
  /// sound_an when they start.
  /// </summary>
  public static void Set_Sound() {
    if( sound_an ) {
      PlayerPrefs.SetInt( "sound", 1);
			if( audio_ambiente != null) audio_ambiente.volume = 1;
  	} else {
      PlayerPrefs.SetInt( "sound", 0);
			if( audio_ambiente != null) audio_ambiente.volume = 0;
  	}
	}
 
  /// <summary>
  /// Reuses one looping AudioSource across calls, replacing its clip, so only one ambient track
  /// plays; its GameObject keeps the first track's name.
  /// </summary>
  public static void Ambiente( string was) {
    if( !sound_an) return;

    AudioClip sound = Resources.Load("sound/" + was) as AudioClip;
    if( sound == null) return;

    // Audio_Ambiente–GameObject noch nicht vorhanden
    if( audio_ambiente == null) {
      // GameObject erstellen für die Aufnahme der Sounds.....
      GameObject go = new GameObject( "ambient_" + was);

      // Füge einen AudioSource-Component hinzu
      audio_ambiente = go.AddComponent( "AudioSource") as AudioSource;
    }

    // Sound starten....
    audio_ambiente.clip = sound;
    audio_ambiente.loop = true;
		audio_ambiente.Play();
  }

  /// <summary>
  /// Each call creates its own GameObject and AudioSource, destroyed once the clip's length has
  /// passed. It returns that length in seconds, or 0 when sound is off or the clip is missing.
  /// </summary>
  public static float Klang( string was) {
		if( !sound_an) return 0;

   	AudioClip sound = Resources.Load( "sound/" + was) as AudioClip;
   	if( sound == null) return 0;

   	// GameObject erstellen für die Aufnahme der Sounds.....
   	GameObject go = new GameObject( "sound_" + was);

   	// Füge einen AudioSource-Component hinzu
   	AudioSource sp = go.AddComponent( "AudioSource") as AudioSource;

   	// Sound starten....
   	sp.clip = sound;
		sp.Play();

    float sound_time = sound.length;

  	// Schalldestroy
  	Destroy( go, sound_time);

    return sound_time;
	}

	/// <summary>
	/// Coroutine waiting 0.3 seconds, started the same way as Pause.
	/// </summary>
	public static IEnumerator WaitKlick() { yield return new WaitForSeconds(0.3f); }
}
