/*
 * Keeps a 100-place high-score table for each skill level in PlayerPrefs, with name, date and
 * score stored as strings under keys ending in _<skill>_<place>. Read loads the table for
 * akt_skill into Scores. Make_Eintrag reads the table, inserts a score and writes every place
 * back. Reset overwrites the stored places with empty defaults.
 */
using UnityEngine;

public class hiscore : MonoBehaviour {
	/// <summary>
	/// Index 0 is blank, so akt_skill 1 to 3 indexes the names directly.
	/// </summary>
	public static string[] skill_name = { "", "Einfach","Mittel","Schwer"};
	public static int akt_skill = 1;

	public static int hs_akt_seite = 1;
	public static int hs_pro_seite = 16;

	private static int hs_max_plaetze = 100;
	public static int hs_modus = 0; //0=show 1=input HS

	public class ScoreEntry {
		public string name;
		/// <summary>
		/// Kept as text; an empty string marks a free place.
		/// </summary>
		public string punkte;
		public string datum;
	}

	public static ScoreEntry[] Scores;

	private static string eintrag_name;
	private static int eintrag_punkte;

	//------------------
	public static void Make_Eintrag(string wer, int punkte){
		Read();		

		int index = -1;

		// finde Platz

		for( int i=hs_max_plaetze-1 ; i>=0 ; i-- ){

			if (Scores[i].punkte == string.Empty || punkte >= int.Parse(Scores[i].punkte)) {
				index = i;
			}
		}

		if (index >= 0) {
			Debug.Log ("platz: " + index);

			// kopiere alle um 1 weiter
			for (int i=hs_max_plaetze-1 ; i>index ; i--) {
				Scores[i].punkte = Scores[i-1].punkte;
				Scores[i].datum = Scores[i-1].datum;
				Scores[i].name = Scores[i-1].name;
			}

			Scores[index].punkte = punkte.ToString ();
			Scores[index].name = wer;

			string datum = System.DateTime.Now.ToString("dd.MM.yy");
			Scores[index].datum = datum;
			Debug.Log ("datum: " + datum);
		}

		Write();

	}

	//------------------
	public static void Read(){
		Scores = new ScoreEntry[hs_max_plaetze];

		for( int i=0 ; i<hs_max_plaetze ; i++ ){
				Scores[i] = new ScoreEntry();
		
				Scores[i].name = PlayerPrefs.GetString("hs_name_" + akt_skill + "_" + i,"---");
				Scores[i].datum = PlayerPrefs.GetString("hs_datum_" + akt_skill + "_" + i,string.Empty);
				Scores[i].punkte = PlayerPrefs.GetString("hs_punkte_" + akt_skill + "_" + i,string.Empty);
		}
	}
	
	//------------------
	private static void Write(){

		for( int i=0 ; i<hs_max_plaetze ; i++ ){
				
			PlayerPrefs.SetString("hs_name_" + akt_skill + "_" + i, Scores[i].name);
			PlayerPrefs.SetString("hs_datum_" + akt_skill + "_" + i, Scores[i].datum);
			PlayerPrefs.SetString("hs_punkte_" + akt_skill + "_" + i, Scores[i].punkte);
		}
	}

	//------------------
	public static void Reset(){
		Debug.Log ("HS_Reset()");
		// Writes the same defaults that Read falls back to, for akt_skill only; Scores keeps its
		// old contents until Read runs again.
		for( int i=0 ; i<hs_max_plaetze ; i++ ){

			PlayerPrefs.SetString("hs_name_" + akt_skill + "_" + i, "---");
			PlayerPrefs.SetString("hs_datum_" + akt_skill + "_" + i, string.Empty);
			PlayerPrefs.SetString("hs_punkte_" + akt_skill + "_" + i,string.Empty);
	
		}

	}

}
