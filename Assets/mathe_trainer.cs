/*
 * Drives the whole app as a screen state machine keyed by the static modus number. Start computes
 * screen scale factors, restores the saved avatar, GUI theme and language, and enters the main
 * menu. Each frame, Update and OnGUI switch on modus to run one screen's click handler and drawing
 * method, then run the shared GuiManager, utils and Effects passes. Each Init_ method loads that
 * screen's layout through GuiManager.Init_GUI_Config, calls werbung.Show_Werbung(true), prepares
 * static state and sets modus as its last step, so the next Update and OnGUI dispatch to the new
 * screen. Player choices for avatar, theme, language, multiplication mode and score name persist
 * in PlayerPrefs.
 */
using System;
using UnityEngine;

/// <summary>
/// All state is static, so the static Init_ methods can change screens and other code can read the
/// scale factors and theme path without a reference to this component.
/// </summary>
public class mathe_trainer : MonoBehaviour
{
	/// <summary>
	/// Folder names for the avatar pictures; the texture path is built as "avatar/" + name +
	/// "/profil". avatar_nr indexes this array, and the avatar pickers wrap it within 0 to Length -
	/// 1, which is 0 to 8 for these nine entries.
	/// </summary>
	public static string[] avatar_string = new string[]
	{
		"kroko",
		"jacob",
		"jessie",
		"kiki",
		"smily",
		"elephant",
		"mouse",
		"lion",
		"rhino"
	};

	public static string version_nr = "0.1.0";

	/// <summary>
	/// Index into avatar_string, restored in Start from the PlayerPrefs key "avatar_nr" with 0 as
	/// the default and written back each time a picker button changes it.
	/// </summary>
	public static int avatar_nr;

	/// <summary>
	/// Selected GUI theme, 1 to gui_max; it becomes the folder name "gui_" + GuiIndex and is stored
	/// under the PlayerPrefs key "gui_nr".
	/// </summary>
	public static int GuiIndex = 1;

	/// <summary>
	/// Upper bound for theme cycling: right from 3 wraps to 1, and left from 1 wraps to 3.
	/// </summary>
	private static int gui_max = 3;

	/// <summary>
	/// Resource folder prefix of the current theme, for example "gui_2" when GuiIndex is 2. It is
	/// copied into GuiManager.gui_pfad whenever it changes, and Init_Sound loads the sound marker
	/// from it.
	/// </summary>
	public static string gui_pfad = string.Empty;

	/// <summary>
	/// Profile picture of the current avatar, reloaded in Start, in Init_Grafik and after each
	/// avatar button press.
	/// </summary>
	public static Texture2D bmpAvatar;

	/// <summary>
	/// Marker image drawn over the active sound button; loaded again on each entry to the sound
	/// screen so it comes from the current theme folder.
	/// </summary>
	private static Texture2D bmpSoundMarker;

	/// <summary>
	/// Credits text assembled once in Init_Info and only read by Draw_Info.
	/// </summary>
	private static string txtInfo;

	/// <summary>
	/// Flag of the selected language, loaded in Init_Grafik from "gfx/flag_" plus the entry of
	/// Language.my_lang at Language.sel_lang.
	/// </summary>
	private static Texture2D bmpFlag;

	/// <summary>
	/// Current screen code: 10 menu, 20 difficulty choice, 22 running game, 30 online, 40
	/// highscores, 42 score entry, 50 setup, 52 graphics, 54 sound, 56 account, 58 info, 60
	/// training menu, 62 to 66 the five training setups. A code outside these cases runs and draws
	/// only the shared passes.
	/// </summary>
	public static int modus;

	/// <summary>
	/// Screen width divided by the 480 by 800 reference layout; a 1080 by 1920 screen gives ScaleX
	/// 2.25 and ScaleY 2.4. Font sizes and highscore rows use ScaleY alone.
	/// </summary>
	public static float ScaleX;

	public static float ScaleY;

	/// <summary>
	/// Name typed on the score entry screen, prefilled from PlayerPrefs "eintrag_name" and cut to
	/// 20 characters by the text field.
	/// </summary>
	private static string eintrag_name;

	/// <summary>
	/// Score shown and submitted by the entry screen; nothing in this class assigns it.
	/// </summary>
	public static int eintrag_punkte;

	/// <summary>
	/// Font for every label, loaded once in Start and set on the label skin at the start of each
	/// OnGUI pass.
	/// </summary>
	private static Font my_font;

	/// <summary>
	/// Order matters here: the scale factors and language texts are set before any screen is drawn,
	/// and the theme path reaches GuiManager before Init_Menu makes the first Init_GUI_Config call.
	/// </summary>
	private void Start()
	{
		// Integer width over a float gives a float ratio, e.g. 720 / 480f = 1.5.
		mathe_trainer.ScaleX = Screen.width / 480f;
		mathe_trainer.ScaleY = Screen.height / 800f;
		Debug.Log("scx: " + mathe_trainer.ScaleX + " scy: " + mathe_trainer.ScaleY);
		Debug.Log(Screen.width + "*" + Screen.height);
		mathe_trainer.my_font = Resources.Load("fonts/Arial Black") as Font;
		Language.Init_Language();
		mathe_trainer.avatar_nr = PlayerPrefs.GetInt("avatar_nr", 0);
		// The avatar number read just before this line picks the folder; the as cast leaves
		// bmpAvatar null if the resource is not a Texture2D.
		mathe_trainer.bmpAvatar = Resources.Load("avatar/" + mathe_trainer.avatar_string[mathe_trainer.avatar_nr] + "/profil") as Texture2D;
		mathe_trainer.GuiIndex = PlayerPrefs.GetInt("gui_nr", 1);
		// Builds the theme folder from the stored theme number; with no saved value the default 1
		// gives "gui_1".
		mathe_trainer.gui_pfad = "gui_" + mathe_trainer.GuiIndex;
		GuiManager.gui_pfad = mathe_trainer.gui_pfad;
		utils.Get_Sound();
		MyAdSystem.Request_Interstitial();
		mathe_trainer.Init_Menu();
	}

	/// <summary>
	/// Per-frame input pass: only the handler for the current modus runs, then the shared updates
	/// run whatever the mode.
	/// </summary>
	private void Update()
	{
		switch (mathe_trainer.modus)
		{
		case 10:
			this.Update_Menu();
			break;
		case 20:
			this.Update_Game_Setup();
			break;
		case 22:
			this.Update_Game();
			break;
		case 30:
			this.Update_Online_Game();
			break;
		case 40:
			this.Update_Highscores();
			break;
		case 42:
			this.Update_Eintrag();
			break;
		case 50:
			this.Update_Setup();
			break;
		case 52:
			this.Update_Grafik();
			break;
		case 54:
			this.Update_Sound();
			break;
		case 56:
			this.Update_Konto();
			break;
		case 58:
			this.Update_Info();
			break;
		case 60:
			this.Update_Training();
			break;
		case 62:
			this.Update_Training_Addition();
			break;
		case 63:
			this.Update_Training_Substraction();
			break;
		case 64:
			this.Update_Training_Multiplication();
			break;
		case 65:
			this.Update_Training_Division();
			break;
		case 66:
			this.Update_Training_Ergaenzung();
			break;
		}
		// These run after the screen handler, so they also run in the frame where a click has just
		// switched modus.
		GuiManager.Update();
		utils.Update_FX();
		Effects.Update();
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event, so each Draw_ method here
	/// only draws and never changes modus.
	/// </summary>
	private void OnGUI()
	{
		// The background is drawn first so each screen's layout and labels sit on top of it.
		Effects.Draw_HG();
		// The font goes on the shared label skin, so every GUI.Label on every screen inherits it.
		GUI.skin.label.font = mathe_trainer.my_font;
		switch (mathe_trainer.modus)
		{
		case 10:
			this.Draw_Menu();
			break;
		case 20:
			this.Draw_Game_Setup();
			break;
		case 22:
			this.Draw_Game();
			break;
		case 30:
			this.Draw_Online_Game();
			break;
		case 40:
			this.Draw_Highscores();
			break;
		case 42:
			this.Draw_Eintrag();
			break;
		case 50:
			this.Draw_Setup();
			break;
		case 52:
			this.Draw_Grafik();
			break;
		case 54:
			this.Draw_Sound();
			break;
		case 56:
			this.Draw_Konto();
			break;
		case 58:
			this.Draw_Info();
			break;
		case 60:
			this.Draw_Training();
			break;
		case 62:
			this.Draw_Training_Addition();
			break;
		case 63:
			this.Draw_Training_Substraction();
			break;
		case 64:
			this.Draw_Training_Multiplication();
			break;
		case 65:
			this.Draw_Training_Division();
			break;
		case 66:
			this.Draw_Training_Ergaenzung();
			break;
		}
		// After the screen is drawn the label style is reset to top-left, black, size 15 scaled,
		// so utils.Draw_FX and Effects.Draw start from the same style whichever screen ran before
		// them.
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = (int)(15f * mathe_trainer.ScaleY);
		utils.Draw_FX();
		Effects.Draw();
	}

	/// <summary>
	/// Static entry point back to the main menu; the screens, the score entry OK button and Start
	/// all return here.
	/// </summary>
	public static void Init_Menu()
	{
		GuiManager.Init_GUI_Config("_menu");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 10;
	}

	/// <summary>
	/// Each button test is a separate if, so one click is checked against every rectangle, and a
	/// point inside two overlapping rectangles would run both branches.
	/// </summary>
	private void Update_Menu()
	{
		// Escape, the Android back key in Unity, closes the app from the main menu only; other
		// screens do not check it.
		if (Input.GetKeyDown("escape"))
		{
			Application.Quit();
		}
		if (Input.GetMouseButtonDown(0))
		{
			// Hit tests use the same named rectangles that GuiManager lays out and Draw_Menu
			// labels, so the click area matches the drawn button.
			if (utils.MausRect(GuiManager.GetRect("button_single")))
			{
				Debug.Log("single player");
				// utils.Init_FX is called before the screen change on each menu button.
				utils.Init_FX();
				this.Init_Game_Setup();
			}
			if (utils.MausRect(GuiManager.GetRect("button_online")))
			{
				Debug.Log("online game");
				utils.Init_FX();
				this.Init_Online_Game();
			}
			if (utils.MausRect(GuiManager.GetRect("button_training")))
			{
				Debug.Log("training");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
			if (utils.MausRect(GuiManager.GetRect("button_highscores")))
			{
				Debug.Log("highscores");
				utils.Init_FX();
				this.Init_Highscores();
			}
			if (utils.MausRect(GuiManager.GetRect("button_setup")))
			{
				Debug.Log("setup");
				utils.Init_FX();
				this.Init_Setup();
			}
			if (utils.MausRect(GuiManager.GetRect("button_quit")))
			{
				Debug.Log("quit");
				utils.Init_FX();
				Application.Quit();
			}
		}
	}

	/// <summary>
	/// GuiManager.Draw paints the loaded layout images; the text labels are drawn afterwards into
	/// the same named rectangles so they sit on the buttons.
	/// </summary>
	private void Draw_Menu()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_single"), Language.SINGLE_GAME);
		GUI.Label(GuiManager.GetRect("button_online"), Language.ONLINE_GAME);
		GUI.Label(GuiManager.GetRect("button_training"), Language.TRAINING);
		GUI.Label(GuiManager.GetRect("button_highscores"), Language.HIGHSCORES);
		GUI.Label(GuiManager.GetRect("button_setup"), Language.SETUP);
		GUI.Label(GuiManager.GetRect("button_quit"), Language.QUIT);
	}

	/// <summary>
	/// Difficulty choice screen for a normal game.
	/// </summary>
	private void Init_Game_Setup()
	{
		GuiManager.Init_GUI_Config("_game_setup");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 20;
	}

	/// <summary>
	/// The three difficulty buttons map to skills 1, 2 and 3, each started with training off and
	/// math mode 0.
	/// </summary>
	private void Update_Game_Setup()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_easy")))
			{
				utils.Init_FX();
				mathe_trainer.Init_Game(1, false, 0);
			}
			if (utils.MausRect(GuiManager.GetRect("button_middle")))
			{
				utils.Init_FX();
				mathe_trainer.Init_Game(2, false, 0);
			}
			if (utils.MausRect(GuiManager.GetRect("button_hard")))
			{
				utils.Init_FX();
				mathe_trainer.Init_Game(3, false, 0);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Game_Setup()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(30f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_easy"), Language.EASY);
		GUI.Label(GuiManager.GetRect("button_middle"), Language.MEDIUM);
		GUI.Label(GuiManager.GetRect("button_hard"), Language.HARD);
		// The button_setup rectangle gets a label here, and Update_Game_Setup has no branch for
		// it.
		GUI.Label(GuiManager.GetRect("button_setup"), Language.EXTENDED_SETUP);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Static entry point to the training menu, also used as the target of each training setup's
	/// back button.
	/// </summary>
	public static void Init_Training()
	{
		GuiManager.Init_GUI_Config("_training");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 60;
	}

	/// <summary>
	/// The five operation buttons go to their setup screens, and only the back button here calls
	/// utils.Init_FX.
	/// </summary>
	private void Update_Training()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_addition")))
			{
				this.Init_Training_Addition();
			}
			if (utils.MausRect(GuiManager.GetRect("button_substraction")))
			{
				this.Init_Training_Substraction();
			}
			if (utils.MausRect(GuiManager.GetRect("button_multiplication")))
			{
				this.Init_Training_Multiplication();
			}
			if (utils.MausRect(GuiManager.GetRect("button_division")))
			{
				this.Init_Training_Division();
			}
			if (utils.MausRect(GuiManager.GetRect("button_dissection")))
			{
				this.Init_Training_Ergaenzung();
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Training()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_addition"), Language.ADDITION + " +");
		GUI.Label(GuiManager.GetRect("button_substraction"), Language.SUBSTRACTION + " -");
		GUI.Label(GuiManager.GetRect("button_multiplication"), Language.MULTIPLICATION + " *");
		GUI.Label(GuiManager.GetRect("button_division"), Language.DIVISION + " :");
		GUI.Label(GuiManager.GetRect("button_dissection"), Language.DISSECTION);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Training setups use skill 1. math_mode is assigned before mathe_game.Get_Limits, so that
	/// call sees the new operation.
	/// </summary>
	private void Init_Training_Addition()
	{
		Debug.Log("Init_Training_Addition");
		GuiManager.Init_GUI_Config("_tr_addition");
		werbung.Show_Werbung(true);
		hiscore.akt_skill = 1;
		mathe_game.training = true;
		mathe_game.math_mode = 1;
		mathe_game.Get_Limits();
		mathe_trainer.modus = 62;
	}

	private void Update_Training_Addition()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The six step buttons pass signed steps of 100, 10 and 1 to Set_Limit, one button per
			// digit of the limit shown below.
			if (utils.MausRect(GuiManager.GetRect("button_100up")))
			{
				mathe_game.Set_Limit(100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_100down")))
			{
				mathe_game.Set_Limit(-100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10up")))
			{
				mathe_game.Set_Limit(10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10down")))
			{
				mathe_game.Set_Limit(-10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1up")))
			{
				mathe_game.Set_Limit(1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1down")))
			{
				mathe_game.Set_Limit(-1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_start")))
			{
				// Starts the game at skill 1 with training on and math mode 1, matching the mode
				// set in Init_Training_Addition.
				mathe_trainer.Init_Game(1, true, 1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancel");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
		}
	}

	private void Draw_Training_Addition()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(60f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// Format "d3" pads to three digits, e.g. 7 becomes "007" and 45 becomes "045", so the
		// three Substring calls read the hundreds, tens and ones digits for their separate boxes.
		string ziffern = mathe_game.curLimit.ToString("d3");
		GUI.Label(GuiManager.GetRect("img_100n"), ziffern.Substring(0, 1));
		GUI.Label(GuiManager.GetRect("img_10n"), ziffern.Substring(1, 1));
		GUI.Label(GuiManager.GetRect("img_1n"), ziffern.Substring(2, 1));
		GUI.skin.label.fontSize = (int)(14f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// The info box shows the operation name, the lower limit minLimit and the upper limit
		// curLimit, one per line, above the prompt to set the limit.
		string info = mathe_game.math_mode_string + "\n" + Language.SMALLEST_RESULT + ": " + mathe_game.minLimit + "\n" + Language.BIGGEST_RESULT + ": " + mathe_game.curLimit;
		info = info + "\n\n" + Language.SET_LIMIT + ":";
		GUI.Label(GuiManager.GetRect("img_info"), info);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_start"), Language.START);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Same setup as addition with math_mode 2; the limit stepper and digit display are identical.
	/// </summary>
	private void Init_Training_Substraction()
	{
		Debug.Log("Init_Training_Substraction");
		GuiManager.Init_GUI_Config("_tr_substraction");
		werbung.Show_Werbung(true);
		hiscore.akt_skill = 1;
		mathe_game.training = true;
		mathe_game.math_mode = 2;
		mathe_game.Get_Limits();
		mathe_trainer.modus = 63;
	}

	private void Update_Training_Substraction()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_100up")))
			{
				mathe_game.Set_Limit(100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_100down")))
			{
				mathe_game.Set_Limit(-100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10up")))
			{
				mathe_game.Set_Limit(10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10down")))
			{
				mathe_game.Set_Limit(-10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1up")))
			{
				mathe_game.Set_Limit(1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1down")))
			{
				mathe_game.Set_Limit(-1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_start")))
			{
				// Starts subtraction training: skill 1, training on, math mode 2.
				mathe_trainer.Init_Game(1, true, 2);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancel");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
		}
	}

	private void Draw_Training_Substraction()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(60f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		string ziffern = mathe_game.curLimit.ToString("d3");
		GUI.Label(GuiManager.GetRect("img_100n"), ziffern.Substring(0, 1));
		GUI.Label(GuiManager.GetRect("img_10n"), ziffern.Substring(1, 1));
		GUI.Label(GuiManager.GetRect("img_1n"), ziffern.Substring(2, 1));
		GUI.skin.label.fontSize = (int)(14f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// Same layout as addition, but the two lines use the number texts instead of the result
		// texts.
		string info = mathe_game.math_mode_string + "\n" + Language.SMALLEST_NUMBER + ": " + mathe_game.minLimit + "\n" + Language.LARGEST_NUMBER + ": " + mathe_game.curLimit;
		info = info + "\n\n" + Language.SET_LIMIT + ":";
		GUI.Label(GuiManager.GetRect("img_info"), info);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_start"), Language.START);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// The saved multiplication mode is restored before Get_Limits so that call reads the mode the
	/// player left selected.
	/// </summary>
	private void Init_Training_Multiplication()
	{
		Debug.Log("Init_Training_Multiplication");
		GuiManager.Init_GUI_Config("_tr_multiplication");
		werbung.Show_Werbung(true);
		hiscore.akt_skill = 1;
		mathe_game.training = true;
		mathe_game.math_mode = 3;
		mathe_game.multiplication_mode = PlayerPrefs.GetInt("multiplication_mode", 0);
		mathe_game.Get_Limits();
		mathe_trainer.modus = 64;
	}

	private void Update_Training_Multiplication()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Up and down cycle through multiplication_string: with n entries, up from n - 1 wraps
			// to 0 and down from 0 wraps to n - 1. Each change is saved at once under
			// "multiplication_mode".
			if (utils.MausRect(GuiManager.GetRect("button_up")))
			{
				if (mathe_game.multiplication_mode < mathe_game.multiplication_string.Length - 1)
				{
					mathe_game.multiplication_mode++;
				}
				else
				{
					mathe_game.multiplication_mode = 0;
				}
				PlayerPrefs.SetInt("multiplication_mode", mathe_game.multiplication_mode);
			}
			if (utils.MausRect(GuiManager.GetRect("button_down")))
			{
				if (mathe_game.multiplication_mode > 0)
				{
					mathe_game.multiplication_mode--;
				}
				else
				{
					mathe_game.multiplication_mode = mathe_game.multiplication_string.Length - 1;
				}
				PlayerPrefs.SetInt("multiplication_mode", mathe_game.multiplication_mode);
			}
			if (utils.MausRect(GuiManager.GetRect("button_start")))
			{
				// Starts multiplication training: skill 1, training on, math mode 3.
				mathe_trainer.Init_Game(1, true, 3);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancel");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
		}
	}

	private void Draw_Training_Multiplication()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(50f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// multiplication_mode indexes the option text, so it is kept within the array by the
		// wrapping above.
		GUI.Label(GuiManager.GetRect("img_select"), mathe_game.multiplication_string[mathe_game.multiplication_mode]);
		GUI.skin.label.fontSize = (int)(20f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		string info = mathe_game.math_mode_string + "\n\n" + Language.SET_MODE + ":";
		GUI.Label(GuiManager.GetRect("img_info"), info);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_start"), Language.START);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Division training has no limit or mode choice, so its screen only offers start and back.
	/// </summary>
	private void Init_Training_Division()
	{
		Debug.Log("Init_Training_Addition");
		GuiManager.Init_GUI_Config("_tr_division");
		werbung.Show_Werbung(true);
		hiscore.akt_skill = 1;
		mathe_game.training = true;
		mathe_game.math_mode = 4;
		mathe_game.Get_Limits();
		mathe_trainer.modus = 65;
	}

	/// <summary>
	/// Only start and back are checked; start uses math mode 4.
	/// </summary>
	private void Update_Training_Division()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_start")))
			{
				mathe_trainer.Init_Game(1, true, 4);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancel");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
		}
	}

	/// <summary>
	/// Only the operation name is shown in the info box, with the start and back labels.
	/// </summary>
	private void Draw_Training_Division()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(60f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = (int)(30f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(GuiManager.GetRect("img_info"), mathe_game.math_mode_string);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_start"), Language.START);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Setup for the complement exercises (math_mode 5), with the same three-digit limit stepper as
	/// addition.
	/// </summary>
	private void Init_Training_Ergaenzung()
	{
		Debug.Log("Init_Training_Ergaenzung");
		GuiManager.Init_GUI_Config("_tr_dissection");
		werbung.Show_Werbung(true);
		hiscore.akt_skill = 1;
		mathe_game.training = true;
		mathe_game.math_mode = 5;
		mathe_game.Get_Limits();
		mathe_trainer.modus = 66;
	}

	private void Update_Training_Ergaenzung()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_100up")))
			{
				mathe_game.Set_Limit(100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_100down")))
			{
				mathe_game.Set_Limit(-100);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10up")))
			{
				mathe_game.Set_Limit(10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_10down")))
			{
				mathe_game.Set_Limit(-10);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1up")))
			{
				mathe_game.Set_Limit(1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_1down")))
			{
				mathe_game.Set_Limit(-1);
			}
			if (utils.MausRect(GuiManager.GetRect("button_start")))
			{
				// Starts complement training: skill 1, training on, math mode 5.
				mathe_trainer.Init_Game(1, true, 5);
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancel");
				utils.Init_FX();
				mathe_trainer.Init_Training();
			}
		}
	}

	private void Draw_Training_Ergaenzung()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(60f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		string ziffern = mathe_game.curLimit.ToString("d3");
		GUI.Label(GuiManager.GetRect("img_100n"), ziffern.Substring(0, 1));
		GUI.Label(GuiManager.GetRect("img_10n"), ziffern.Substring(1, 1));
		GUI.Label(GuiManager.GetRect("img_1n"), ziffern.Substring(2, 1));
		GUI.skin.label.fontSize = (int)(20f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// The info text adds the Language.FE label and a sample task, "10 = 8 + ?", to show the
		// kind of exercise before the limit prompt.
		string info = mathe_game.math_mode_string + "\n" + Language.FE + " 10 = 8 + ? ";
		info = info + "\n" + Language.SET_LIMIT + ":";
		GUI.Label(GuiManager.GetRect("img_info"), info);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_start"), Language.START);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Shared start for normal games and training. hiscore.akt_skill keeps the skill for the later
	/// highscore screens; mathe_game.training and math_mode are set before mathe_game.Init so it
	/// starts with the right settings, and modus 22 then hands each frame to GUpdate and GDraw.
	/// </summary>
	private static void Init_Game(int mySkill, bool myTraining, int myMathMode)
	{
		Debug.Log("Init_game() skill: " + mySkill);
		werbung.Show_Werbung(true);
		hiscore.akt_skill = mySkill;
		mathe_game.training = myTraining;
		mathe_game.math_mode = myMathMode;
		mathe_game.Init(mySkill);
		mathe_trainer.modus = 22;
	}

	/// <summary>
	/// While modus is 22 this class only forwards to mathe_game; this class has no branch that
	/// leaves mode 22, and the public static Init_Menu, Init_Training and Init_Eintrag are the ways
	/// in from outside.
	/// </summary>
	private void Update_Game()
	{
		mathe_game.GUpdate();
	}

	private void Draw_Game()
	{
		mathe_game.GDraw();
	}

	/// <summary>
	/// The online screen offers only a back button to the menu.
	/// </summary>
	private void Init_Online_Game()
	{
		GuiManager.Init_GUI_Config("_start_online_game");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 30;
	}

	private void Update_Online_Game()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Online_Game()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// 16 entries per page. hiscore.Read uses the current akt_skill, which is the skill of the last
	/// game or training started. The skill names are filled from Language each time, so a language
	/// change shows here.
	/// </summary>
	private void Init_Highscores()
	{
		GuiManager.Init_GUI_Config("_highscores");
		werbung.Show_Werbung(true);
		hiscore.hs_pro_seite = 16;
		hiscore.Read();
		hiscore.skill_name[1] = Language.EASY;
		hiscore.skill_name[2] = Language.MEDIUM;
		hiscore.skill_name[3] = Language.HARD;
		mathe_trainer.modus = 40;
	}

	private void Update_Highscores()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The skill arrows wrap within 1 to 3, and the list is read again after each change.
			if (utils.MausRect(GuiManager.GetRect("button_skill_left")))
			{
				utils.Init_FX();
				if (hiscore.akt_skill > 1)
				{
					hiscore.akt_skill--;
				}
				else
				{
					hiscore.akt_skill = 3;
				}
				hiscore.Read();
			}
			if (utils.MausRect(GuiManager.GetRect("button_skill_right")))
			{
				utils.Init_FX();
				if (hiscore.akt_skill < 3)
				{
					hiscore.akt_skill++;
				}
				else
				{
					hiscore.akt_skill = 1;
				}
				hiscore.Read();
			}
			if (utils.MausRect(GuiManager.GetRect("button_left")))
			{
				utils.Init_FX();
				// The page count rounds up: 35 scores give 35 / 16 = 2 full pages plus a remainder
				// of 3, so 3 pages. Left from page 1 wraps to the last page and right from the
				// last page wraps to page 1.
				int anzahl_seiten = hiscore.Scores.Length / hiscore.hs_pro_seite;
				if (hiscore.Scores.Length % hiscore.hs_pro_seite > 0)
				{
					anzahl_seiten++;
				}
				if (hiscore.hs_akt_seite > 1)
				{
					hiscore.hs_akt_seite--;
				}
				else
				{
					hiscore.hs_akt_seite = anzahl_seiten;
				}
			}
			if (utils.MausRect(GuiManager.GetRect("button_right")))
			{
				utils.Init_FX();
				int anzahl_seiten = hiscore.Scores.Length / hiscore.hs_pro_seite;
				if (hiscore.Scores.Length % hiscore.hs_pro_seite > 0)
				{
					anzahl_seiten++;
				}
				if (hiscore.hs_akt_seite < anzahl_seiten)
				{
					hiscore.hs_akt_seite++;
				}
				else
				{
					hiscore.hs_akt_seite = 1;
				}
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Highscores()
	{
		GuiManager.Draw();
		// The columns use a 480-unit-wide layout scaled by ScaleY, so this offset centres it
		// horizontally: on a 1200 by 1600 screen ScaleY is 2, the block is 960 wide and the offset
		// is 120.
		float offset_x = (Screen.width - 480f * mathe_trainer.ScaleY) / 2f;
		if (hiscore.Scores != null && hiscore.Scores.Length > 0)
		{
			for (int i = 1; i <= hiscore.hs_pro_seite; i++)
			{
				// Converts the page and row into an index: on page 2, row 1 gives (2 - 1) * 16 + 0
				// = 16, shown as rank 17. Rows past the end of Scores on the last page are
				// skipped.
				int index = (hiscore.hs_akt_seite - 1) * hiscore.hs_pro_seite + (i - 1);
				if (index < hiscore.Scores.Length)
				{
					// Rows start at the top of the img_bg_hiscore rectangle and are 30 reference
					// units apart.
					int y = (int)(GuiManager.GetRect("img_bg_hiscore").y + (i - 1) * 30 * mathe_trainer.ScaleY);
					GUI.skin.label.alignment = TextAnchor.MiddleLeft;
					GUI.Label(new Rect(30f * mathe_trainer.ScaleY + offset_x, y, 60f * mathe_trainer.ScaleY, 30f * mathe_trainer.ScaleY), (index + 1).ToString());
					GUI.Label(new Rect(70f * mathe_trainer.ScaleY + offset_x, y, 210f * mathe_trainer.ScaleY, 30f * mathe_trainer.ScaleY), hiscore.Scores[index].name);
					GUI.Label(new Rect(300f * mathe_trainer.ScaleY + offset_x, y, 60f * mathe_trainer.ScaleY, 30f * mathe_trainer.ScaleY), hiscore.Scores[index].punkte);
					GUI.skin.label.alignment = TextAnchor.MiddleRight;
					GUI.Label(new Rect(370f * mathe_trainer.ScaleY + offset_x, y, 80f * mathe_trainer.ScaleY, 30f * mathe_trainer.ScaleY), hiscore.Scores[index].datum);
				}
			}
		}
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		// The skill name is indexed by akt_skill, which the arrows keep between 1 and 3.
		GUI.Label(GuiManager.GetRect("img_skill"), hiscore.skill_name[hiscore.akt_skill]);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Static entry to score entry; the name field is prefilled with the last name saved, or empty
	/// the first time.
	/// </summary>
	public static void Init_Eintrag()
	{
		GuiManager.Init_GUI_Config("_enter_score");
		werbung.Show_Werbung(true);
		mathe_trainer.eintrag_name = PlayerPrefs.GetString("eintrag_name", string.Empty);
		mathe_trainer.modus = 42;
	}

	private void Update_Eintrag()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// On OK the typed name is saved for next time, the entry is passed to
			// hiscore.Make_Eintrag with eintrag_punkte, and the menu opens. An empty name is
			// passed on as typed.
			if (utils.MausRect(GuiManager.GetRect("button_ok")))
			{
				Debug.Log("ok");
				utils.Init_FX();
				PlayerPrefs.SetString("eintrag_name", mathe_trainer.eintrag_name);
				hiscore.Make_Eintrag(mathe_trainer.eintrag_name, mathe_trainer.eintrag_punkte);
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Eintrag()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(GuiManager.GetRect("img_info_score"), Language.SCORE + ": " + mathe_trainer.eintrag_punkte);
		GUI.skin.textField.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
		GUI.skin.textField.normal.textColor = Color.white;
		// GUI.TextField returns the edited text on every GUI event, so the result is stored back
		// each pass; 20 is the maximum length.
		mathe_trainer.eintrag_name = GUI.TextField(GuiManager.GetRect("img_input_name"), mathe_trainer.eintrag_name, 20);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(GuiManager.GetRect("button_ok"), Language.OK);
	}

	/// <summary>
	/// Setup hub for graphics, sound, account and info; each of those screens returns here rather
	/// than to the menu.
	/// </summary>
	private void Init_Setup()
	{
		GuiManager.Init_GUI_Config("_setup");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 50;
	}

	private void Update_Setup()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_graphic")))
			{
				utils.Init_FX();
				this.Init_Grafik();
			}
			if (utils.MausRect(GuiManager.GetRect("button_sound")))
			{
				utils.Init_FX();
				this.Init_Sound();
			}
			if (utils.MausRect(GuiManager.GetRect("button_account")))
			{
				utils.Init_FX();
				this.Init_Konto();
			}
			if (utils.MausRect(GuiManager.GetRect("button_info")))
			{
				utils.Init_FX();
				this.Init_Info();
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				mathe_trainer.Init_Menu();
			}
		}
	}

	private void Draw_Setup()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_graphic"), Language.GRAPHIC);
		GUI.Label(GuiManager.GetRect("button_sound"), Language.SOUND);
		GUI.Label(GuiManager.GetRect("button_account"), Language.ACCOUNT);
		GUI.Label(GuiManager.GetRect("button_info"), Language.INFO);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Reloads the layout, the flag of the current language and the avatar texture. The theme and
	/// language buttons call this again so the new theme folder and flag show at once.
	/// </summary>
	private void Init_Grafik()
	{
		GuiManager.Init_GUI_Config("_grafik");
		werbung.Show_Werbung(true);
		mathe_trainer.bmpFlag = Resources.Load("gfx/flag_" + Language.my_lang[Language.sel_lang]) as Texture2D;
		mathe_trainer.bmpAvatar = Resources.Load("avatar/" + mathe_trainer.avatar_string[mathe_trainer.avatar_nr] + "/profil") as Texture2D;
		mathe_trainer.modus = 52;
	}

	private void Update_Grafik()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Theme arrows wrap within 1 to gui_max. The new number is saved, the folder path is
			// pushed to GuiManager, and Init_Grafik then reloads the layout from it.
			if (utils.MausRect(GuiManager.GetRect("button_gui_left")))
			{
				if (mathe_trainer.GuiIndex > 1)
				{
					mathe_trainer.GuiIndex--;
				}
				else
				{
					mathe_trainer.GuiIndex = mathe_trainer.gui_max;
				}
				mathe_trainer.gui_pfad = "gui_" + mathe_trainer.GuiIndex;
				PlayerPrefs.SetInt("gui_nr", mathe_trainer.GuiIndex);
				GuiManager.gui_pfad = mathe_trainer.gui_pfad;
				this.Init_Grafik();
			}
			if (utils.MausRect(GuiManager.GetRect("button_gui_right")))
			{
				if (mathe_trainer.GuiIndex < mathe_trainer.gui_max)
				{
					mathe_trainer.GuiIndex++;
				}
				else
				{
					mathe_trainer.GuiIndex = 1;
				}
				mathe_trainer.gui_pfad = "gui_" + mathe_trainer.GuiIndex;
				PlayerPrefs.SetInt("gui_nr", mathe_trainer.GuiIndex);
				GuiManager.gui_pfad = mathe_trainer.gui_pfad;
				this.Init_Grafik();
			}
			// Language arrows wrap between 1 and my_lang.Length - 1, so index 0 is never reached
			// by these buttons. The choice is saved, Language.Init_Language refreshes the texts,
			// and Init_Grafik reloads the flag.
			if (utils.MausRect(GuiManager.GetRect("button_lang_left")))
			{
				if (Language.sel_lang > 1)
				{
					Language.sel_lang--;
				}
				else
				{
					Language.sel_lang = Language.my_lang.Length - 1;
				}
				PlayerPrefs.SetInt("sel_lang", Language.sel_lang);
				Language.Init_Language();
				this.Init_Grafik();
			}
			if (utils.MausRect(GuiManager.GetRect("button_lang_right")))
			{
				if (Language.sel_lang < Language.my_lang.Length - 1)
				{
					Language.sel_lang++;
				}
				else
				{
					Language.sel_lang = 1;
				}
				PlayerPrefs.SetInt("sel_lang", Language.sel_lang);
				Language.Init_Language();
				this.Init_Grafik();
			}
			// Avatar arrows wrap within 0 to avatar_string.Length - 1, save the index and reload
			// only the picture; the layout is not reinitialised.
			if (utils.MausRect(GuiManager.GetRect("button_avatar_left")))
			{
				if (mathe_trainer.avatar_nr > 0)
				{
					mathe_trainer.avatar_nr--;
				}
				else
				{
					mathe_trainer.avatar_nr = mathe_trainer.avatar_string.Length - 1;
				}
				PlayerPrefs.SetInt("avatar_nr", mathe_trainer.avatar_nr);
				mathe_trainer.bmpAvatar = Resources.Load("avatar/" + mathe_trainer.avatar_string[mathe_trainer.avatar_nr] + "/profil") as Texture2D;
			}
			if (utils.MausRect(GuiManager.GetRect("button_avatar_right")))
			{
				if (mathe_trainer.avatar_nr < mathe_trainer.avatar_string.Length - 1)
				{
					mathe_trainer.avatar_nr++;
				}
				else
				{
					mathe_trainer.avatar_nr = 0;
				}
				PlayerPrefs.SetInt("avatar_nr", mathe_trainer.avatar_nr);
				mathe_trainer.bmpAvatar = Resources.Load("avatar/" + mathe_trainer.avatar_string[mathe_trainer.avatar_nr] + "/profil") as Texture2D;
			}
			// Back leads to the setup hub, not the main menu.
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				this.Init_Setup();
			}
		}
	}

	private void Draw_Grafik()
	{
		GuiManager.Draw();
		GUI.DrawTexture(GuiManager.GetRect("img_flag"), mathe_trainer.bmpFlag);
		GUI.skin.label.fontSize = (int)(20f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(GuiManager.GetRect("img_gui"), Language.DESIGN + " " + mathe_trainer.GuiIndex);
		GUI.DrawTexture(GuiManager.GetRect("img_avatar"), mathe_trainer.bmpAvatar);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// The marker is loaded from the current theme folder on each entry, so it follows a theme
	/// changed on the graphics screen.
	/// </summary>
	private void Init_Sound()
	{
		GuiManager.Init_GUI_Config("_sound");
		werbung.Show_Werbung(true);
		mathe_trainer.bmpSoundMarker = Resources.Load(mathe_trainer.gui_pfad + "/sound_marker") as Texture2D;
		mathe_trainer.modus = 54;
	}

	private void Update_Sound()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Each sound button sets the flag and hands it to utils.Set_Sound, with the click
			// effect started before the change.
			if (utils.MausRect(GuiManager.GetRect("button_sound_on")))
			{
				utils.Init_FX();
				utils.sound_an = true;
				utils.Set_Sound();
			}
			if (utils.MausRect(GuiManager.GetRect("button_sound_off")))
			{
				utils.Init_FX();
				utils.sound_an = false;
				utils.Set_Sound();
			}
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				this.Init_Setup();
			}
		}
	}

	private void Draw_Sound()
	{
		GuiManager.Draw();
		// The marker is drawn under the labels over whichever button matches the current sound
		// flag, so it shows the active choice.
		if (utils.sound_an)
		{
			GUI.DrawTexture(GuiManager.GetRect("button_sound_on"), mathe_trainer.bmpSoundMarker);
		}
		else
		{
			GUI.DrawTexture(GuiManager.GetRect("button_sound_off"), mathe_trainer.bmpSoundMarker);
		}
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_sound_on"), Language.SOUND_ON);
		GUI.Label(GuiManager.GetRect("button_sound_off"), Language.SOUND_OFF);
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// The account screen has only a back button to the setup hub.
	/// </summary>
	private void Init_Konto()
	{
		GuiManager.Init_GUI_Config("_account");
		werbung.Show_Werbung(true);
		mathe_trainer.modus = 56;
	}

	private void Update_Konto()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				this.Init_Setup();
			}
		}
	}

	private void Draw_Konto()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}

	/// <summary>
	/// Builds the credits text once on entry from localized headings and fixed lines, so Draw_Info
	/// does not concatenate strings on every GUI event.
	/// </summary>
	private void Init_Info()
	{
		GuiManager.Init_GUI_Config("_info");
		werbung.Show_Werbung(true);
		mathe_trainer.txtInfo = Language.IDEA + ":\nMax Beispiel\nErika Muster\n\n";
		mathe_trainer.txtInfo = mathe_trainer.txtInfo + Language.CONSULTATION + ":\nErika Muster\n" + Language.DALLANIX_QUALI + "\n\n";
		mathe_trainer.txtInfo = mathe_trainer.txtInfo + Language.PROGRAMMING + ":\nMax Beispiel\nwww.studio.example";
		mathe_trainer.modus = 58;
	}

	private void Update_Info()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (utils.MausRect(GuiManager.GetRect("button_cancel")))
			{
				Debug.Log("cancle");
				utils.Init_FX();
				this.Init_Setup();
			}
		}
	}

	/// <summary>
	/// Top-left alignment lets the multi-line credits text run down from the top of the info box.
	/// The back label then returns to the shared white, centred style.
	/// </summary>
	private void Draw_Info()
	{
		GuiManager.Draw();
		GUI.skin.label.fontSize = (int)(20f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(GuiManager.GetRect("img_info"), mathe_trainer.txtInfo);
		GUI.skin.label.fontSize = (int)(40f * mathe_trainer.ScaleY);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(GuiManager.GetRect("button_cancel"), Language.BACK);
	}
}
