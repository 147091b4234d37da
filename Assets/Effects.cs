/*
 * Runs the game's screen effects from static state, advanced once a frame by Update and painted in
 * the GUI pass by Draw. The effects are drifting background particles, a bitmap jiggle, a text
 * jiggle and a sliding curtain. Each effect is switched on by its Init_ call, which fills static
 * fields that its Update_ and Draw_ methods then read. The bitmap and text jiggles share one mode,
 * end time, rectangle, pivot, scale and rotation, so starting one while the other runs changes
 * both. Particles at depth 0 are painted apart from Draw, through Draw_HG.
 */
using UnityEngine;

public class Effects : MonoBehaviour {

	// Partikel-System
	public class c_particle {
		public Texture2D Image;
		public Rect rect;
		/// <summary>
		/// 1 or 2 makes Update_Particle turn the particle back at the screen sides; any other value
		/// lets it drift away.
		/// </summary>
		public int Kind;
		/// <summary>
		/// Passed straight into the GUI colour alpha when drawing; every particle type sets it to
		/// 100.
		/// </summary>
		public float alpha;
		public float verstecken_timer = 0;
		/// <summary>
		/// Depth layer: 0 or less is painted by Draw_Particle_HG, above 0 by Draw_Particle; every
		/// type New_Particle knows sets 0.
		/// </summary>
		public int tiefe;
		/// <summary>
		/// Pixels per second; these defaults remain only for a type New_Particle does not
		/// recognise.
		/// </summary>
		public float VelocityX = -30, VelocityY = -20;
	}
	public static int cnt_particle = 0;	
	/// <summary>
	/// Particles sit in slots 1 through cnt_particle and slot 0 stays empty, so the array holds ten
	/// at most.
	/// </summary>
	public static c_particle[] t_particle = new c_particle[11];

	private static float timer_particle = 0;
	private static float move_timer = 0;

	// Vorhang
	public static bool vorhang_an = false;
	/// <summary>
	/// 1 grows from the top edge, 2 from the left, 3 from the right, 4 from the bottom; 0 passed to
	/// Init_Vorhang asks for a random mode.
	/// </summary>
	public static int vorhang_mode = 0;
	static Texture2D bmpVorhang;
	public static Rect rectVorhang;
	/// <summary>
	/// Target that rectVorhang eases toward: the full screen after Init_Vorhang, the collapsed
	/// start strip after Exit_Vorhang.
	/// </summary>
	public static Rect zielVorhang;
	/// <summary>
	/// Set once the curtain has reached zielVorhang, so callers can wait for a slide to end;
	/// Init_Vorhang and Exit_Vorhang clear it.
	/// </summary>
	public static bool vorhang_fertig = false;
	/// <summary>
	/// Mode of the previous curtain, so a random pick never repeats it twice in a row.
	/// </summary>
	static int vorhang_mode_last=0;

	// Jiggle
	public static bool jiggle_an = false;
	static int jiggle_mode = 0;
	static Texture2D bmpJiggle;

	static string txtJiggle;
	static Font fntJiggle;
	static int fntSizeJiggleText;

	static float jiggle_ende;
	static float jiggle_rot;
	public static float jiggle_scale;
	static Rect rectJiggle;
	/// <summary>
	/// Pivot for scaling and rotation: the screen centre, which is also the centre of rectJiggle.
	/// </summary>
	static Vector2 jiggle_center;

	// jiggletext
	public static bool jiggleText_an = false;
	static Font fntJiggleText;
	static Color jiggle_color;

	public static void Update () {
	
		// Pressing J starts a three-second jiggle of the fx/falsch bitmap in mode 3, scaling and
		// rotating together.
		if( Input.GetKeyDown("j")){
			Init_Jiggle("falsch",3,3);
		}

		// Partikel... im BG
		Update_Particle();

		

		// Jiggle...
		Update_Jiggle();

		// JiggleText...
		Update_JiggleText();

		// Vorhang...
		Update_Vorhang();
		
	}

	/// <summary>
	/// GuiManager reaches this call at an anim element, so layout elements listed before that line
	/// end up under the particles and those after it on top.
	/// </summary>
	public static void Draw_HG(){ // wird im Draw()... von GuiManager aufgerufen
		Draw_Particle_HG();
		
	}
	

	public static void Draw () {
		
        Draw_Particle(); //Tiefe = 1

		Draw_Jiggle();		
		
		Draw_JiggleText();

		Draw_Vorhang();
	}

	/// <summary>
	/// Only zeroes the count, so new particles fill from slot 1 again; old objects stay in the
	/// array, but every loop stops at cnt_particle.
	/// </summary>
	public static void Reset () {
		cnt_particle = 0;
	}

	public static void Init_Particle(string s_typ,int anzahl){
		for(int i=1;i<=anzahl;i++){
			New_Particle(s_typ);
		}
	}

	/// <summary>
	/// Builds one particle and appends it at slot cnt_particle+1. An unknown type is still
	/// appended, with no image, a zero rect, Kind 0 and the default velocity.
	/// </summary>
	static void New_Particle(string s_typ){

		c_particle h = new c_particle();

		switch (s_typ){
			case "wolke":
				h.Image = Resources.Load("fx/wolke") as Texture2D;
				h.tiefe = 0;
				break;
			case "hballon":
				h.Image = Resources.Load("fx/hballon") as Texture2D;
				h.tiefe = 0;
				break;
			case "question":
				h.Image = Resources.Load("fx/question") as Texture2D;
				h.tiefe = 0;
				break;
		}

		float wid=0;
		float px=0,py=0;

		if(s_typ == "wolke") {
			h.Kind = 1;
			// Clouds are squares between a third and two thirds of the screen height, 267 to 533
			// pixels on an 800-pixel screen, placed so up to half of one may hang past an edge.
			wid = Random.Range(Screen.height /1.5f,Screen.height/3f);
			px = Random.Range(-wid/2,Screen.width-wid/2);
			py = Random.Range(-wid/2,Screen.height-wid/2);

			h.rect = new Rect(px, py, wid, wid);
			// The int range gives 10 to 29 pixels a second; the draw from 0 to 99 reverses the
			// direction for 50 and up, half the cases.
			h.VelocityX = Random.Range(10,30);
			if(Random.Range(0,100) >= 50){ h.VelocityX *= -1;}
			h.VelocityY = 0;
			h.alpha = 100;
			h.verstecken_timer = Time.time ;
		}

		if(s_typ == "hballon") {
			h.Kind = 1;
			wid = Random.Range(Screen.height /5,Screen.height/7);
			px = Random.Range(-wid/2,Screen.width-wid/2);
			// Balloons keep to a band at the top, starting no lower than a seventh of the height
			// less half their size, and move slower, at 5 to 10 pixels a second.
			py = Random.Range(0,Screen.height/7-wid/2);

			h.rect = new Rect(px, py, wid, wid);
			h.VelocityX = Random.Range(5f,10f);
			if(Random.Range(0,100) >= 50){ h.VelocityX *= -1;}
			h.VelocityY = 0;
			h.alpha = 100;
			h.verstecken_timer = Time.time ;
		}

		if(s_typ == "question") {
			h.Kind = 1;
			wid = Random.Range(Screen.height /4f,Screen.height/3f);
			px = Random.Range(-wid/2,Screen.width-wid/2);
			// Unlike clouds, a question mark may start with its top at the bottom edge, just below
			// the visible area.
			py = Random.Range(-wid/2,Screen.height);

			h.rect = new Rect(px, py, wid, wid);
			h.VelocityX = Random.Range(10,30);
			if(Random.Range(0,100) >= 50){ h.VelocityX *= -1;}
			h.VelocityY = 0;
			h.alpha = 100;
			h.verstecken_timer = Time.time ;
		}

		cnt_particle++;
		t_particle[cnt_particle] = h;
	
	}

	static void  Update_Particle(){
		for( int i=1 ; i <= cnt_particle ; i++){
			// Scaling by frame time makes the velocity pixels per second: 20 at 60 frames a second
			// moves about a third of a pixel each frame.
			t_particle[i].rect.x += t_particle[i].VelocityX * Time.deltaTime;
			t_particle[i].rect.y += t_particle[i].VelocityY * Time.deltaTime;

			bool bounce=false;
			if (t_particle[i].Kind == 1) {
				bounce = true;
			}

			if (t_particle[i].Kind == 2) {
				bounce = true;
			}

			

			if (bounce==true){
				// A particle turns only after it has fully left the screen: at x = -width its
				// right edge meets the left side. Clamping before reversing stops it from flipping
				// again next frame while still outside.
				if( t_particle[i].rect.x <= -t_particle[i].rect.width ){
					t_particle[i].rect.x = -t_particle[i].rect.width;
					t_particle[i].VelocityX *= -1;
				}
				if( t_particle[i].rect.x >= Screen.width){
					t_particle[i].rect.x = Screen.width;
					t_particle[i].VelocityX *= -1;
				}
			}
		}
	}
	static void Draw_Particle_HG(){
		for( int i=1 ; i <= cnt_particle ; i++){
			if (t_particle[i].tiefe > 0) {
				continue;
			}

			GUI.color = new Color(1,1,1,t_particle[i].alpha);
			GUI.DrawTexture(t_particle[i].rect,t_particle[i].Image);
		}
		// Resetting to white keeps later GUI draws from taking the last particle's alpha.
		GUI.color = new Color(1,1,1);
	}
	static void Draw_Particle(){
		for( int i=1 ; i <= cnt_particle ; i++){
			if (t_particle[i].tiefe <= 0) {
				continue;
			}

			GUI.DrawTexture(t_particle[i].rect,t_particle[i].Image);
		}
		GUI.color = new Color(1,1,1);
	}

	//--------------------------------------------------
	// Text jiggle...besser zum jiggeln findig
	//--------------------------------------------------
	public static void Init_JiggleText(string was,int mode, float dauer, Color col){

		txtJiggle = was;

		jiggle_mode = mode;
		// Mode 0 below picks 1, 2 or 3, since the int Random.Range excludes its upper bound of 4.
		fntJiggle= Resources.Load("fonts/Arial Black") as Font;

		if( jiggle_mode == 0){ jiggle_mode = Random.Range(1,4);}

		// The box is two thirds of the screen width and a quarter as tall, centred: on 480x800 it
		// is 320x80 at (80, 360), with the pivot at (240, 400).
		float b = Screen.width/1.5f;
		float h = b/4;
		float x = (Screen.width - b)/2;
		float y = (Screen.height-h)/2;

		rectJiggle = new Rect(x,y,b,h);

		jiggle_center = new Vector2(Screen.width/2, Screen.height/2);

		// Two thirds of the box height, 53 for an 80-pixel box.
		fntSizeJiggleText = (int)(h/1.5f);

		jiggle_scale = 1;
		jiggle_rot = 0;
		// Start values clear any previous jiggle, so a mode that moves only scale or only rotation
		// leaves the other at rest.
		jiggle_ende = Time.time + dauer;
		jiggleText_an = true;
		jiggle_color = col;
	}
	static void Update_JiggleText(){
		if( jiggleText_an == false ) { return;}

		// Timeout???
		if( Time.time < jiggle_ende ) {
			switch (jiggle_mode){
				case 1:
					// |sin| lies in 0..1, so the scale pulses between 0.5 and 1.5, repeating about
					// every 0.63 s.
					jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5))+0.5f; // min = 0, max = 1.5
					break;

				case 2:
					// Swings between -20 and +20 degrees, with a period of about 1.26 s.
					jiggle_rot  =  Mathf.Sin(Time.time*5) * 20;
					break;

				case 3:
					jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5))+0.5f; // min = 0, max = 1.5
					jiggle_rot  =  Mathf.Sin(Time.time*5) * 20;
					break;
			}
			
		}else{
			// After the end time the effect switches off and Draw stops painting it; scale and
			// rotation keep their last values.
			jiggleText_an = false;
		}
	}
	static void Draw_JiggleText(){
		if( jiggleText_an == false ) { return;}

		// These settings change the shared skin's label style and are not restored, so later
		// labels also get this colour, font, size and centring.
		GUI.skin.label.normal.textColor = jiggle_color;
		GUI.skin.label.font = fntJiggle;
		GUI.skin.label.fontSize = fntSizeJiggleText;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        // IMMER am Schluss vom OnGui() aufrufen...denn hier wird ZOOM + ROTe in RESET gesetzt ... sonst wird alles getrimmt...
				GUIUtility.ScaleAroundPivot(new Vector2(jiggle_scale,jiggle_scale), jiggle_center); // Funktioniert mit Matrix... warum auch immer...
				GUIUtility.RotateAroundPivot(jiggle_rot, jiggle_center); // Funktioniert mit Matrix... warum auch immer...

				GUI.Label(rectJiggle,txtJiggle);	

		// Identity drops the scale and rotation, so later GUI calls are drawn untransformed; it
		// also discards any matrix that was set earlier.
		GUI.matrix = Matrix4x4.identity;

	}


	//--------------------------------------------------
	// Bitmap jiggle...besser zum jiggeln findig
	//--------------------------------------------------
	public static void Init_Jiggle(string was,int mode, float dauer){

		// Resources.Load returns null when fx/<was> is missing, which leaves bmpJiggle null.
		bmpJiggle = Resources.Load("fx/" + was ) as Texture2D;

		jiggle_mode = mode;
		if( jiggle_mode == 0){ jiggle_mode = Random.Range(1,4);}

		float b = Screen.width/1.5f;
		float h = b/4;
		float x = (Screen.width - b)/2;
		float y = (Screen.height-h)/2;

		rectJiggle = new Rect(x,y,b,h);

		jiggle_center = new Vector2(Screen.width/2, Screen.height/2);

		jiggle_scale = 1;
		jiggle_rot = 0;
		jiggle_ende = Time.time + dauer;
		// Only jiggle_an is set; the text jiggle has its own flag but uses the same timing fields.
		jiggle_an = true;
	}
	static void Update_Jiggle(){
		if( jiggle_an == false ) { return;}

		// Timeout???
		if( Time.time < jiggle_ende ) {
			switch (jiggle_mode){
				case 1:
					jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5))+0.5f; // min = 0, max = 1.5
					break;

				case 2:
					jiggle_rot  =  Mathf.Sin(Time.time*5) * 20;
					break;

				case 3:
					jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5))+0.5f; // min = 0, max = 1.5
					jiggle_rot  =  Mathf.Sin(Time.time*5) * 20;
					break;
			}
			
		}else{
			jiggle_an = false;
		}
	}
	static void Draw_Jiggle(){
		if( jiggle_an == false ) { return;}

        // IMMER am Schluss vom OnGui() aufrufen...denn hier wird ZOOM + ROTe in RESET gesetzt ... sonst wird alles getrimmt...
				GUIUtility.ScaleAroundPivot(new Vector2(jiggle_scale,jiggle_scale), jiggle_center); // Funktioniert mit Matrix... warum auch immer...
				GUIUtility.RotateAroundPivot(jiggle_rot, jiggle_center); // Funktioniert mit Matrix... warum auch immer...

				// The texture is stretched to fill the 4:1 rectJiggle, whatever its own shape.
				GUI.DrawTexture(rectJiggle,bmpJiggle);

		GUI.matrix = Matrix4x4.identity;

	}


	//--------------------------------------------------
	// Vorhang...
	//--------------------------------------------------
	public static void Init_Vorhang(int mode,bool schon_da){
		vorhang_mode = mode;
		if( vorhang_mode == 0){ 
			// Draws until it gets a mode from 1 to 4 that differs from the last one; the == 0 test
			// forces at least one draw. With last mode 2, the pick comes from 1, 3 and 4.
			while(vorhang_mode == vorhang_mode_last || vorhang_mode == 0 ){
				vorhang_mode = Random.Range(1,5);
			}
		}
		vorhang_mode_last = vorhang_mode;

		bmpVorhang = Resources.Load("fx/vorhang_1") as Texture2D;

		// Opening always aims at the full screen; mode 3, for one, starts as a zero-width strip at
		// the right edge that grows leftward.
		zielVorhang = new Rect(0,0,Screen.width,Screen.height);

		switch (vorhang_mode){
			case 1:
				rectVorhang = new Rect(0,0,Screen.width,0);
				break;

			case 2:
				rectVorhang = new Rect(0,0,0,Screen.height);
				break;

			case 3:
				rectVorhang = new Rect(Screen.width,0,0,Screen.height);
				break;

			case 4:
				rectVorhang = new Rect(0,Screen.height,Screen.width,0);
				break;
		}

		vorhang_an = true;
		vorhang_fertig = false;

		// A curtain that is already there starts on its target, so only Exit_Vorhang moves it.
		if( schon_da == true){
			rectVorhang = new Rect(0,0,Screen.width,Screen.height);
		}
	}

	/// <summary>
	/// Sends the curtain back to the strip its mode opened from and clears vorhang_fertig, so
	/// Update_Vorhang moves it again; vorhang_an stays set.
	/// </summary>
	public static void Exit_Vorhang(){
		
		switch (vorhang_mode){
			case 1:
				zielVorhang = new Rect(0,0,Screen.width,0);
				break;

			case 2:
				zielVorhang = new Rect(0,0,0,Screen.height);
				break;

			case 3:
				zielVorhang = new Rect(Screen.width,0,0,Screen.height);
				break;

			case 4:
				zielVorhang = new Rect(0,Screen.height,Screen.width,0);
				break;
		}
		vorhang_fertig = false;
	}
	static void Update_Vorhang(){

		if( vorhang_an == false ) {return;}
		if( vorhang_fertig == true ) {return;}

		// The lerp factor is a step per frame's time, so the curtain moves alike at any time of
		// play; at 50 frames a second each step covers a tenth of the way left.
		float anteil = Time.deltaTime*5;

		float x = Mathf.Lerp(rectVorhang.x,zielVorhang.x ,anteil);
		float y = Mathf.Lerp(rectVorhang.y,zielVorhang.y ,anteil);
		float w = Mathf.Lerp(rectVorhang.width,zielVorhang.width ,anteil);
		float h = Mathf.Lerp(rectVorhang.height,zielVorhang.height ,anteil);

		rectVorhang = new Rect(x,y,w,h);

		// Done once each value rounds to its integer target; the rect is not snapped. With a tenth
		// of the gap per frame at 50 fps, an 800-pixel gap takes about 70 frames, around 1.4 s, to
		// fall under half a pixel.
		if( 	Mathf.Round(rectVorhang.x) == zielVorhang.x &&
				Mathf.Round(rectVorhang.y) == zielVorhang.y &&
				Mathf.Round(rectVorhang.width) == zielVorhang.width &&
				Mathf.Round(rectVorhang.height) == zielVorhang.height 
		){
			vorhang_fertig = true;
		}
	}
	static void Draw_Vorhang(){
		if( vorhang_an == false ) {return;}


		// Drawn as long as vorhang_an is set, even after the slide has ended.
		GUI.DrawTexture(rectVorhang,bmpVorhang);	
		
	}

}
