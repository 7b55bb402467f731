/*
 * Holds static state shared between scenes for the life of the running app. This covers the chosen
 * stage and level, screen size and aspect ratio, the current scene name, random-board settings,
 * and sound, ad and solution flags.
 */
using UnityEngine;

public class Variables {
   public static int StageLv=1;
public static int Stage=1;
/// <summary>
/// Defaults to 1 until menu.Start measures the screen. The scenes' background choice treats 1 as
/// the widest range.
/// </summary>
public static float AspectRatio=1;
public static string Scene="";
public static string GameOver="YES";
public static int CheckSound;
public static int GameSoundPause;
public static int returnGameSoundPause;
public static float ScreenW=0;
public static float ScreenH=0;
public static int AdsLevelWin=0;
public static int AdsLevelRestart=0;
public static bool ShowAdAfterWin=false;
public static int VeryMuch=0;
public static int Limit=4;
public static bool RandomStage=false;
public static int AdsType=1;
public static string RandomLevel="A,B,Y,P,G,R,P,R,A,P,A,P,Y,P,G,P,Y,B,B,R,P,Y,A,P,G,P,A,Player,G,R,3,1,1,2,1,1,105";
public static int RewardSol=0;
public static bool ReqVideo=false;
public static bool DoSolve=false;
public static bool CloseRewarded=false;
}
