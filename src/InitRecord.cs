/*
 * Runs once at scene start to prepare shared state for other scripts. It stores the screen size
 * and width-to-height ratio in Variables, then walks a chain of aspect-ratio bands from widest to
 * narrowest and writes one matching set of HUD coordinates into ResolutionRecord. It then repairs
 * saved progress in PlayerPrefs, writing defaults on the first run or clamping stage levels and
 * rebuilding CurLev otherwise, and resets unexpected sound settings to ON. Last, it compares the
 * current time with the stored LastDate and refills RewardedV to 3 once more than 12 approximate
 * hours have passed.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class InitRecord : MonoBehaviour
{
    void Start()
    {
        Variables.ScreenH = Screen.height;
        Variables.ScreenW = Screen.width;
        // The float cast avoids integer division, which would give 0 for any portrait screen; for
        // example 1080 by 2160 gives 0.5.
        Variables.AspectRatio = (float)Screen.width / Screen.height;
        Debug.Log("aspeeect " + Variables.AspectRatio);
        // Bands are checked from widest down; ratios above 18/35, such as 1080 by 1920 at 0.5625,
        // take this layout, which leaves UpRoofLocY unassigned.
        if (Variables.AspectRatio > (18f / 35f))
        {
            ResolutionRecord.SubPointsLocY=10.84f;
            ResolutionRecord.PointsLocY = 10.84f;
            ResolutionRecord.PointsLocX = -.3f;
            ResolutionRecord.missionLocX = -2.1f;
            ResolutionRecord.missionLocY = 10.84f;
            ResolutionRecord.PauseLocY = 11.4f;
            ResolutionRecord.RestartLocY = 11.4f;
            ResolutionRecord.SolutionLocY = 11.4f;
            ResolutionRecord.PauseLocX = 5.77f;
            ResolutionRecord.RestartLocX = 3.17f;
            ResolutionRecord.SolutionLocX =-5.6f;
            ResolutionRecord.RemainingLocY = -9.38f;
            ResolutionRecord.RemainingLocX = -4;
            ResolutionRecord.RectLocX = -5.63f;
            ResolutionRecord.RectLocY = 6.25f; 


        }
        else
        {
            // Covers ratios from 0.5 inclusive up to 18/35 inclusive, so 1080 by 2160 lands here.
            if (Variables.AspectRatio == (1f / 2f) || 
                (Variables.AspectRatio <= (18f / 35f) && Variables.AspectRatio > (1f / 2f)))
            {
                ResolutionRecord.SubPointsLocY = 12.49f;
                ResolutionRecord.PointsLocY = 12.49f;
                ResolutionRecord.PointsLocX = -.28f;
                ResolutionRecord.missionLocX = -2.1f;
                ResolutionRecord.missionLocY = 12.45f;
                ResolutionRecord.PauseLocY = 12.86f;
                ResolutionRecord.RestartLocY = 12.86f;
                ResolutionRecord.SolutionLocY = 12.86f;
                ResolutionRecord.PauseLocX = 5.77f;
                ResolutionRecord.RestartLocX = 3.17f;
                ResolutionRecord.SolutionLocX = -5.6f;
                ResolutionRecord.RemainingLocY = -10.38f;
                ResolutionRecord.RemainingLocX = -4f;
                ResolutionRecord.RectLocX = -5.63f;
                ResolutionRecord.RectLocY = 6.37f;
                ResolutionRecord.UpRoofLocY = 11.642f;

            }
            else
            {
                // && binds tighter than ||, so this reads as the ratio equalling 18/37 or lying
                // strictly between 18/37 and 0.5; 1080 by 2220 gives exactly 18/37.
                if (Variables.AspectRatio == (18f / 37f) || Variables.AspectRatio < (1f / 2f) 
                    && Variables.AspectRatio > (18f / 37f))
                {
                    ResolutionRecord.SubPointsLocY = 12.86f;
                    ResolutionRecord.PointsLocY = 12.86f;
                    ResolutionRecord.PointsLocX = -.28f;
                    ResolutionRecord.missionLocX = -2.1f;
                    ResolutionRecord.missionLocY = 12.82f;
                    ResolutionRecord.PauseLocY = 13.23f;
                    ResolutionRecord.RestartLocY = 13.23f;
                    ResolutionRecord.SolutionLocY = 13.23f;
                    ResolutionRecord.PauseLocX = 5.77f;
                    ResolutionRecord.RestartLocX = 3.17f;
                    ResolutionRecord.SolutionLocX = -5.6f;
                    ResolutionRecord.RemainingLocY = -10.38f;
                    ResolutionRecord.RemainingLocX = -4f;
                    ResolutionRecord.RectLocX = -5.63f;
                    ResolutionRecord.RectLocY = 6.37f;
                    ResolutionRecord.UpRoofLocY = 12.012f;

                }
                else
                {
                    // Matches 6/13 up to 9/19 inclusive, for example 1080 by 2340 at exactly 6/13
                    // or 1080 by 2280 at 9/19.
                    if (Variables.AspectRatio == (6f / 13f) || Variables.AspectRatio <= (9f / 19f) 
                        && Variables.AspectRatio > (6f / 13f))
                    {
                        ResolutionRecord.SubPointsLocY = 13.662f;
                        ResolutionRecord.PointsLocY = 13.662f;
                        ResolutionRecord.PointsLocX = -.28f;
                        ResolutionRecord.missionLocX = -2.1f;
                        ResolutionRecord.missionLocY = 13.622f;
                        ResolutionRecord.PauseLocY = 14.032f;
                        ResolutionRecord.RestartLocY = 14.032f;
                        ResolutionRecord.SolutionLocY = 14.032f;
                        ResolutionRecord.PauseLocX = 5.77f;
                        ResolutionRecord.RestartLocX = 3.17f;
                        ResolutionRecord.SolutionLocX = -5.6f;
                        ResolutionRecord.RemainingLocY = -10.38f;
                        ResolutionRecord.RemainingLocX = -4f;
                        ResolutionRecord.RectLocX = -5.63f;
                        ResolutionRecord.RectLocY = 7.175f;
                        ResolutionRecord.UpRoofLocY = 12.814f;
                    }
                    else
                    {
                        // Every ratio not caught above, including those between 9/19 and 18/37 or
                        // below 6/13, falls here and receives the same values as the previous
                        // band.
                        ResolutionRecord.SubPointsLocY = 13.662f;
                        ResolutionRecord.PointsLocY = 13.662f;
                        ResolutionRecord.PointsLocX = -.28f;
                        ResolutionRecord.missionLocX = -2.1f;
                        ResolutionRecord.missionLocY = 13.622f;
                        ResolutionRecord.PauseLocY = 14.032f;
                        ResolutionRecord.RestartLocY = 14.032f;
                        ResolutionRecord.SolutionLocY = 14.032f;
                        ResolutionRecord.PauseLocX = 5.77f;
                        ResolutionRecord.RestartLocX = 3.17f;
                        ResolutionRecord.SolutionLocX = -5.6f;
                        ResolutionRecord.RemainingLocY = -10.38f;
                        ResolutionRecord.RemainingLocX = -4f;
                        ResolutionRecord.RectLocX = -5.63f;
                        ResolutionRecord.RectLocY = 7.175f;
                        ResolutionRecord.UpRoofLocY = 12.814f;
                    }

                }

            }

        }



       
        // A missing key reads as an empty string, so only a player who has run this before takes
        // this branch; stage levels above 12, 14 and 14 are pulled back to those caps.
        if (PlayerPrefs.GetString("FirstTime") == "no")
        {

            if (PlayerPrefs.GetInt("S1level") > 12)
            {
                PlayerPrefs.SetInt("S1level", 12);

            }
            if (PlayerPrefs.GetInt("S2level") > 14)
            {
                PlayerPrefs.SetInt("S2level", 14);

            }
            if (PlayerPrefs.GetInt("S3level") > 14)
            {
                PlayerPrefs.SetInt("S3level", 14);

            }

            // The checks run in stage order and each overwrites CurLev, so the highest unlocked
            // stage wins; with stages 1 and 2 unlocked and S2level 5, CurLev becomes "2,5".
            if (PlayerPrefs.GetString("Stage1") == "unlocked")
                PlayerPrefs.SetString("CurLev", "1," + PlayerPrefs.GetInt("S1level"));
            if (PlayerPrefs.GetString("Stage2") == "unlocked")
                PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));
            if (PlayerPrefs.GetString("Stage3") == "unlocked")
                PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));
            // Anything other than YES or NO, including a missing key, becomes NO.
            if (PlayerPrefs.GetString("Completed") != "YES" &&
                PlayerPrefs.GetString("Completed") != "NO")
                PlayerPrefs.SetString("Completed", "NO");


            PlayerPrefs.Save();


        }
        else
        {

            // First run: stage 1 starts at level 1 and the others are locked at 0, with CurLev
            // "1,1" matching; these writes are persisted by the Save at the end of Start.
            PlayerPrefs.SetString("FirstTime", "no");
            PlayerPrefs.SetInt("S1level", 1);
            PlayerPrefs.SetInt("S2level", 0);
            PlayerPrefs.SetInt("S3level", 0);
            PlayerPrefs.SetString("Stage1", "unlocked");
            PlayerPrefs.SetString("Stage2", "locked");
            PlayerPrefs.SetString("Stage3", "locked");
            PlayerPrefs.SetString("CurLev", "1,1");
            PlayerPrefs.SetString("Volume", "ON");
            PlayerPrefs.SetString("Music", "ON");
            PlayerPrefs.SetString("tutorial", "YES");
            PlayerPrefs.SetString("Completed", "NO");


        }
        // A missing or unexpected value for either sound setting is reset to ON.
        if (PlayerPrefs.GetString("Music") != "ON" && PlayerPrefs.GetString("Music") != "OFF")
            PlayerPrefs.SetString("Music", "ON");
        if (PlayerPrefs.GetString("Volume") != "ON" && PlayerPrefs.GetString("Volume") != "OFF")
            PlayerPrefs.SetString("Volume", "ON");


        // No stored timestamp yet: record the current time in a fixed invariant format and grant
        // the full 3 RewardedV.
        if (PlayerPrefs.GetString("LastDate") == string.Empty)
        {
            PlayerPrefs.SetString("LastDate", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt("RewardedV", 3);
            PlayerPrefs.SetString("FirstNoReward", "YES");
            PlayerPrefs.Save();
        }
        else
        {
            string curTime;
            System.DateTime current = System.DateTime.Now;
            // The invariant culture keeps the / and : separators fixed, so the splits below line
            // up with the stored string whatever the device locale.
            curTime = current.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            string lastTime = PlayerPrefs.GetString("LastDate");
            // Each string splits at the space into date and time, then into year, month, day and
            // hour, minute, second parts; this needs LastDate to be in the format written above.
            string[] sepcurd = curTime.Split(' ')[0].Split('/');
            string[] seplastd = lastTime.Split(' ')[0].Split('/');
            string[] sepcurt = curTime.Split(' ')[1].Split(':');
            string[] seplastt = lastTime.Split(' ')[1].Split(':');  
            // hours is an approximate count that treats every month as 30 days; minutes are
            // ignored, e.g. 10:59 to 23:00 on the same day counts as 13 hours.
            int hours =(
                (int.Parse(sepcurd[0]) - int.Parse(seplastd[0])) * 12 * 30 * 24 +
                (int.Parse(sepcurd[1]) - int.Parse(seplastd[1])) * 30 * 24 +
                (int.Parse(sepcurd[2]) - int.Parse(seplastd[2])) * 24 +
                int.Parse(sepcurt[0]) - int.Parse(seplastt[0]));
            // Only a gap above 12 counted hours refills RewardedV; a gap of exactly 12 does not,
            // and a month later at the same hour counts as 720.
            if (hours > 12)
            {
                PlayerPrefs.SetInt("RewardedV", 3);
                PlayerPrefs.Save();
            }
        }
        Debug.Log("Music" + PlayerPrefs.GetString("Music"));
        Debug.Log("Volume" + PlayerPrefs.GetString("Volume"));
        // This Save also persists the first-run defaults and the sound repairs, which are not
        // saved inside their own branches.
        PlayerPrefs.Save();




    }
    void Update()
    {
   

      

    }

}
