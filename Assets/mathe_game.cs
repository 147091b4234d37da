/*
 * Runs a ten-round arithmetic quiz with clickable answer fields, a countdown bar and a result
 * screen for training. GUpdate and GDraw switch on modus: 1 plays rounds and 2 shows the training
 * result. Init must come first, because it loads the GUI layout, lays out the field grid and
 * builds the first task. A click on a field, or the timer running out, calls Auswertung, which
 * scores the answer and sets next_timer. One second later Next_Aufgabe builds the next task, and
 * after the last round it hands off to mathe_trainer, or to Final_Auswertung in training.
 * Get_Limits and Set_Limit keep the per-operation training limit in PlayerPrefs. All state is
 * static and shared across these methods.
 */
using UnityEngine;
using System;

public class mathe_game : MonoBehaviour
{
    /// <summary>
    /// Copied from mathe_trainer in Init. scy scales the label font sizes, for example 40*scy.
    /// </summary>
    private static float scx;
    private static float scy;

    private static Rect rectAufgabe;
    private static String txtAufgabe;
    private static Rect rectGame;

    /// <summary>
    /// Besides the number ranges, skill sets the grid size in Create_Felder and the seconds per
    /// task in Create_Aufgabe.
    /// </summary>
    private static int skill; //1: easy, 2: medium, 3: hard
    
    /// <summary>
    /// With 0, Create_Aufgabe draws Random.Range(1, 4), so only addition, subtraction or
    /// multiplication is chosen.
    /// </summary>
    public static int math_mode; //1: addition 2: substraction 3: multiplikation 4: division 5: zerlegung
    public static string math_mode_string;

    /// <summary>
    /// Set by Final_Auswertung and drawn on the result screen.
    /// </summary>
    public static string bewertung_string;

    /// <summary>
    /// Get_Limits sets the range per math_mode, Set_Limit clamps curLimit into it, and training
    /// tasks use curLimit as their bound.
    /// </summary>
    public static int minLimit;
    public static int maxLimit;
    public static int curLimit;

    /// <summary>
    /// One answer cell: rect is hit-tested for clicks, center is the rotation pivot, inhalt is
    /// compared as text with akt_loesung, and rot is in degrees.
    /// </summary>
    public class c_feld
    {
        public Rect rect;
        public Vector2 center;
        public String inhalt;
        public int fntSize;
        public int rot;
        public Color col;
    };
    public static c_feld[] t_feld;
    
    /// <summary>
    /// Sum of the points for correct answers, handed to mathe_trainer.eintrag_punkte when the
    /// rounds are over.
    /// </summary>
    private static int gesamt_punkte;
    /// <summary>
    /// Set by a click or by a timeout just before Auswertung reads it.
    /// </summary>
    private static bool last_richtig;
    
    //training
    public static bool training = false;
    /// <summary>
    /// Seconds allowed per task. Create_Aufgabe resets it from skill, and it divides both the bar
    /// width and the points.
    /// </summary>
    private static float antwort_zeit = 20;
    
    private static int richtig;
    private static int falsch;

    /// <summary>
    /// True from an answer until the next task: it blocks further clicks, including Cancel, and
    /// makes Draw_Felder show only the right answer.
    /// </summary>
    private static bool antwort_da = false;

    //Training
    public static int multiplication_mode = 0;
    public static string[] multiplication_string = { "1x1 .. 10x10", "1x11 .. 10x20", "1x2", "1x3", "1x4", "1x5", "1x6", "1x7", "1x8", "1x9", "1x10", "1x11", "1x12", "1x13", "1x14", "1x15", "1x16", "1x17", "1x18", "1x19", "1x20"};

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Stays 0 before Init, so both dispatchers do nothing; Init sets 1 and Final_Auswertung sets
    /// 2.
    /// </summary>
    private static int modus;

    public static void GUpdate()
    {
        switch (modus)
        {
            case 1: Update_Game(); break;
            case 2: Update_Finale(); break;
        }
    }

    public static void GDraw()
    {
        switch (modus)
        {
            case 1: Draw_Game(); break;
            case 2: Draw_Finale(); break;
        }
    }



    private static int game_mode = 1;
    /// <summary>
    /// With akt_runde starting at 1, the game ends when the tenth answer pushes akt_runde to 11.
    /// </summary>
    private static int anzahl_runden = 10;
    private static int akt_runde = 1;
    /// <summary>
    /// The right answer as text, because it is matched against the field strings and not as a
    /// number.
    /// </summary>
    private static String akt_loesung = String.Empty;
    /// <summary>
    /// 0 means no advance is pending; any other value is the time at which Next_Aufgabe runs.
    /// </summary>
    private static float next_timer = 0;

    private static void Update_Game()
    {
        // The countdown runs only outside training and only while no answer is pending, because
        // Auswertung makes next_timer nonzero.
        if (!training)
        {
            if (next_timer == 0)
            {
                Update_Zeitbalken();
            }
        }

        if (next_timer > 0 && Time.time > next_timer)
        {
            // Cleared before the call, so each answer advances the round exactly once.
            next_timer = 0;
            Next_Aufgabe();
        }





        // Reacts only on the frame the button is pressed, not while it is held down.
        if (!Input.GetMouseButtonDown(0))
            return;

        // ANSWER
        if (antwort_da)
            return;

        for (int i = 0; i < t_feld.Length; i++)
        {
            if (utils.MausRect(t_feld[i].rect))
            {
                // The answer is judged by comparing strings. Since Create_Aufgabe keeps every
                // field value different, only one field can equal the solution.
                if (akt_loesung == t_feld[i].inhalt)
                {
                    last_richtig = true;
                }
                else
                {
                    last_richtig = false;
                }
                Auswertung();
            }
        }
        // CANCEL
        if (utils.MausRect(GuiManager.GetRect("button_cancel")))
        {
            Debug.Log("cancel");
            // In training, Cancel shows the result for the answers given so far; otherwise it
            // returns to the menu.
            if (training)
            {
                Final_Auswertung();
            }
            else
            {
                mathe_trainer.Init_Menu();
            }
        }

    }

    private static void Draw_Game()
    {
        // Drawn first, so the task, the fields and the bar appear on top of the layout.
        GuiManager.Draw();

        //QUEST
        GUI.skin.label.fontSize = (int)(40 * scy);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.black;
        GUI.Label(rectAufgabe, txtAufgabe);

        //FELDER
        Draw_Felder();


        //zeitbalken
        if (!training)
        {
            Draw_Zeitbalken();
        }

        //CANCEL
        GUI.skin.label.fontSize = (int)(40 * scy);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.white;
        // The Cancel text is a label laid over the button's rect, which is the same rect
        // Update_Game hit-tests.
        GUI.Label(GuiManager.GetRect("button_cancel"), Language.CANCEL);
    }

    private static void Update_Finale()
    {
        if (!Input.GetMouseButtonDown(0))
            return;

        if (utils.MausRect(GuiManager.GetRect("button_ok")))
        {
            Debug.Log("OK");
            // OK on the result screen goes back to mathe_trainer's training setup.
            mathe_trainer.Init_Training();
        }

    }

    private static void Draw_Finale()
    {
        GuiManager.Draw();

        //SCORE
        GUI.skin.label.fontSize = (int)(40 * scy);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.black;
        // For example, 7 right and 3 wrong gives two lines, with the counts 7 and 3.
        String s_my_info = Language.CORRECT + ": " + richtig + "\n" + Language.WRONG + " : " + falsch;
        GUI.Label(GuiManager.GetRect("img_info"), s_my_info);

        //rating
        GUI.skin.label.fontSize = (int)(16 * scy);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.black;
        GUI.Label(GuiManager.GetRect("img_rating"), bewertung_string);

        //AVATAR
        GUI.DrawTexture(GuiManager.GetRect("img_avatar"), mathe_trainer.bmpAvatar);

        //OK
        GUI.skin.label.fontSize = (int)(40 * scy);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.white;
        GUI.Label(GuiManager.GetRect("button_ok"), Language.OK);
    }

    /// <summary>
    /// For a math_mode from 1 to 5, sets the range and reads the saved limit, using minLimit when
    /// none is saved. With division and nothing saved, curLimit is 12. Any other mode leaves the
    /// earlier values unchanged.
    /// </summary>
    public static void Get_Limits()
    {
        switch (math_mode)
        {
            case 1:
                minLimit = 10;
                maxLimit = 200;
                curLimit = PlayerPrefs.GetInt("limit_addition", minLimit);
                math_mode_string = Language.ADDITION;
                break;
            case 2:
                minLimit = 10;
                maxLimit = 200;
                curLimit = PlayerPrefs.GetInt("limit_substraction", minLimit);
                math_mode_string = Language.SUBSTRACTION;
                break;
            case 3:
                minLimit = 10;
                maxLimit = 200;
                curLimit = PlayerPrefs.GetInt("limit_multiplication", minLimit);
                math_mode_string = Language.MULTIPLICATION;
                break;
            case 4:
                minLimit = 12;
                maxLimit = 200;
                curLimit = PlayerPrefs.GetInt("limit_division", minLimit);
                math_mode_string = Language.DIVISION;
                break;
            case 5:
                minLimit = 6;
                maxLimit = 100;
                curLimit = PlayerPrefs.GetInt("limit_dissection", minLimit);
                math_mode_string = Language.DISSECTION;
                break;
        }
    }

    /// <summary>
    /// Adds the step, clamps, and saves under the key for the current mode. For example, 195 + 10
    /// gives 205, which is clamped to 200 and saved. With a mode outside 1 to 5 the value is
    /// clamped but not saved.
    /// </summary>
    public static void Set_Limit(int add)
    {
        curLimit += add;
        if (curLimit < minLimit)
        {
            curLimit = minLimit;
        }
        if (curLimit > maxLimit)
        {
            curLimit = maxLimit;
        }
        switch (math_mode)
        {
            case 1:
                PlayerPrefs.SetInt("limit_addition", curLimit);
                break;
            case 2:
                PlayerPrefs.SetInt("limit_substraction", curLimit);
                break;
            case 3:
                PlayerPrefs.SetInt("limit_multiplication", curLimit);
                break;
            case 4:
                PlayerPrefs.SetInt("limit_division", curLimit);
                break;
            case 5:
                PlayerPrefs.SetInt("limit_dissection", curLimit);
                break;
        }
    }

    /// <summary>
    /// The order matters: the GUI config must be loaded before its rects are read, and
    /// Create_Felder must run before Create_Aufgabe, which fills t_feld and reads its height. modus
    /// is set last, so the dispatchers start only once everything is ready.
    /// </summary>
    public static void Init(int mySkill)
    {
        Debug.Log("mathe_game.Init()");
        skill = mySkill;
        scx = mathe_trainer.ScaleX;
        scy = mathe_trainer.ScaleY;
        if (!training)
        {
            GuiManager.Init_GUI_Config("_game_skill");
        }
        else
        {
            GuiManager.Init_GUI_Config("_game_training");
        }
        rectAufgabe = GuiManager.GetRect("img_quest");
        rectGame = GuiManager.GetRect("img_game");
        txtAufgabe = "3 x 4 =";
        antwort_zeit = 20;
        gesamt_punkte = 0;
        akt_runde = 1;
        richtig = 0;
        falsch = 0;
        Create_Felder();
        Create_Aufgabe();
        modus = 1;
    }

    /// <summary>
    /// Switches to the result layout, rates the share of right answers and loads the matching
    /// avatar image.
    /// </summary>
    private static void Final_Auswertung()
    {

        GuiManager.Init_GUI_Config("_tr_finale");

        String s_img = String.Empty;

        int prozent;

        //Prozent
        if (richtig + falsch == 0)
        {
            prozent = 0;
        }
        else
        {
            // Integer percent: 7 right and 3 wrong gives 700 / 10 = 70, which is RATE2 with the
            // "richtig" image. With no answers at all the result is 0 and RATE0.
            prozent = richtig * 100 / (richtig + falsch);
        }

        Debug.Log("Prozent richtig: " + prozent + "");

        if (prozent == 0)
        {
            bewertung_string = Language.RATE0;
            s_img = "falsch";
        }
        else if (prozent < 50)
        {
            bewertung_string = Language.RATE1;
            s_img = "falsch";
        }
        else if (prozent < 100)
        {
            bewertung_string = Language.RATE2;
            s_img = "richtig";
        }
        else
        {
            bewertung_string = Language.RATE3;
            s_img = "richtig";
        }

        mathe_trainer.bmpAvatar = Resources.Load("avatar/" + mathe_trainer.avatar_string[mathe_trainer.avatar_nr] + "/" + s_img) as Texture2D;
        
        modus = 2;
    }

    private static void Auswertung()
    {
        antwort_da = true;

        if (last_richtig)
        {
            richtig++;
            Effects.Init_JiggleText(Language.CORRECT, 3, 1.0f, Color.green);

            // Points fall as time passes. With antwort_zeit 20 and an answer after 5 s, |5 − 20| ×
            // 1000 / 20 = 750, and an instant answer is worth about 1000.
            int punkte = (int)(Mathf.Abs((Time.time - timerZeitbalken) - antwort_zeit) * 1000 / antwort_zeit);

            gesamt_punkte += punkte;
        }
        else
        {
            falsch++;
            Effects.Init_JiggleText(Language.WRONG, 3, 1.0f, Color.red);
        }
        // Gives one second to show the feedback; a nonzero next_timer also halts
        // Update_Zeitbalken.
        next_timer = Time.time + 1.0f;
    }


    private static void Next_Aufgabe()
    {
        // After the tenth answer, akt_runde becomes 11 and the game hands off. Create_Aufgabe
        // below runs in both cases.
        akt_runde++;
        if (akt_runde > anzahl_runden)
        {
            Debug.Log("fertig! Auswertung!");
            mathe_trainer.eintrag_punkte = gesamt_punkte;
            if (!training)
            {
                mathe_trainer.Init_Eintrag();
            }
            else
            {
                Final_Auswertung();
            }
        }
        Create_Aufgabe();
    }


    /// <summary>
    /// Builds one task and fills the fields with the right answer plus distinct wrong answers that
    /// are never negative. Outside training the first draw is accepted, whatever the range checks
    /// say, but for a division, which must come out exact.
    /// </summary>
    private static void Create_Aufgabe()
    {
        // erg_1 first holds the task's result and is then reused for each wrong answer.
        int x = 1;
        int y = 1;
        int min_x = 1;
        int max_x = 1;
        int min_y = 1;
        int max_y = 1;
        int erg_1 = 0;
        //1: addition 2: substraction 3: multiplikation 4: division 5: zerlegung
        int cur_mode = 0;
        if (math_mode == 0)
        {
            cur_mode = UnityEngine.Random.Range(1, 4);
            Debug.Log("math_mode: " + math_mode + "");
        }
        else
        {
            cur_mode = math_mode;
        }
        Debug.Log("cur_mode: " + cur_mode + " training: " + training + " skill: " + skill);
        Debug.Log("minLimit: " + minLimit + " maxLimit: " + maxLimit + " curLimit: " + curLimit);

        bool ok = false;
        // Draws again until the check for the current mode sets ok.
        while (ok == false)
        {
            //addition
            if (cur_mode == 1)
            {
                switch (skill)
                {
                    case 1:
                        min_x = 1;
                        max_x = 5;
                        min_y = 1;
                        max_y = 5;
                        break;
                    case 2:
                        min_x = 1;
                        max_x = 20;
                        min_y = 1;
                        max_y = 20;
                        break;
                    case 3:
                        min_x = 1;
                        max_x = 50;
                        min_y = 1;
                        max_y = 50;
                        break;
                }
                // Each operand is at most curLimit/2. With curLimit 25 both come from 0 to 12, so
                // the sum is at most 24 and always passes the check below.
                if (training)
                {
                    min_x = 0;
                    max_x = curLimit / 2;
                    min_y = 0;
                    max_y = curLimit / 2;
                }
                // Random.Range on ints excludes its upper bound, hence the + 1.
                x = UnityEngine.Random.Range(min_x, max_x + 1);
                y = UnityEngine.Random.Range(min_y, max_y + 1);
                txtAufgabe = x + " + " + y + " =";
                erg_1 = x + y;

                akt_loesung = erg_1.ToString();

                if (erg_1 >= 0 && erg_1 <= curLimit)
                {
                    ok = true;
                }
            }
            //subration
            if (cur_mode == 2)
            {
                switch (skill)
                {
                    case 1:
                        min_x = 10;
                        max_x = 20;
                        min_y = 1;
                        max_y = 10;
                        break;
                    case 2:
                        min_x = 30;
                        max_x = 50;
                        min_y = 1;
                        max_y = 30;
                        break;
                    case 3:
                        min_x = 50;
                        max_x = 90;
                        min_y = 10;
                        max_y = 50;
                        break;
                }
                // Both operands come from 1 to curLimit, and the pair is drawn again until x ≥ y.
                if (training)
                {
                    min_x = 1;
                    max_x = curLimit;
                    min_y = 1;
                    max_y = curLimit;
                }
                x = UnityEngine.Random.Range(min_x, max_x + 1);
                y = UnityEngine.Random.Range(min_y, max_y + 1);
                txtAufgabe = x + " - " + y + " =";
                erg_1 = x - y;

                akt_loesung = erg_1.ToString();

                if (erg_1 >= 0)
                {
                    ok = true;
                }
            }
            //multiplikation
            if (cur_mode == 3)
            {
                switch (skill)
                {
                    case 1:
                        min_x = 1;
                        max_x = 5;
                        min_y = 1;
                        max_y = 5;
                        break;
                    case 2:
                        min_x = 3;
                        max_x = 9;
                        min_y = 3;
                        max_y = 7;
                        break;
                    case 3:
                        min_x = 5;
                        max_x = 9;
                        min_y = 5;
                        max_y = 9;
                        break;
                }
                // A multiplication_mode outside 0 to 20 falls to default and keeps the skill
                // ranges. Mode 7, for example, gives tasks of the form n x 7 with n from 1 to 10.
                if (training)
                {
                    switch (multiplication_mode)
                    {
                        case 0:
                            min_x = 1;
                            max_x = 10;
                            min_y = 1;
                            max_y = 10;
                            break;
                        case 1:
                            min_x = 1;
                            max_x = 10;
                            min_y = 11;
                            max_y = 20;
                            break;
                        case 2:
                            min_x = 1;
                            max_x = 10;
                            min_y = 2;
                            max_y = 2;
                            break; 
                        case 3:
                            min_x = 1;
                            max_x = 10;
                            min_y = 3;
                            max_y = 3;
                            break;
                        case 4:
                            min_x = 1;
                            max_x = 10;
                            min_y = 4;
                            max_y = 4;
                            break;
                        case 5:
                            min_x = 1;
                            max_x = 10;
                            min_y = 5;
                            max_y = 5;
                            break;
                        case 6:
                            min_x = 1;
                            max_x = 10;
                            min_y = 6;
                            max_y = 6;
                            break;
                        case 7:
                            min_x = 1;
                            max_x = 10;
                            min_y = 7;
                            max_y = 7;
                            break;
                        case 8:
                            min_x = 1;
                            max_x = 10;
                            min_y = 8;
                            max_y = 8;
                            break;
                        case 9:
                            min_x = 1;
                            max_x = 10;
                            min_y = 9;
                            max_y = 9;
                            break;
                        case 10:
                            min_x = 1;
                            max_x = 10;
                            min_y = 10;
                            max_y = 10;
                            break;
                        case 11:
                            min_x = 1;
                            max_x = 10;
                            min_y = 11;
                            max_y = 11;
                            break;
                        case 12:
                            min_x = 1;
                            max_x = 10;
                            min_y = 12;
                            max_y = 12;
                            break;
                        case 13:
                            min_x = 1;
                            max_x = 10;
                            min_y = 13;
                            max_y = 13;
                            break;
                        case 14:
                            min_x = 1;
                            max_x = 10;
                            min_y = 14;
                            max_y = 14;
                            break;
                        case 15:
                            min_x = 1;
                            max_x = 10;
                            min_y = 15;
                            max_y = 15;
                            break;
                        case 16:
                            min_x = 1;
                            max_x = 10;
                            min_y = 16;
                            max_y = 16;
                            break;
                        case 17:
                            min_x = 1;
                            max_x = 10;
                            min_y = 17;
                            max_y = 17;
                            break;
                        case 18:
                            min_x = 1;
                            max_x = 10;
                            min_y = 18;
                            max_y = 18;
                            break;
                        case 19:
                            min_x = 1;
                            max_x = 10;
                            min_y = 19;
                            max_y = 19;
                            break;
                        case 20:
                            min_x = 1;
                            max_x = 10;
                            min_y = 20;
                            max_y = 20;
                            break;          
                        default:
                            break;
                    }
                }
                x = UnityEngine.Random.Range(min_x, max_x + 1);
                y = UnityEngine.Random.Range(min_y, max_y + 1);
                txtAufgabe = x + " x " + y + " =";
                erg_1 = x * y;
                
                akt_loesung = erg_1.ToString();

                // Every factor range starts at 1 or above, so the product is positive and this
                // check passes on the first draw.
                if (erg_1 >= 0)
                {
                    ok = true;
                }
            }
            //division
            if (cur_mode == 4)
            {
                switch (skill)
                {
                    case 1:
                        min_x = 1;
                        max_x = 5;
                        min_y = 1;
                        max_y = 5;
                        break;
                    case 2:
                        min_x = 3;
                        max_x = 9;
                        min_y = 3;
                        max_y = 7;
                        break;
                    case 3:
                        min_x = 5;
                        max_x = 9;
                        min_y = 5;
                        max_y = 9;
                        break;
                }
                // The pair is drawn again until it divides exactly and the quotient is from 1 to
                // 10: 56 : 7 = 8 is kept, and 57 : 7 is drawn again.
                if (training)
                {
                    min_x = 1;
                    max_x = 100;
                    min_y = 1;
                    max_y = 10;
                }
                x = UnityEngine.Random.Range(min_x, max_x + 1);
                y = UnityEngine.Random.Range(min_y, max_y + 1);
                txtAufgabe = x + " : " + y + " =";
                // Integer division; the remainder test on the next lines sends every inexact pair
                // back to be drawn again.
                erg_1 = x / y;

                akt_loesung = erg_1.ToString();
               
                if (x % y > 0)
                {
                    ok = false;
                }
                else if (erg_1 > 0 && erg_1 <= 10)
                {
                    ok = true;
                }
            }
            //zerlegung
            if (cur_mode == 5)
            {
                switch (skill)
                {
                    case 1:
                        min_x = 10;
                        max_x = 20;
                        min_y = 1;
                        max_y = 10;
                        break;
                    case 2:
                        min_x = 30;
                        max_x = 50;
                        min_y = 1;
                        max_y = 30;
                        break;
                    case 3:
                        min_x = 50;
                        max_x = 90;
                        min_y = 10;
                        max_y = 50;
                        break;
                }
                if (training)
                {
                    min_x = 1;
                    max_x = curLimit;
                    min_y = 1;
                    max_y = curLimit;
                }
                x = UnityEngine.Random.Range(min_x, max_x + 1);
                y = UnityEngine.Random.Range(min_y, max_y + 1);
                // The number to split is the top of x's range, curLimit itself in training. Only x
                // is random, and y is drawn but not used.
                txtAufgabe = max_x + " = " + x + " + ?";
                // With curLimit 20 in training and x = 13 the task reads "20 = 13 + ?" with answer
                // 7; x = max_x gives 0.
                erg_1 = max_x - x;

                akt_loesung = erg_1.ToString();
               
                if (erg_1 >= 0)
                {
                    ok = true;
                }
            }
            if (!training && cur_mode != 4)
            {
                ok = true;
            }
        }

        Debug.Log("ergebnis: " + erg_1 + "");

        // Slot 0 holds the right answer; the shuffle below moves it to a random field.
        String[] ergebnisse = new String[t_feld.Length];

        ergebnisse[0] = akt_loesung;

        // Each slot is drawn again until its value is new, and in training also within the limit.
        // The candidate ranges must offer enough different values to fill every field.
        for (int j = 1; j < t_feld.Length; j++)
        {
            ok = false;
            while (ok == false)
            {
                bool frei = true;
             
                switch (cur_mode)
                {
                    // Here the upper bounds are exclusive, so wrong answers come from a slightly
                    // smaller range than the task itself; a division's are quotients from 1 to 10.
                    case 1: erg_1 = UnityEngine.Random.Range(min_x, max_x) + UnityEngine.Random.Range(min_y, max_y); break;
                    case 2: erg_1 = UnityEngine.Random.Range(min_x, max_x) - UnityEngine.Random.Range(min_y, max_y); break;
                    case 3: erg_1 = UnityEngine.Random.Range(min_x, max_x) * UnityEngine.Random.Range(min_y, max_y); break;
                    case 4: erg_1 = UnityEngine.Random.Range(1, 11); break;
                    case 5: erg_1 = max_x - UnityEngine.Random.Range(min_x, max_x); break;
                }
                for (int k = 0; k < j; k++)
                {
                    if (erg_1.ToString() == ergebnisse[k])
                    {
                        frei = false;
                    }
                }
                if (training)
                {
                    // In training an addition's wrong answers may not exceed curLimit, matching
                    // the task's own bound.
                    if (cur_mode == 1 && erg_1 > curLimit)
                    {
                        frei = false;
                    }
                    if (cur_mode == 4)
                    {
                        if (erg_1 > 10 || erg_1 <= 0)
                        {
                             frei = false;
                        }
                    }
                }
                if (erg_1 < 0)
                {
                    frei = false;
                }

                if (frei)
                {
                    ergebnisse[j] = erg_1.ToString();
                    ok = true;
                }
            }
        }
        //shuffle
        for (int j = 0; j <= 50; j++)
        {
            int a = UnityEngine.Random.Range(0, t_feld.Length);
            int b = UnityEngine.Random.Range(0, t_feld.Length);
            String s = ergebnisse[a];
            ergebnisse[a] = ergebnisse[b];
            ergebnisse[b] = s;
        }
        // Every cell has the same height from Create_Felder, so the first one stands for all.
        int feld_height = (int)t_feld[0].rect.height;
        
        //3 stelig
        int fnt_size;
        for (int j = 0; j < t_feld.Length; j++)
        {
            // The tilt is drawn again for each task, from −40 to 39 degrees.
            t_feld[j].rot = UnityEngine.Random.Range(-40, 40);
            t_feld[j].inhalt = ergebnisse[j];
            // With a height of 100, a three-character answer gets 50 and any other gets 60. The
            // size is then drawn from 70 % of that up to just below it, for example 42 to 59.
            if (t_feld[j].inhalt.Length == 3)
            {
                fnt_size = (int)(feld_height * 0.5f);
            }
            else
            {
                fnt_size = (int)(feld_height * 0.6f);
            }

            int fnt_min = (int)(fnt_size * 0.7f);

            t_feld[j].fntSize = UnityEngine.Random.Range(fnt_min, fnt_size);

            // A value from 1 to 5 picks one of the five colours.
            int c = UnityEngine.Random.Range(1, 6);

            switch (c)
            {
                case 1: t_feld[j].col = Color.white; break;
                case 2: t_feld[j].col = Color.green; break;
                case 3: t_feld[j].col = Color.blue; break;
                case 4: t_feld[j].col = Color.yellow; break;
                case 5: t_feld[j].col = Color.cyan; break;
            }
        }

        antwort_da = false;
        // Gives 20, 15 or 10 seconds; any other skill keeps the previous value.
        switch (skill)
        {
            case 1:
                antwort_zeit = 20;
                break;
            case 2:
                antwort_zeit = 15;
                break;
            case 3:
                antwort_zeit = 10;
                break;
        }
        // Restarts the countdown, which also sets the start time used for the points in
        // Auswertung.
        Init_Zeitbalken();
    }

    private static void Draw_Felder()
    {
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        for (int i = 0; i < t_feld.Length; i++)
        {
            // Once answered, only the field matching the solution is drawn, showing the right
            // answer.
            if (antwort_da && t_feld[i].inhalt != akt_loesung)
            {
                continue;
            }

            GUI.skin.label.fontSize = t_feld[i].fntSize;

            // RotateAroundPivot changes GUI.matrix. It is reset after each label so that one
            // field's tilt does not carry over to the next.
            GUIUtility.RotateAroundPivot(t_feld[i].rot, t_feld[i].center);
            GUI.skin.label.normal.textColor = t_feld[i].col;
            GUI.Label(t_feld[i].rect, t_feld[i].inhalt);
            GUI.matrix = Matrix4x4.identity;
        }
    }

    /// <summary>
    /// Lays out a cols×rows grid (across × down) over img_game: 2×2 fields for skill 1, 2×3 for
    /// skill 2, 3×3 for skill 3. The index is j*cols+i, so every slot from 0 to cols*rows−1 gets
    /// filled exactly once.
    /// </summary>
    private static void Create_Felder()
    {
        int cols = 2;
        int rows = 2;
        if (skill == 1)
        {
            cols = 2;
            rows = 2;
        }
        if (skill == 2)
        {
            cols = 2;
            rows = 3;
        }
        if (skill == 3)
        {
            cols = 3;
            rows = 3;
        }
        t_feld = new c_feld[cols * rows];
        // Truncated to whole pixels: an img_game of 300×450 with skill 2 gives cells of 150×150.
        int width  = (int)(rectGame.width / cols);
        int height = (int)(rectGame.height / rows);
        Debug.Log(width + " " + height + " ");
        for (int i = 0; i < cols; i++)
        {
            for (int j = 0; j < rows; j++)
            {
                int index = j * cols + i;
                t_feld[index] = new c_feld();
                int x = (int)(rectGame.x + i * width);
                int y = (int)(rectGame.y + j * height);
                t_feld[index].rect = new Rect(x, y, width, height);
                t_feld[index].center = new Vector2(x + width / 2, y + height / 2);
                t_feld[index].inhalt = String.Empty;
                // Create_Aufgabe replaces this value with its own size for each task.
                t_feld[index].fntSize = (int)(height * 0.8f);
                t_feld[index].rot = UnityEngine.Random.Range(-40, 40);
            }
        }
    }

    //ZEITBALKEN

    private static Rect rectZeitbalken;
    private static Texture2D bmpZeitbalken;
    /// <summary>
    /// Time at which the current task began; Update_Zeitbalken and the points in Auswertung both
    /// measure from it.
    /// </summary>
    private static float timerZeitbalken;
            
    private static void Init_Zeitbalken()
    {
        rectZeitbalken = GuiManager.GetRect("img_timer");
        // The bar texture comes from the folder of the GUI config that is currently loaded.
        bmpZeitbalken = Resources.Load(GuiManager.gui_pfad + "/zeitbalken") as Texture2D;
        timerZeitbalken = Time.time;
    }

    private static void Update_Zeitbalken()
    {
        float mytime = Time.time - timerZeitbalken;
        // With antwort_zeit 15 and 6 s gone, 100 − 40 = 60 %, so the bar is 60 % of img_timer
        // wide. Below 0 it counts as a wrong answer.
        float percent_left = 100.0f - (mytime / antwort_zeit) * 100;
        if (percent_left < 0)
        {
            last_richtig = false;
            Auswertung();
            return;
        }
        // Rebuilt each time from the layout rect, so the width is always a share of the full width
        // and does not shrink step by step.
        Rect r_org = GuiManager.GetRect("img_timer");
        rectZeitbalken = new Rect(r_org.x, r_org.y, r_org.width * percent_left / 100, r_org.height);
    }

    private static void Draw_Zeitbalken()
    {
        GUI.DrawTexture(rectZeitbalken, bmpZeitbalken);
    }

}
