/*
 * Sets up the UI text for one of two languages and holds each piece of text in a public static
 * field. Init_Language first chooses the language. It reads a stored index, and if none is stored
 * it picks one from the system language. It saves that index, builds the resource path, and then
 * fills every field by calling Get_Translation with the key of the same name. Get_Translation
 * reads lang_pfad, so it only works after Init_Language has set that path. Until Init_Language
 * runs, every text field is null.
 */
using System;
using UnityEngine;

public class Language : MonoBehaviour
{
    /// <summary>
    /// Resource path for the chosen language, for example "lang/en" when sel_lang is 2;
    /// Get_Translation loads it for each key.
    /// </summary>
    private static String lang_pfad;

    public static String SINGLE_GAME;
    public static String ONLINE_GAME;
    public static String HIGHSCORES;
    public static String SETUP;
    public static String QUIT;

    public static String CANCEL;
    public static String OK;
    public static String EASY;
    public static String MEDIUM;
    public static String HARD;
    public static String BACK;

    public static String GRAPHIC;
    public static String SOUND;
    public static String ACCOUNT;
    public static String INFO;
    public static String SOUND_ON;
    public static String SOUND_OFF;

    public static String SCORE;
    public static String CORRECT;
    public static String WRONG;

    public static String TRAINING;
    public static String ADDITION;
    public static string SUBSTRACTION;
    public static string MULTIPLICATION;
    public static string DIVISION;
    public static string DISSECTION;
    public static string EXTENDED_SETUP;
    public static string START;
    public static string SMALLEST_RESULT;
    public static string BIGGEST_RESULT;
    public static string SET_LIMIT;
    public static string SMALLEST_NUMBER;
    public static string LARGEST_NUMBER;

    public static String DESIGN;
    public static String IDEA;
    public static String CONSULTATION;
    public static String PROGRAMMING;
    public static String DALLANIX_QUALI;
    public static String FE;

    public static string SET_MODE;

    public static string RATE0;
    public static string RATE1;
    public static string RATE2;
    public static string RATE3;


    /// <summary>
    /// sel_lang indexes this array. Index 0 means no choice is stored yet, and Init_Language
    /// replaces 0 before it builds any path.
    /// </summary>
    public static string[] my_lang = { "", "de", "en" };
    public static int sel_lang = 0;

    public static void Init_Language()
    {
        // Gives 0 when no value has been saved, which sends control into the system-language
        // detection below.
        sel_lang = PlayerPrefs.GetInt("sel_lang", 0);

        Debug.Log("sel_lang: " + sel_lang);
        Debug.Log("Application.systemLanguage: " + Application.systemLanguage);
        // Only the unset case is detected: a German system gives 1, and any other system language
        // gives 2.
        if (sel_lang == 0)
        {
            if (Application.systemLanguage == SystemLanguage.German)
            {
                Debug.Log("LANG: GERMAN");
                sel_lang = 1;
            }
            else
            {
                Debug.Log("LANG: ENGLISH");
                sel_lang = 2;
            }
        }

        // Writes the result back, so detection runs only on the first launch, or until something
        // stores another index.
        PlayerPrefs.SetInt("sel_lang", sel_lang);

        Debug.Log("Init_Language() " + my_lang[sel_lang]);
        lang_pfad = "lang/" + my_lang[sel_lang];

        // The order of these calls does not matter, since each lookup is independent; a key with
        // no matching line yields an empty string.
        SINGLE_GAME = Get_Translation("SINGLE_GAME");
        ONLINE_GAME = Get_Translation("ONLINE_GAME");
        HIGHSCORES = Get_Translation("HIGHSCORES");
        SETUP = Get_Translation("SETUP");
        QUIT = Get_Translation("QUIT");

        CANCEL = Get_Translation("CANCEL");
        OK = Get_Translation("OK");
        EASY = Get_Translation("EASY");
        MEDIUM = Get_Translation("MEDIUM");
        HARD = Get_Translation("HARD");
        BACK = Get_Translation("BACK");

        GRAPHIC = Get_Translation("GRAPHIC");
        SOUND = Get_Translation("SOUND");
        ACCOUNT = Get_Translation("ACCOUNT");
        INFO = Get_Translation("INFO");
        SOUND_ON = Get_Translation("SOUND_ON");
        SOUND_OFF = Get_Translation("SOUND_OFF");

        SCORE = Get_Translation("SCORE");
        CORRECT = Get_Translation("CORRECT");
        WRONG = Get_Translation("WRONG");

        TRAINING = Get_Translation("TRAINING");
        ADDITION = Get_Translation("ADDITION");
        SUBSTRACTION = Get_Translation("SUBSTRACTION");
        MULTIPLICATION = Get_Translation("MULTIPLICATION");
        DIVISION = Get_Translation("DIVISION");
        DISSECTION = Get_Translation("DISSECTION");
        EXTENDED_SETUP = Get_Translation("EXTENDED_SETUP");
        START = Get_Translation("START");
        SMALLEST_RESULT = Get_Translation("SMALLEST_RESULT");
        BIGGEST_RESULT = Get_Translation("BIGGEST_RESULT");
        SET_LIMIT = Get_Translation("SET_LIMIT");
        SMALLEST_NUMBER = Get_Translation("SMALLEST_NUMBER");
        LARGEST_NUMBER = Get_Translation("LARGEST_NUMBER");

        DESIGN = Get_Translation("DESIGN");
        IDEA = Get_Translation("IDEA");
        CONSULTATION = Get_Translation("CONSULTATION");
        PROGRAMMING = Get_Translation("PROGRAMMING");
        DALLANIX_QUALI = Get_Translation("DALLANIX_QUALI");
        FE = Get_Translation("FE");

        SET_MODE = Get_Translation("SET_MODE");

        RATE0 = Get_Translation("RATE0");
        RATE1 = Get_Translation("RATE1");
        RATE2 = Get_Translation("RATE2");
        RATE3 = Get_Translation("RATE3");

    }

    /// <summary>
    /// Loads and splits the whole language resource on every call and returns the value for the key
    /// was. The value is the part of the first line that begins with the key, taken after its first
    /// '='.
    /// </summary>
    private static string Get_Translation(String was)
    {
        String s_ret = String.Empty;

        TextAsset my_textasset;

        // The resource must exist under lang_pfad as a text asset, because the next line reads its
        // text directly.
        my_textasset = Resources.Load(lang_pfad) as TextAsset;
        // The '\r' of files with Windows line ends is dropped, so a value ends with its text.
        String[] mystrings = my_textasset.text.Replace("\r", "").Split("\n"[0]);


        for (int s = 0; s < mystrings.Length; s++)
        {
            // The match is by prefix, not by the whole key. The first line that starts with the
            // key wins, so a line such as SOUND_ON=… placed before SOUND=… would also answer the
            // key SOUND.
            if (mystrings[s].IndexOf(was) == 0)
            {
                // Each matching line must contain an '='. Index 1 is the text between the first
                // '=' and any second one.
                String[] sep_strings = mystrings[s].Split("="[0]);
                return (sep_strings[1]);
            }
        }

        // Reached only when no line starts with the key.
        return (s_ret);
    }



}
