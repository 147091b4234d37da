/*
 * Builds a screen layout from a comma-separated text file in Resources and paints it in each GUI
 * pass. Init_GUI_Config reads gui_pfad/<datei>, one element per line, scales the coordinates from
 * a 480x800 design to the screen and fills t_element. Draw paints the elements in file order and
 * hands the background particles to Effects at an anim element. Update forwards each frame to
 * Effects, and GetRect gives other code an element's screen rect by id.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {
	private static float scx = 0;
	private static float scy = 0;

	public class c_element {
		/// <summary>
		/// Whole first field of the line, type prefix included, such as button_ok; GetRect matches
		/// against it.
		/// </summary>
		public string id;
		/// <summary>
		/// 1 button, 2 input, 3 img, 99 anim; bgcolor, empty and unknown lines stay 0, which Draw
		/// skips.
		/// </summary>
		public int Kind;
		public Rect rect;
		public Texture2D Image;
		public Texture2D SecondaryImage;
		public Rect border;
	}

	public static string gui_pfad = "gui_1";
	/// <summary>
	/// One slot per file line in file order, including lines that produce no element.
	/// </summary>
	public static c_element[] t_element;

	void Start() {		
		
	}

	public static void  Update(){
		Effects.Update();
	}

	public static void Draw () {

		if( t_element == null) { return;}
		for( int i=0 ; i<t_element.Length ; i++){
			
			// Kinds 1 to 3 are all painted the same way, as a stretched texture.
			if( t_element[i].Kind == 1){ //bmp
				GUI.DrawTexture(t_element[i].rect,t_element[i].Image);
			}
			
			if( t_element[i].Kind == 2){ //input
				GUI.DrawTexture(t_element[i].rect,t_element[i].Image);
			}

			if( t_element[i].Kind == 3){ //img
				GUI.DrawTexture(t_element[i].rect,t_element[i].Image);
			}

			if( t_element[i].Kind == 99){ //fx
				Effects.Draw_HG();
			}

		}
	}
	
     public static void Init_GUI_Config(string datei){
          scx = Screen.width / 480.0f;
          scy = Screen.height / 800.0f;

          // Centres the 480-wide design once it is scaled by the height factor: on 1200x800 the
          // offset is (1200 - 480) / 2 = 360.
          float akt_offset_x = (Screen.width - (480.0f*scy))/2;

          // Clearing the particles first lets the anim lines of the new file start from an empty
          // set.
          Effects.Reset();

          // falls Pfad am Ende ein "/" hat -> abschneiden!
          if (gui_pfad.Substring(gui_pfad.Length - 1, 1) == "/") {
              gui_pfad = gui_pfad.Substring(0, gui_pfad.Length - 1);
          }

          TextAsset bindata = Resources.Load(gui_pfad + "/" + datei) as TextAsset;
          if( bindata == null){
               Debug.Log("ERROR: " + gui_pfad + "/" + datei);
               return;
          }
          // The '\r' of files with Windows line ends is dropped, so the last field of a line keeps
          // only its value.
          string alle = bindata.text.Replace("\r", "");
          string[] zeilen = alle.Split("\n"[0]);
          t_element = new c_element[zeilen.Length];
          for( int i=0 ; i<zeilen.Length ; i++){
               
               t_element[i] = new c_element();

               // The first field's text before its first underscore picks the type, so
               // "button_ok,10,20,100,50,ok" is a button.
               string[] t_div = zeilen[i].Split(","[0]);
               string[] t_div1 = t_div[0].Split("_"[0]);

               // Only "//" after the first character skips the line, leaving an empty element; a
               // line that starts with "//" is parsed like any other.
               if(zeilen[i].IndexOf("//")>0){continue;} // Abbruch, wenn Komentarzeile...

               // Both axes then use the height factor, so the design keeps its aspect ratio: on
               // 1200x800 the example button becomes rect (370, 20, 100, 50).
               scx = scy;

			switch(t_div1[0]){
				case  "bgcolor":
					// Components given as 0..255 integers are divided into Unity's 0..1 range; the
					// element itself stays Kind 0 and is not drawn.
					int r = int.Parse(t_div[1]) ;
					int g = int.Parse(t_div[2]) ;
					int b = int.Parse(t_div[3]) ;
				
					Debug.Log("BG RGB: " + r + " " + g + " " + b);

					Camera.main.backgroundColor = new Color(r/255.0f,g/255.0f,b/255.0f);
					break;

                    case "button":
                         t_element[i].id = t_div[0];
                         t_element[i].Kind = 1; // Button

                         t_element[i].rect = new Rect(int.Parse(t_div[1]) * scx + akt_offset_x ,
                                                       int.Parse(t_div[2]) * scy,
                                                       int.Parse(t_div[3]) * scx,
                                                       int.Parse(t_div[4]) * scy );

                         // The sixth field names a texture in the same gui_pfad folder.
                         t_element[i].Image = Load_Element(t_div[5]);
                         break;

                    case "input":
                         t_element[i].id = t_div[0];
                         t_element[i].Kind = 2; // INPUT

                         t_element[i].rect = new Rect(int.Parse(t_div[1]) * scx + akt_offset_x,
                                                       int.Parse(t_div[2]) * scy,
                                                       int.Parse(t_div[3]) * scx,
                                                       int.Parse(t_div[4]) * scy );

                         t_element[i].Image = Load_Element(t_div[5]);
                         break;

                    case "img":
                         t_element[i].id = t_div[0];
                         t_element[i].Kind = 3; // IMG

                         t_element[i].rect = new Rect(int.Parse(t_div[1]) * scx + akt_offset_x,
                                                       int.Parse(t_div[2]) * scy,
                                                       int.Parse(t_div[3]) * scx,
                                                       int.Parse(t_div[4]) * scy );

                         t_element[i].Image = Load_Element(t_div[5]);
                         break;

                    case "anim":
                         // No rect or id: the element only marks where in the draw order
                         // Effects.Draw_HG runs. wolken adds three clouds, question adds five
                         // question marks, and any other value adds nothing.
                         t_element[i].Kind = 99;

				switch(t_div[1]){
					case "wolken":
						Effects.Init_Particle("wolke",3);
						break;

					case "question":
						Effects.Init_Particle("question",5);
						break;
				}

                         break;
               }
          }

     }

     private static Texture2D Load_Element(string datei){
          // Resources.Load returns null for a missing name, which leaves the element's Image null.
          Texture2D bmp = Resources.Load(gui_pfad + "/" + datei) as Texture2D;
          return bmp;
     }

	/// <summary>
	/// Returns the first element whose id equals was, or a zero rect when nothing is loaded or no
	/// id matches.
	/// </summary>
	public static Rect GetRect(string was){
		Rect r = new Rect(0,0,0,0);

		if( t_element == null) { return r;}
		for( int i=0 ; i<t_element.Length ; i++){
			if( t_element[i].id == was ){ 
				return t_element[i].rect;
			}
		}

		return r;
	}

}
