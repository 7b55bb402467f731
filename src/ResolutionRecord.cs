/*
 * Holds static X and Y positions, shared across the program, for on-screen items named as a
 * rectangle, points, mission, pause, restart, solution, roof and remaining-count displays. All of
 * them start at zero.
 */
using UnityEngine;

public class ResolutionRecord {
    public static float RectLocY;
    public static float RectLocX;
    public static float PointsLocY;
    public static float PointsLocX;
    public static float SubPointsLocY;
    public static float missionLocY;
    public static float missionLocX;
    public static float PauseLocX;
    public static float PauseLocY;
    public static float RestartLocX;
    public static float RestartLocY;
    public static float SolutionLocX;
    public static float SolutionLocY;
    public static float UpRoofLocY;
    public static float RemainingLocY;
    public static float RemainingLocX;
}
