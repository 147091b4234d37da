/*
 * Pressing S saves a PNG capture of the screen under the first unused numbered name in a save
 * folder next to the data folder, after Awake creates a save directory. The name is found by
 * probing screen0001.png, screen0002.png and so on. A separate timed routine writes numbered
 * frames into a video folder.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;

[Serializable]
public class Screenshot : MonoBehaviour
{
    int screen_nr = 1;

    bool video_rec = false;
    int video_frame = 1;
    float video_timer = 0.0f;

    [NonSerialized] static public bool make_screenshot;
    int screenshot_timer;

    public virtual void Awake()
    {
        Directory.CreateDirectory("save");
    }

    public virtual void Update()
    {
        if(Input.GetKeyDown("s"))
            Init_Screenshot();
    }

    public virtual void Init_Screenshot()
    {
        // The static flag is true only while the capture call runs.
        make_screenshot=true;
        Make_Screenshot();
        make_screenshot=false;
    }


    public virtual IEnumerator Pause()
    {
        yield return new WaitForSeconds(0.5f);
    }


    public virtual void Make_Screenshot()
    {
        int counter = 1;

        bool trial=false;

        string name = "";
        // Any open failure ends the probe; with screen0001 and screen0002 present, the name
        // becomes screen0003.png.
        while(!trial)
        {
            name=counter.ToString("d4");
            name =  Application.dataPath + "/../save/" + "screen"+name  +".png";
            try
            {
                if(!trial)
                {
                    StreamReader sr = new StreamReader(name);
                    sr.Close();
                    counter++;        
                }
            }
            catch (Exception)
            {
                trial=true;
            }
        }

        Debug.Log("Make Screenshot() "+name);
        Application.CaptureScreenshot(name);
    }

    public virtual void video_recording()
    {
        if(Time.time>video_timer)
        {
            // Incrementing before use makes the first frame video0002.png.
            video_frame++;
            string name="video/"+"video"+video_frame.ToString("d4")  +".png";
            Application.CaptureScreenshot(name);
            // A 0.0667-second gap gives about 15 frames per second.
            video_timer=Time.time+0.0667f;
            Debug.Log("video_rec "+name);
        }
    }
}
