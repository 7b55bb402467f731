/*
 * Runs one level of a tile puzzle in which a player piece swaps places with a neighboring colored
 * tile, spending points and leaving that tile blocked. Awake stores the latest unlocked stage and
 * its saved level in PlayerPrefs. Start reads the level string from Levels and builds the board
 * and counters. Update then does the rest each frame: win and loss checks, touch input, swap
 * animation, overlay buttons and saving progress. Board objects keep their allRects index for the
 * whole level while Matrix tracks the cell each one stands in, and thereIsSwap and SwapingFinished
 * hold input and end windows back until a swap has landed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class createRandom : MonoBehaviour {

    /// <summary>
    /// Plays every sound effect; each use sets its clip first and plays only when the Volume
    /// preference is "ON".
    /// </summary>
    public AudioSource audioSource;
    public AudioClip audioSwipe;
    public AudioClip audioClick;
    public AudioClip audioLevelUp;
    public AudioClip audioFailed;
    public int ccount;

   

    /* Mission */
    public GameObject[] LevelP = new GameObject[10];
    /// <summary>
    /// Digit objects of the level number shown in the pause window: [0] holds the ones digit and
    /// [1] the tens digit, which stays null for levels 1 to 9.
    /// </summary>
    public GameObject[] LevelPObj = new GameObject[2];

    public Levels levels;

    /// <summary>
    /// Scratch reference to the prefab chosen for the current cell in InitializeStage.
    /// </summary>
    GameObject go;


    public GameObject Stage56_2960;
    public GameObject Stage66_2960;
    public GameObject Stage76_2960;
    public GameObject Stage56_3120;
    public GameObject Stage66_3120;
    public GameObject Stage76_3120;

    public GameObject Uproof2960;

    public GameObject Uproof;

    /// <summary>
    /// Tutorial arrow prefabs and the instances made from them on stage 1 level 1; the instances
    /// are destroyed once the first swap starts.
    /// </summary>
    public GameObject ArrowRight;
    public GameObject ArrowDown;
    public GameObject Arrow15;
    public GameObject ArrowRightObj;
    public GameObject ArrowDownObj;
    public GameObject Arrow15Obj;

    public GameObject Stage56;

    public GameObject Stage66;

    public GameObject Stage76;

    public GameObject StageBackground;

    /// <summary>
    /// Tile prefabs by color, gathered into arr in Start.
    /// </summary>
    public GameObject gameobjred;
    public GameObject gameobjblue;
    public GameObject gameobjyellow;
    public GameObject gameobjgreen;
    public GameObject gameobjpurple;
    public GameObject gameobjaqua;

    public GameObject Marked;
    /// <summary>
    /// Overlay prefab placed on a tile once the player has swapped with it.
    /// </summary>
    public GameObject Blocked;

    public GameObject Number;

    /// <summary>
    /// Window, Blacked and the label and button prefabs build the pause, level-up and failed
    /// windows; WindowObj, BlackedObj and GameLabelObj hold the live instances so that a new window
    /// can replace the old one.
    /// </summary>
    public GameObject Window;
    public GameObject Blacked;

    public GameObject RestartP;

    public GameObject Play;

    public GameObject Next;
    public GameObject Levels;

    public GameObject LevelUp;

    public GameObject GamePause;
    public GameObject Failed;


    public GameObject WindowObj;
    public GameObject PlayObj;
    public GameObject LevelsObj;
    public GameObject RestartPObj;
    public GameObject BlackedObj;
    public GameObject GameLabelObj;

    /// <summary>
    /// Five and six slot bar backgrounds; BarObj is the one InitializeBars creates.
    /// </summary>
    public GameObject Bar5;
    public GameObject Bar6;
    public GameObject BarObj;

    /// <summary>
    /// Minus sign prefab and the three parts of the floating cost label shown after each paid move.
    /// </summary>
    public GameObject Subtract;
    public GameObject ObjectSub1;
    public GameObject ObjectSub2;
    public GameObject ObjectSub3;


    /// <summary>
    /// Alpha of the Blacked overlay; it rises by 0.1 per frame while a window is up and no swap is
    /// moving, stops changing once it reaches 1, and goes back to 0 when play resumes.
    /// </summary>
    public float blacken;



    /// <summary>
    /// Set when a cost label is spawned; while true, Update slides ObjectSub1 to ObjectSub3
    /// downward each frame for as long as Sub stays above zero.
    /// </summary>
    public bool ThereIsSub;

    public bool GamePaused;
    public bool GameLoose;
    public bool GameWin;

    /// <summary>
    /// FirstLoose and FirstWin let the failed and level-up windows be built only once, in the first
    /// frame after the flag is raised and the last swap has landed; both start true and are only
    /// ever set to false in this class.
    /// </summary>
    public bool FirstLoose = true;

    public bool FirstWin = true;

    /// <summary>
    /// False from the moment a player swap is accepted until its animation lands; the win and loss
    /// windows and the fade all wait for it, so the last move is seen before a window covers the
    /// board.
    /// </summary>
    public bool SwapingFinished = true;

    public GameObject DisplayC;
    public GameObject DisplayN;
    public GameObject Pause;
    public GameObject Restart;
    public GameObject Solution;

    public GameObject RestartButton;
    /// <summary>
    /// Level number within the stage, copied from the level argument of InitializeStage and shown
    /// as digits on the mission bar and in the pause window.
    /// </summary>
    public int Mission;

    public GameObject[] MissionObj = new GameObject[2];
    /// <summary>
    /// Instances of the ones, tens and hundreds digits of Points, in that order, rebuilt by
    /// UpdatePoints after each paid move.
    /// </summary>
    public GameObject[] PointsNumbers = new GameObject[3];
    public GameObject[] NumbersDis = new GameObject[10];
    /// <summary>
    /// Points left to spend; each accepted swap costs 10 or 15, and at 5 or 0 with colors left the
    /// level is lost.
    /// </summary>
    public int Points;

    public int Firstrect = -1;
    public int Seconedrect = -1;

    /// <summary>
    /// allRects indices of the object under the finger when the touch began (FirRect) and ended
    /// (SecRect); (-1,-1) means no pick, and both go back to it whenever a swipe is refused or a
    /// swap completes.
    /// </summary>
    public Vector2 FirRect = new Vector2(-1, -1);
    public Vector2 SecRect = new Vector2(-1, -1);

    public GameObject playerpp;
    public GameObject Player;

    /// <summary>
    /// Prefab per color index, in the order of the Red to Aqua constants, with the player prefab at
    /// PlayerIndex 6, so a code from CharToInt can index it directly.
    /// </summary>
    GameObject[] arr = new GameObject[7];

    /// <summary>
    /// PlayerPos is the player's current cell and follows every swap; FirPlayerPos and
    /// PlayerPosMatrix keep its starting cell, which is also its permanent allRects index.
    /// </summary>
    public Vector2 PlayerPos;
    public Vector2 FirPlayerPos;
    public Vector2 PlayerPosMatrix;

    public GameObject zero;
    public GameObject one;
    public GameObject two;
    public GameObject three;
    public GameObject four;
    public GameObject five;
    public GameObject six;
    public GameObject seven;
    public GameObject eight;
    public GameObject nine;

    /// <summary>
    /// RemColObjects and RemNumObjects are indexed by color index, not by bar slot, because the
    /// fill loop in InitializeBars advances count for every color; RemNumbers holds the count digit
    /// prefabs by value.
    /// </summary>
    public GameObject[] RemNumObjects = new GameObject[6];
    public GameObject[] RemColObjects = new GameObject[6];
    public GameObject[] RemNumbers = new GameObject[10];

    /// <summary>
    /// Swaps still needed per color; -1 marks a color the level does not use. Slot 5 alone decides
    /// between the five and six color bars, and the level is won when the used counts sum to 0.
    /// </summary>
    public int[] RemainingColors = new int[6];

    /// <summary>
    /// AnimObjArr slots 0 and 1 hold the in-game pause and restart buttons, slots 3 to 5 the window
    /// buttons. ClickAnimation per slot is 0 when idle, 1 while the press animation plays and 2
    /// once it ends, when Update acts on the button; ClickAn and reverse drive the shrink and grow
    /// halves of that animation.
    /// </summary>
    public GameObject[] AnimObjArr = new GameObject[6];
    public int[] ClickAnimation = new int[6];
    public bool[] reverse = new bool[6];
    public float[] ClickAn = new float[6];

    /// <summary>
    /// Cell codes of the level, indexed [row, column], unlike allRects, Blocks and Matrix, which
    /// are indexed [column, row].
    /// </summary>
    public string[,] StageLevel;

    /// <summary>
    /// World units per second that swapped objects travel in Vector3.MoveTowards, scaled by
    /// Time.deltaTime.
    /// </summary>
    public float speed;

    public Sprite Mark;
    public Sprite Block;


    /// <summary>
    /// Color indices; they index RemainingColors and arr and are the digit at the end of each
    /// tile's name.
    /// </summary>
    public const int Red = 0;
    public const int Blue = 1;
    public const int Yellow = 2;
    public const int Green = 3;
    public const int Purple = 4;
    public const int Aqua = 5;

    /// <summary>
    /// World positions of the two picked objects, taken when a swap starts; each object moves
    /// toward the other's, and both are cleared to zero when the swap ends.
    /// </summary>
    public Vector3 fir;
    public Vector3 sec;

    /// <summary>
    /// Code CharToInt returns for the "Player" cell, and the player's slot in arr.
    /// </summary>
    public const int PlayerIndex = 6;
    public Vector2 FirstPos;

    public Vector2 posR;
    public Vector2 SeconedPos;
    public Vector3 RotateVect;

    /// <summary>
    /// Remaining travel of the cost label, lowered by 0.1 per frame as the label slides 0.1 units
    /// down; it starts at 1.5 for the first label and is reset to 1 after each one.
    /// </summary>
    public float Sub = 1.5f;

    /// <summary>
    /// thereIsSwap is true while a swap animates and keeps new touch input out; SwapWithPlayer is
    /// set only when the swipe starts on the player and selects the player-specific animation path.
    /// </summary>
    public bool thereIsSwap = false;

    public bool SwapWithPlayer = false;

    /// <summary>
    /// Board objects, player included, indexed [column, row] by the cell each started in. Swaps
    /// move the objects but never reorder this array, so an index names the same object for the
    /// whole level. The field is static, so all instances share it, and InitializeStage reallocates
    /// it.
    /// </summary>
    static GameObject[,] allRects;
    /// <summary>
    /// Current cell of each object, under that object's allRects index. It starts as the identity,
    /// Matrix[j,i] = (j,i), and SwapTwo exchanges two entries per swap: after the player at index
    /// (2,2) swaps with the tile at (3,2), Matrix[2,2] is (3,2) and Matrix[3,2] is (2,2).
    /// </summary>
    public Vector2[,] Matrix;

    /// <summary>
    /// Blocked overlay per tile, stored under the tile's allRects index when the tile is blocked
    /// after a swap; a non-null entry makes the touch end check refuse that tile. Static, like
    /// allRects.
    /// </summary>
    static GameObject[,] Blocks;
    static GameObject[,] Numbers;

    /// <summary>
    /// Highlight sprite that follows the finger during a drag; it is built in code in Start and
    /// hidden again at touch end.
    /// </summary>
    static GameObject MarkedObj;
    static int count;
    public SpriteRenderer renderer;
    /// <summary>
    /// Board size: six columns, and BoardH rows, which Start sets to Stage + 4.
    /// </summary>
    public int BoardW = 6;
    public int BoardH;


    /// <summary>
    /// Maps a level cell code to a color index or to PlayerIndex; any other code, null included,
    /// gives -1.
    /// </summary>
    private int CharToInt(string S)
    {
        if (S == "R")
            return Red;
        if (S == "G")
            return Green;
        if (S == "B")
            return Blue;
        if (S == "Y")
            return Yellow;
        if (S == "P")
            return Purple;
        if (S == "A")
            return Aqua;
        if (S == "Player")
            return PlayerIndex;
        return -1;
    }

    /// <summary>
    /// Runs before Start. The three stage checks run in order and each overwrites CurLev, so the
    /// highest unlocked stage wins: with stages 1 and 2 unlocked and S2level 5, CurLev becomes
    /// "2,5".
    /// </summary>
    private void Awake()
    {
        Variables.Scene = "SampleScene";
        if (PlayerPrefs.GetString("Stage1") == "unlocked")
        {
            PlayerPrefs.SetString("CurLev", "1," + PlayerPrefs.GetInt("S1level"));
        }
        if (PlayerPrefs.GetString("Stage2") == "unlocked")
        {
            PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));
        }
        if (PlayerPrefs.GetString("Stage3") == "unlocked")
        {
            PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));
        }

        // The ad flag is raised once the win counter reaches Limit, but never below 3 wins: with
        // Limit 1 the threshold is Mathf.Max(1, 3) = 3.
        if (Variables.AdsLevelWin >= Mathf.Max(Variables.Limit, 3))
        {
            Variables.ShowAdAfterWin = true;
        }
        PlayerPrefs.Save();
    }

    // Use this for initialization
    void Start()
    {
        BoardH = Variables.Stage + 4; // board height is 5, 6 or 7.

        // All six button slots start idle with a full half-cycle of 0.5, the same values the press
        // animation resets to after each press.
        for (int i = 0; i < 6; i++)
        {
            ClickAn[i] = 0.5f;
            reverse[i] = false;
            ClickAnimation[i] = 0;
        }


        levels = new Levels();
        // Rows first: BoardH rows of six codes, the order in which the level string lists them.
        StageLevel = new string[BoardH, 6];
        // The highlight is made in code rather than from a prefab; it stays hidden until a drag
        // reaches a board object.
        MarkedObj = new GameObject("markedobj");
        renderer = MarkedObj.AddComponent<SpriteRenderer>();
        renderer.enabled = false;
        renderer.sprite = Mark;

        arr[0] = gameobjred;
        arr[1] = gameobjblue;
        arr[2] = gameobjyellow;
        arr[3] = gameobjgreen;
        arr[4] = gameobjpurple;
        arr[5] = gameobjaqua;
        arr[6] = playerpp;

        // Order matters: InitializeStage fills RemainingColors and Mission, which InitializeBars
        // reads to build the color bar and the mission digits.
        InitializeStage(Variables.StageLv);
        InitializeBars();

    }

    /// <summary>
    /// Builds the heads-up display: the mission number digits, the pause and restart buttons in
    /// slots 0 and 1, and one icon and count per used color on the five or six slot bar.
    /// </summary>
    private void InitializeBars()
    {
        // Ones digit at missionLocX and tens digit 0.7 units to its left; for level 7,
        // GetNumObject gives 7 and 0.
        MissionObj[0] = Instantiate(RemNumbers[GetNumObject(0, Mission)], new Vector3(ResolutionRecord.missionLocX, ResolutionRecord.missionLocY, -2), Quaternion.identity);
        MissionObj[0].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
        MissionObj[1] = Instantiate(RemNumbers[GetNumObject(1, Mission)], new Vector3(ResolutionRecord.missionLocX - 0.6f - 0.1f, ResolutionRecord.missionLocY, -2), Quaternion.identity);
        MissionObj[1].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

        // Slots 0 and 1 are the buttons the in-game touch test checks within 1.15 units of their
        // centers.
        AnimObjArr[0] = Instantiate(Pause, new Vector3(ResolutionRecord.PauseLocX, ResolutionRecord.PauseLocY, -3), Quaternion.identity);
        AnimObjArr[1] = Instantiate(Restart, new Vector3(ResolutionRecord.RestartLocX, ResolutionRecord.RestartLocY, -3), Quaternion.identity);

        float offsetX = ResolutionRecord.RemainingLocX;
        float offsetY = ResolutionRecord.RemainingLocY;

        // Taller boards push the bar down: by 1 unit on stage 2 and by 2.25 units on stage 3.
        if (Variables.Stage == 2)
        {
            offsetY = offsetY - 1f;
        }
        else if (Variables.Stage == 3)
        {
            offsetY = offsetY - 2.25f;
        }

        // A used sixth color picks the six slot bar with offsetX -5, giving slots at x = -5, -3,
        // -1, 1, 3, 5; otherwise the five slot bar starts at -4, giving -4, -2, 0, 2, 4.
        if (RemainingColors[5] != -1)
        {
            BarObj = Instantiate(Bar6, new Vector3(0, offsetY, -1.5f), Quaternion.identity);
            offsetX = -5;
        }
        else
        {
            BarObj = Instantiate(Bar5, new Vector3(0, offsetY, -1.5f), Quaternion.identity);
            offsetX = -4;
        }

        count = 0;

        // count grows on every pass, used color or not, so it always equals i and each icon is
        // stored under its color index, the same index UpdateRemainingColors later uses.
        for (int i = 0; i < 6; i++)
        {
            if (RemainingColors[i] != -1)
            {
                RemColObjects[count] = Instantiate(arr[i], new Vector3(offsetX + i * 2, offsetY, -2), Quaternion.identity);
                RemColObjects[count].gameObject.transform.localScale -= new Vector3(0.2f, 0.2f, 1f);
                RemNumObjects[count] = Instantiate(RemNumbers[(RemainingColors[i])], new Vector3(offsetX + i * 2, offsetY, -3), Quaternion.identity);
            }
            count++;
        }

    }

    private void FirstSwap(Vector2 start)
    {
    }

    /// <summary>
    /// Builds the level: picks a background for the screen shape, reads the level string for the
    /// cells, color counts and points, places one object per cell and shows the point digits. Cells
    /// are laid out from the top left, with column j and row i at RectLocX + j * 2.25106 and
    /// RectLocY - i * 2.327, before the stage 3 shifts.
    /// </summary>
    private void InitializeStage(int level)
    {

        int width = 6;

        int height = Variables.Stage + 4; // from 5 to 7

        // Column-first arrays of 6 by 5, 6 or 7.
        allRects = new GameObject[width, height];
        Blocks = new GameObject[width, height];
        Matrix = new Vector2[width, height];
        Numbers = new GameObject[width, height];

        // Ranges of Variables.AspectRatio choose the background set: above 0.51428574 the plain
        // prefabs, from about 0.4865 to 0.51428574 the _2960 prefabs plus an Uproof2960 strip,
        // from 0.46153846 to 0.47368422 the _3120 prefabs plus the strip, and any other ratio the
        // _3120 prefabs alone.
        if (Variables.AspectRatio > 0.51428574f)
        {
            if (Variables.Stage == 1)
            {
                StageBackground = Instantiate(Stage56, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            else if (Variables.Stage == 2)
            {
                StageBackground = Instantiate(Stage66, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            if (Variables.Stage == 3)
            {
                StageBackground = Instantiate(Stage76, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
        }
        else if (Variables.AspectRatio == 0.4864865f || Variables.AspectRatio == 0.5f || (Variables.AspectRatio <= 0.51428574f && Variables.AspectRatio >= 0.4864864864864865))
        {
            // The strip sits at y 12.012 for ratios from 0.4864865 up to below 0.5, and at 11.642
            // for 0.5 up to 0.51428574.
            if (Variables.AspectRatio == 0.4864865f || (Variables.AspectRatio < 0.5f && Variables.AspectRatio > 0.4864865f))
            {
                Instantiate(Uproof2960, new Vector3(0f, 12.012f, -1), Quaternion.identity);
            }
            else if (Variables.AspectRatio == 0.5f || (Variables.AspectRatio <= 0.51428574f && Variables.AspectRatio > 0.5f))
            {
                Instantiate(Uproof2960, new Vector3(0f, 11.642f, -1), Quaternion.identity);
            }
            if (Variables.Stage == 1)
            {

                StageBackground = Instantiate(Stage56_2960, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            else if (Variables.Stage == 2)
            {
                StageBackground = Instantiate(Stage66_2960, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            if (Variables.Stage == 3)
            {
                StageBackground = Instantiate(Stage76_2960, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
        }
        else if (Variables.AspectRatio == 0.46153846f || (Variables.AspectRatio <= 0.47368422f && Variables.AspectRatio > 0.46153846f))
        {
            Instantiate(Uproof2960, new Vector3(0f, 12.814f, -1), Quaternion.identity);
            if (Variables.Stage == 1)
            {
                StageBackground = Instantiate(Stage56_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            else if (Variables.Stage == 2)
            {
                StageBackground = Instantiate(Stage66_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            if (Variables.Stage == 3)
            {
                StageBackground = Instantiate(Stage76_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
        }
        else
        {

            if (Variables.Stage == 1)
            {
                StageBackground = Instantiate(Stage56_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            else if (Variables.Stage == 2)
            {
                StageBackground = Instantiate(Stage66_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            if (Variables.Stage == 3)
            {
                StageBackground = Instantiate(Stage76_3120, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
        }
        /* found the correct level. But 
        we should instantiate the stage*/
        string mission;

        // Levels are 1-based, so level 1 reads index 0 of the stage's mission list; any Stage
        // other than 1 or 2 reads missions76.
        if (Variables.Stage == 1)
        {
            mission = levels.missions56[level - 1];
        }
        else if (Variables.Stage == 2)
        {
            mission = levels.missions66[level - 1];
        }
        else
        {
            mission = levels.missions76[level - 1];
        }
        if (mission.Length > 0) // if the level is found in levels
        {
            // The level string lists BoardH * 6 cell codes row by row, then six color counts, then
            // the points. On stage 1 that is 30 codes in fields[0..29], counts in fields[30..35]
            // and points in fields[36].
            string[] fields = mission.Split(',');
            // A local count, so the static count field used by the bar code is left alone.
            int count = 0;
            for (int i = 0; i < Variables.Stage + 4; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    StageLevel[i, j] = fields[count];
                    count += 1;

                }
            }
            // Counts follow the color constant order: red, blue, yellow, green, purple, aqua.
            RemainingColors[0] = int.Parse(fields[count]);
            RemainingColors[1] = int.Parse(fields[count + 1]);
            RemainingColors[2] = int.Parse(fields[count + 2]);
            RemainingColors[3] = int.Parse(fields[count + 3]);
            RemainingColors[4] = int.Parse(fields[count + 4]);
            RemainingColors[5] = int.Parse(fields[count + 5]);
            Points = int.Parse(fields[count + 6]);
        }

        /** create a quad for each element in the matrix **/
        float offsetX = ResolutionRecord.RectLocX;
        float offsetY = ResolutionRecord.RectLocY;
        // Distance between cell centers in world units, across and down.
        float offsetForNextCell = 2.25106f;
        float heightForNextCell = 2.327f;

        // Stage 3 has seven rows, so the board is raised: by 0.68 for ratios from 0.54545456 to
        // 0.6, or by 2.12695 below about 0.5454545; the two ranges do not overlap, and wider
        // ratios get no shift.
        if (Variables.Stage == 3)
        {
            if (Variables.AspectRatio == 0.5625f || (Variables.AspectRatio <= 0.6f && Variables.AspectRatio >= 0.54545456f))
            {
                offsetY = offsetY + 0.68f;
            }
        }
        if (Variables.Stage == 3 && Variables.AspectRatio < 0.5454545454545454)
        {
            offsetY += 2.12695f;
        }
        Mission = level;
        // Columns outside, rows inside; StageLevel is read as [row, column] while the object
        // arrays are written as [column, row].
        for (int j = 0; j < BoardW; j++)
        {
            for (int i = 0; i < Variables.Stage + 4; i++)
            {
                if (CharToInt(StageLevel[i, j]) != PlayerIndex)
                {
                    int c = CharToInt(StageLevel[i, j]);
                    go = arr[c];
                    // Instantiate the appropriate image at the current position
                    allRects[j, i] = Instantiate(go, new Vector3(offsetX + j * offsetForNextCell, offsetY - i * heightForNextCell, -1), Quaternion.identity);
                    // The name ends in the color index, one digit from 0 to 5; Update reads that
                    // last character back as the color of a swapped tile, so the color must stay
                    // last in the name.
                    allRects[j, i].name = "Rect" + j + "," + i + "," + c;
                    Matrix[j, i] = new Vector2(j, i);
                }
                else
                {
                    // The player is drawn at z -3, in front of the tiles at -1, and is also stored
                    // in allRects, so the touch hit tests and the generic swap path find it like
                    // any tile.
                    Player = Instantiate(playerpp, new Vector3(offsetX + j * offsetForNextCell, offsetY - i * heightForNextCell, -3), Quaternion.identity);
                    allRects[j, i] = Player;
                    PlayerPos = new Vector2(j, i);
                    FirPlayerPos = new Vector2(j, i);
                    PlayerPosMatrix = new Vector2(j, i);
                    Matrix[j, i] = new Vector2(j, i);

                    // The tutorial arrows appear only on stage 1 level 1 while the tutorial
                    // preference is "YES"; writing "NO" at once keeps them from appearing on later
                    // visits.
                    if (PlayerPrefs.GetString("tutorial") == "YES")
                    {
                        if (Variables.Stage == 1 && Variables.StageLv == 1)
                        {
                            ArrowRightObj = Instantiate(ArrowRight, new Vector3(offsetX + j * offsetForNextCell + 1.8f, offsetY - i * heightForNextCell, -4), Quaternion.identity);
                            ArrowDownObj = Instantiate(ArrowDown, new Vector3(offsetX + j * offsetForNextCell, offsetY - i * heightForNextCell - 1.8f, -4), Quaternion.identity);
                            Arrow15Obj = Instantiate(Arrow15, new Vector3(offsetX + j * offsetForNextCell + 1.5f, offsetY - i * heightForNextCell - 1.5f, -4), Quaternion.identity);
                            PlayerPrefs.SetString("tutorial", "NO");
                            PlayerPrefs.Save();
                        }
                    }

                }
            }
        }
        GameObject Number1;

        // Point digits: ones at PointsLocX + 1.4, tens at + 0.7, hundreds at PointsLocX; 45 points
        // shows 0, 4 and 5 from left to right.
        Number1 = NumbersDis[GetNumObject(0, Points)];
        if (Number1 != null)
        {
            PointsNumbers[0] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX + 1.4000001f, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
            PointsNumbers[0].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
        }

        Number1 = NumbersDis[GetNumObject(1, Points)];
        if (Number1 != null)
        {
            PointsNumbers[1] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX + 0.6f + 0.1f, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
            PointsNumbers[1].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
        }

        Number1 = NumbersDis[GetNumObject(2, Points)];
        if (Number1 != null)
        {
            PointsNumbers[2] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
            PointsNumbers[2].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
        }


        ccount++;

    }

    /// <summary>
    /// Destroys the three point digit objects and creates new ones for the current Points, at the
    /// positions InitializeStage uses.
    /// </summary>
    private void UpdatePoints()
    {
        if (PointsNumbers[0] != null)
            Destroy(PointsNumbers[0]);
        if (PointsNumbers[1] != null)
            Destroy(PointsNumbers[1]);
        if (PointsNumbers[2] != null)
            Destroy(PointsNumbers[2]);
        GameObject Number1;
        Number1 = NumbersDis[GetNumObject(0, Points)];
        PointsNumbers[0] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX + 1.4000001f, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
        PointsNumbers[0].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

        Number1 = NumbersDis[GetNumObject(1, Points)];
        PointsNumbers[1] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX + 0.70000005f, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
        PointsNumbers[1].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

        Number1 = NumbersDis[GetNumObject(2, Points)];
        PointsNumbers[2] = Instantiate(Number1, new Vector3(ResolutionRecord.PointsLocX, ResolutionRecord.PointsLocY, -3), Quaternion.identity);
        PointsNumbers[2].gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
    }

    /// <summary>
    /// Returns digit number a of n, counting from 0 at the ones: the loop runs a + 1 times, each
    /// time taking n % 10 and dropping that digit. For a = 1 and n = 37 it takes 7, then 3, and
    /// returns 3. Past the highest digit n is already 0, so 0 comes back: a = 1, n = 7 gives 0. A
    /// negative a returns -1.
    /// </summary>
    private int GetNumObject(int a, int n)
    {
        int dig = -1;
        while (a >= 0)
        {
            a--;
            dig = n % 10;
            n /= 10;
        }

        return dig;
    }

    private Vector2 FindRect(Vector2 V)
    {
        for (int i = 0; i < BoardW; i++)
        {
            for (int j = 0; j < BoardH; j++)
            {
                if (Matrix[i, j].x == V.x && Matrix[i, j].y == V.y)
                {
                    return new Vector2(i, j);

                }
            }

        }
        if (V.x == 0 && V.y == 0)
        {
            Destroy(allRects[0, 0]);
            return Vector2.zero;
        }
        return V;
    }

    /// <summary>
    /// Rebuilds the count sprite of every used color, not only the one passed in, with the bar
    /// layout InitializeBars uses; the color icons stay in place.
    /// </summary>
    private void UpdateRemainingColors(int color)
    {
        float offsetX = ResolutionRecord.RemainingLocX;
        float offsetY = ResolutionRecord.RemainingLocY;

        if (Variables.Stage == 2)
        {
            offsetY = offsetY - 1f;
        }
        else if (Variables.Stage == 3)
        {
            offsetY = offsetY - 2.25f;
        }

        if (RemainingColors[5] != -1)
        {
            offsetX = -5;
        }
        else
        {
            offsetX = -4;
        }

        count = 0;

        for (int i = 0; i < 6; i++)
        {
            if (RemainingColors[i] != -1)
            {
                if (RemNumObjects[i] != null)
                {
                    Destroy(RemNumObjects[i]);
                }
                RemNumObjects[i] = Instantiate(RemNumbers[(RemainingColors[i])], new Vector3(offsetX + i * 2, offsetY, -3), Quaternion.identity);
            }
        }
    }

    private void FreeStage()
    {

        Firstrect = -1;
        Seconedrect = -1;

        FirRect = new Vector2(-1, -1);
        SecRect = new Vector2(-1, -1);

        thereIsSwap = false;

        SwapWithPlayer = false;

        for (int i = 0; i < BoardW; i++)
        {
            for (int j = 0; j < BoardH; j++)
            {
                if (allRects[i, j] != null)
                {
                    Destroy(allRects[i, j]);
                }
                if (Numbers[i, j] != null)
                {
                    Destroy(Numbers[i, j]);
                }
                if (Blocks[i, j] != null)
                {
                    Destroy(Blocks[i, j]);
                }
            }
        }
        if (Player != null)
        {
            Destroy(Player);
        }
        for (int i = 0; i < 5; i++)
        {
            if (RemNumObjects[i] != null)
            {
                Destroy(RemNumObjects[i]);
            }
            if (RemNumbers[i] != null)
            {
                Destroy(RemNumbers[i]);
            }
            if (RemColObjects[i] != null)
            {
                Destroy(RemColObjects[i]);
            }
        }
        if (PointsNumbers[0] != null)
            Destroy(PointsNumbers[0]);
        if (PointsNumbers[1] != null)
            Destroy(PointsNumbers[1]);
        if (PointsNumbers[2] != null)
            Destroy(PointsNumbers[2]);
        if (MissionObj[0] != null)
            Destroy(MissionObj[0]);
        if (MissionObj[1] != null)
            Destroy(MissionObj[1]);

        if (RestartButton != null)
        {
            Destroy(RestartButton);
        }

    }

    /// <summary>
    /// Called at the top of every Update. Left sums the counts of colors 0 to 4, plus color 5 only
    /// when it is in play, and the level is won when Left reaches 0.
    /// </summary>
    private void CheckGame()
    {
        int Left = RemainingColors[0] + RemainingColors[1] + RemainingColors[2] + RemainingColors[3] + RemainingColors[4];
        if (RemainingColors[5] != -1)
        {
            Left = Left + RemainingColors[5];
        }

        // 5 and 0 points are both below the cheapest move of 10, so with colors left no move can
        // be paid for and the level is lost.
        if (Points == 5 || (Points == 0))
        {
            if (Left > 0)
            {
                GameLoose = true;
            }
        }
        if (Left == 0)
        {
            GameWin = true;
        }
    }

    /// <summary>
    /// Sets GameLoose when the player has no free neighbor; it is called once after each player
    /// swap lands. It looks up Blocks at the eight index pairs around PlayerPos, one step in each
    /// straight and diagonal direction.
    /// </summary>
    private void CheckIfConstricted()
    {

        int height = Variables.Stage + 4;

        int addedBlock = 0;

        int playerX = (int)(PlayerPos.x);
        int playerY = (int)(PlayerPos.y);

        // The player's starting cell counts as blocked for this test. A temporary overlay is
        // placed there and removed at the end (addedBlock), so the player cannot escape by going
        // back to the start.
        if (Blocks[(int)(FirPlayerPos.x), (int)(FirPlayerPos.y)] == null)
        {
            Blocks[(int)(FirPlayerPos.x), (int)(FirPlayerPos.y)] = Instantiate(Blocked, new Vector3(allRects[(int)(FirPlayerPos.x), (int)(FirPlayerPos.y)].transform.position.x, allRects[(int)(FirPlayerPos.x), (int)(FirPlayerPos.y)].transform.position.y, -4), Quaternion.identity);
            addedBlock = 1;

        }
        bool constricted = true;

        // Edges are handled by clamping: on column 0, Mathf.Max(0, -1) is 0, the player's own
        // column, so the != test drops that neighbor instead of indexing out of range. Columns
        // clamp to 5 and rows to height - 1 the same way.
        if (Blocks[Mathf.Max(0, playerX - 1), playerY] == null && Mathf.Max(0, playerX - 1) != playerX)
        {
            constricted = false;
        }
        if (Blocks[Mathf.Min(5, playerX + 1), playerY] == null && Mathf.Min(5, playerX + 1) != playerX)
        {
            constricted = false;
        }
        if (Blocks[playerX, Mathf.Max(0, playerY - 1)] == null && Mathf.Max(0, playerY - 1) != playerY)
        {
            constricted = false;
        }
        if (Blocks[playerX, Mathf.Min(height - 1, playerY + 1)] == null && Mathf.Min(height - 1, playerY + 1) != playerY)
        {
            constricted = false;
        }
        if (Blocks[Mathf.Max(0, playerX - 1), Mathf.Max(0, playerY - 1)] == null && Mathf.Max(0, playerX - 1) != playerX && Mathf.Max(0, playerY - 1) != playerY)
        {
            constricted = false;
        }
        if (Blocks[Mathf.Min(5, playerX + 1), Mathf.Min(height - 1, playerY + 1)] == null && Mathf.Min(5, playerX + 1) != playerX && Mathf.Min(height - 1, playerY + 1) != playerY)
        {
            constricted = false;
        }
        if (Blocks[Mathf.Min(5, playerX + 1), Mathf.Max(0, playerY - 1)] == null && Mathf.Min(5, playerX + 1) != playerX && Mathf.Max(0, playerY - 1) != playerY)
        {
            constricted = false;
        }
        if (Blocks[Mathf.Max(0, playerX - 1), Mathf.Min(height - 1, playerY + 1)] == null && Mathf.Max(0, playerX - 1) != playerX && Mathf.Min(height - 1, playerY + 1) != playerY)
        {
            constricted = false;
        }
        // All eight surrounding cells are blocked or off the board, so no move is possible and the
        // level is lost, unless it is already won.
        if (constricted == true && GameWin == false)
        {
            GameLoose = true;
        }
        if (addedBlock == 1)
        {
            Destroy(Blocks[(int)(FirPlayerPos.x), (int)(FirPlayerPos.y)]);
        }

    }

    
    /// <summary>
    /// Runs every frame in this order: win and loss check, escape key, touch input, cost label
    /// slide, button press animations, win and loss windows, fade, button actions, swap animation
    /// and finally the end of a swap.
    /// </summary>
    void Update()
    {

        
        CheckGame();
        // Escape closes the pause window if one is open, restarts the level from a win or loss
        // window, and otherwise leaves for the menu; in each case the click sound plays when
        // Volume is "ON".
        if (Input.GetKeyDown("escape"))
        {
            if (GamePaused == true)
            {
                GamePaused = false;
                blacken = 0;
                if (BlackedObj)
                {
                    Destroy(BlackedObj);
                }
                if (WindowObj)
                {
                    Destroy(WindowObj);
                }
                if (AnimObjArr[3])
                {
                    Destroy(AnimObjArr[3]);
                }
                if (AnimObjArr[4])
                {
                    Destroy(AnimObjArr[4]);
                }
                if (AnimObjArr[5])
                {
                    Destroy(AnimObjArr[5]);
                }
                if (GameLabelObj)
                {
                    Destroy(GameLabelObj);
                }
                if (LevelPObj[0]) {
                    Destroy(LevelPObj[0]);
                }
                if (LevelPObj[1])
                {
                    Destroy(LevelPObj[1]);
                }
            }
            else if (GameLoose == true || GameWin == true)
            {
                GamePaused = false;
                blacken = 0;
                if (BlackedObj)
                {
                    Destroy(BlackedObj);
                }
                if (WindowObj)
                {
                    Destroy(WindowObj);
                }
                if (AnimObjArr[3])
                {
                    Destroy(AnimObjArr[3]);
                }
                if (AnimObjArr[4])
                {
                    Destroy(AnimObjArr[4]);
                }
                if (AnimObjArr[5])
                {
                    Destroy(AnimObjArr[5]);
                }
                if (GameLabelObj)
                {
                    Destroy(GameLabelObj);
                }
                if (LevelPObj[0])
                {
                    Destroy(LevelPObj[0]);
                }
                if (LevelPObj[1])
                {
                    Destroy(LevelPObj[1]);
                }
                SceneManager.LoadScene("SampleScene");
            }
            else
            {
                Variables.Scene = "Menu";
                SceneManager.LoadScene("Menu");
            }


            audioSource.clip = audioClick;

            if (PlayerPrefs.GetString("Volume") == "ON")
            {
                audioSource.Play();
            }
        }

        // Touch input is read only while no swap is animating, so a new swipe cannot start while
        // the last one is in motion.
        if (Input.touchCount > 0 && thereIsSwap == false)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // With a pause, win or loss window up, only window slots 3 to 5 react to a touch;
                // a hit starts that button's press animation, and its action runs when the
                // animation ends.
                if (GamePaused == true || GameLoose == true || GameWin == true)
                {
                    FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    for (int j = 3; j < 6; j++)
                    {
                        if (AnimObjArr[j] != null)
                        {
                            // Half of the sprite's pixel width over 100, used for both axes, so
                            // the hit area is a square: a 300 pixel wide button gives 1.5 units on
                            // each side of its center.
                            float halfWidth = AnimObjArr[j].GetComponent<SpriteRenderer>().sprite.rect.width / 200;
                            if (Mathf.Abs(FirstPos.x - AnimObjArr[j].gameObject.transform.position.x) <= halfWidth)
                            {
                                if (Mathf.Abs(FirstPos.y - AnimObjArr[j].gameObject.transform.position.y) <= halfWidth)
                                {
                                    ClickAnimation[j] = 1;
                                    audioSource.clip = audioClick;
                                    if (PlayerPrefs.GetString("Volume") == "ON")
                                    {
                                        audioSource.Play();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // During play a touch start first checks the pause and restart buttons within 1.15
            // units, then records the board object under the finger as FirRect.
            if (Input.touches[0].phase == TouchPhase.Began && GamePaused == false && GameLoose == false && GameWin == false)
            {
                FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                for (int j = 0; j < 2; j++)
                {
                    if (Mathf.Abs(FirstPos.x - AnimObjArr[j].gameObject.transform.position.x) <= 1.15)
                    {
                        if (Mathf.Abs(FirstPos.y - AnimObjArr[j].gameObject.transform.position.y) <= 1.15)
                        {
                            ClickAnimation[j] = 1;
                            audioSource.clip = audioClick;
                            if (PlayerPrefs.GetString("Volume") == "ON")
                            {
                                audioSource.Play();
                            }
                        }
                    }
                }
                // Each cell's hit area reaches 1.1 units from the object's center. The break
                // leaves only the row loop, so the column scan goes on and a later column that
                // also matches would replace FirRect.
                for (int i = 0; i < BoardW; i++)
                {
                    for (int j = 0; j < BoardH; j++)
                    {
                        FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                        if (allRects[i, j] != null)
                        {
                            if (Mathf.Abs(FirstPos.x - allRects[i, j].transform.position.x) <= 1.1f)
                            {
                                if (Mathf.Abs(FirstPos.y - allRects[i, j].transform.position.y) <= 1.1f)
                                {
                                    FirRect.Set(i, j);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // While dragging, MarkedObj is moved over the object under the finger and shown;
            // setting i and j to their limits ends both loops at the first match.
            if (Input.touches[0].phase == TouchPhase.Moved && GamePaused == false && GameLoose == false && GameWin == false)
            {
                for (int i = 0; i < BoardW; i++)
                {
                    for (int j = 0; j < BoardH; j++)
                    {

                        Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                        if (allRects[i, j] != null)
                        {
                            if (Mathf.Abs(touchPosition.x - allRects[i, j].transform.position.x) <= 1.1f)
                            {
                                if (Mathf.Abs(touchPosition.y - allRects[i, j].transform.position.y) <= 1.1f)
                                {
                                    MarkedObj.transform.position = new Vector3(allRects[i, j].transform.position.x, allRects[i, j].transform.position.y, -2);
                                    renderer.enabled = true;
                                    i = BoardW;
                                    j = BoardH;
                                }
                            }
                        }
                    }
                }
                // The player gets a second test, so the highlight lands on it whenever the finger
                // is within 1.1 units, even if a tile matched above.
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                if (Mathf.Abs(touchPos.x - Player.transform.position.x) <= 1.1f)
                {
                    if (Mathf.Abs(touchPos.y - Player.transform.position.y) <= 1.1f)
                    {
                        MarkedObj.transform.position = Player.transform.position;
                        renderer.enabled = true;
                    }
                }

            }
            // At touch end the object under the finger becomes SecRect, then a chain of checks
            // decides whether the pair may swap.
            if (Input.touches[0].phase == TouchPhase.Ended && GamePaused == false && GameLoose == false && GameWin == false)
            {
                renderer.enabled = false;
                for (int i = 0; i < BoardW; i++)
                {
                    for (int j = 0; j < BoardH; j++)
                    {
                        SeconedPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        if (allRects[i, j] != null)
                        {
                            if (Mathf.Abs(SeconedPos.x - allRects[i, j].transform.position.x) <= 1.1f)
                            {
                                if (Mathf.Abs(SeconedPos.y - allRects[i, j].transform.position.y) <= 1.1f)
                                {
                                    SecRect.Set(i, j);
                                    break;
                                }
                            }
                        }
                    }
                }

                // These rejections reset FirRect and SecRect to (-1,-1). The first that refuses
                // skips the rest, so none of them indexes with -1, also when no cell was picked.
                if (FirRect.x == -1 || SecRect.x == -1 || Blocks[(int)FirRect.x, (int)FirRect.y] != null || Blocks[(int)SecRect.x, (int)SecRect.y] != null)
                {
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapWithPlayer = false;
                    thereIsSwap = false;
                }


                else if (Matrix[(int)FirRect.x, (int)FirRect.y] != PlayerPos && Matrix[(int)SecRect.x, (int)SecRect.y] != PlayerPos)
                {
                    // Neither picked object stands in the player's cell, so a tile-to-tile swipe
                    // is refused: every swap has to move the player.
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapWithPlayer = false;
                }

                else if (CheckLegalLocation(FirRect, SecRect) == false)
                {
                    // Refused when the two cells are more than one step apart in either direction;
                    // see CheckLegalLocation.
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapWithPlayer = false;
                    thereIsSwap = false;
                }
                else if (Points < MovementPoints(FirRect, SecRect))
                {
                    // Refused when Points cannot pay for the move: 10 for a straight step, 15 for
                    // a diagonal.
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapWithPlayer = false;
                    thereIsSwap = false;
                }
                // A refused or empty swipe leaves SecRect at (-1,-1) and ends here; otherwise both
                // indices point at board objects.
                if (SecRect.x == -1 && SecRect.y == -1)
                {
                    FirRect.Set(-1, -1);
                    SwapWithPlayer = false;
                }

                else
                {
                    // Ending on the same object, a tap rather than a swipe, clears the picks and
                    // positions.
                    if (SecRect != FirRect)
                    {
                        if (thereIsSwap == false)
                        {
                            // color ends up as the color index of the tile in the pair, read from
                            // the last character of its name, because only the non-player side
                            // sets it.
                            int color = -1;
                            if (FirRect != PlayerPosMatrix)
                            {
                                fir = allRects[(int)FirRect.x, (int)FirRect.y].transform.position;
                                color = int.Parse((allRects[(int)FirRect.x, (int)FirRect.y].gameObject.name).Substring((allRects[(int)FirRect.x, (int)FirRect.y].gameObject.name).Length - 1));
                            }
                            else
                            {
                                // The swipe starts on the player: PlayerPos takes the tile's cell,
                                // which SwapTwo below also gives the player's entry in Matrix.
                                fir = Player.transform.position;
                                PlayerPos = Matrix[(int)SecRect.x, (int)SecRect.y];
                                SwapWithPlayer = true;
                                SwapingFinished = false;
                                // The cost is taken from Points, the digits are redrawn, and a
                                // cost label is spawned at SubPointsLocY: the minus at x -0.3, the
                                // tens digit at 0.4 and the ones digit at 1.1, so 15 shows as
                                // minus, 1, 5. All three parts are destroyed after one second.
                                if (Points >= MovementPoints(FirRect, SecRect))
                                {
                                    Points = Points - MovementPoints(FirRect, SecRect);
                                    UpdatePoints();
                                    ObjectSub1 = Instantiate(NumbersDis[GetNumObject(0, MovementPoints(FirRect, SecRect))], new Vector3(1.1f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub1.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
                                    ObjectSub2 = Instantiate(NumbersDis[GetNumObject(1, MovementPoints(FirRect, SecRect))], new Vector3(0.4f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub2.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

                                    ObjectSub3 = Instantiate(Subtract, new Vector3(-0.3f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub3.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

                                    Destroy(ObjectSub1, 1f);
                                    Destroy(ObjectSub2, 1f);
                                    Destroy(ObjectSub3, 1f);
                                    ThereIsSub = true;
                                }

                            }
                            // The tile side of a player-first swipe; its position becomes the
                            // player's target and its name gives the color.
                            if (SecRect != PlayerPosMatrix)
                            {
                                sec = allRects[(int)SecRect.x, (int)SecRect.y].transform.position;
                                color = int.Parse((allRects[(int)SecRect.x, (int)SecRect.y].gameObject.name).Substring((allRects[(int)SecRect.x, (int)SecRect.y].gameObject.name).Length - 1));
                            }
                            else
                            {
                                // The swipe ends on the player: the mirror of the branch above,
                                // with the player moving to the first tile's cell. SwapWithPlayer
                                // stays false on this path, so the generic animation moves both
                                // objects.
                                sec = Player.transform.position;
                                PlayerPos = Matrix[(int)FirRect.x, (int)FirRect.y];
                                SwapingFinished = false;
                                if (Points >= MovementPoints(FirRect, SecRect))
                                {
                                    Points = Points - MovementPoints(FirRect, SecRect);
                                    UpdatePoints();
                                    ObjectSub1 = Instantiate(NumbersDis[GetNumObject(0, MovementPoints(FirRect, SecRect))], new Vector3(1.1f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub1.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);
                                    ObjectSub2 = Instantiate(NumbersDis[GetNumObject(1, MovementPoints(FirRect, SecRect))], new Vector3(0.4f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub2.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

                                    ObjectSub3 = Instantiate(Subtract, new Vector3(-0.3f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                    ObjectSub3.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0);

                                    Destroy(ObjectSub1, 1f);
                                    Destroy(ObjectSub2, 1f);
                                    Destroy(ObjectSub3, 1f);
                                    ThereIsSub = true;
                                }
                                else if (Points == 5)
                                {
                                    GameLoose = true;
                                }

                            }

                            // Each accepted swap uses up one of the tile's color, but a count
                            // already at 0 stays there, so extra moves onto a finished color cost
                            // points without changing the bar.
                            if (RemainingColors[color] > 0)
                            {
                                RemainingColors[color]--;
                                UpdateRemainingColors(color);
                            }

                        }
                        // thereIsSwap freezes touch input and starts the animation; SwapTwo
                        // updates Matrix now, before either object has moved on screen.
                        thereIsSwap = true;
                        SwapTwo(FirRect, SecRect);

                        audioSource.clip = audioSwipe;
                        if (PlayerPrefs.GetString("Volume") == "ON")
                        {
                            audioSource.Play();
                        }

                    }
                    else
                    {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        fir = new Vector3();
                        sec = new Vector3();
                    }
                }

            }
            // Published through Variables in each frame a touch is present: 1 while a window is
            // up, 0 during play.
            if (GamePaused == true || GameLoose == true || GameWin == true)
            {
                Variables.returnGameSoundPause = 1;
            }
            else
            {
                Variables.returnGameSoundPause = 0;
            }
        }

        // Slides the three label parts down 0.1 units per frame while Sub lasts; starting from 1.5
        // this takes about 15 frames, and later labels about 10 after the reset to 1.
        if (ThereIsSub == true)
        {
            if (Sub > 0)
            {
                ObjectSub1.gameObject.transform.localPosition -= new Vector3(0.0f, 0.1f, 0);
                ObjectSub2.gameObject.transform.localPosition -= new Vector3(0.0f, 0.1f, 0);
                ObjectSub3.gameObject.transform.localPosition -= new Vector3(0.0f, 0.1f, 0);
                Sub -= 0.1f;
            }
            else
            {
                Sub = 1f;
                ThereIsSub = false;
            }


        }

        // Press animation: a button shrinks by 0.02 per frame while ClickAn falls by 0.1 from 0.5,
        // then grows back the same way. The turning frame shrinks once and grows once, so shrink
        // and grow steps come out equal and the button is back to its size when ClickAnimation
        // becomes 2.
        for (int i = 0; i < 6; i++)
        {
            if (ClickAnimation[i] == 1 && AnimObjArr[i])
            {
                if (reverse[i] == false)
                {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;
                }
                // The turning point: reverse flips and ClickAn refills to 0.5 for the growing
                // half, which starts in this same frame.
                if (ClickAn[i] <= 0)
                {
                    reverse[i] = true;
                    ClickAn[i] = 0.5f;
                }


                if (reverse[i] == true)
                {
                    AnimObjArr[i].gameObject.transform.localScale += new Vector3(0.02f, 0.02f, 0);
                    ClickAn[i] -= 0.1f;

                    if (ClickAn[i] <= 0)
                    {
                        reverse[i] = false;
                        ClickAnimation[i] = 2;
                        ClickAn[i] = 0.5f;
                    }
                }

            }

        }

        // Runs once per level, after the last swap lands: raises Variables.AdsLevelWin, which
        // Awake compares with the ad threshold, and Variables.VeryMuch, plays the level-up sound,
        // replaces any open window with the level-up window, and saves progress.
        if (GameWin == true && FirstWin == true && SwapingFinished == true)
        {
            Variables.AdsLevelWin++;
            Variables.VeryMuch++;            

           
            if (PlayerPrefs.GetString("Volume") == "ON")
            {
                audioSource.clip = audioLevelUp;
                audioSource.Play();
            }
            FirstWin = false;
            if (BlackedObj)
            {
                Destroy(BlackedObj);
            }
            if (WindowObj)
            {
                Destroy(WindowObj);
            }
            if (AnimObjArr[3])
            {
                Destroy(AnimObjArr[3]);
            }
            if (AnimObjArr[4])
            {
                Destroy(AnimObjArr[4]);
            }
            if (AnimObjArr[5])
            {
                Destroy(AnimObjArr[5]);
            }
            if (LevelPObj[0])
            {
                Destroy(LevelPObj[0]);
            }
            if (LevelPObj[1])
            {
                Destroy(LevelPObj[1]);
            }
            if (GameLabelObj)
            {
                Destroy(GameLabelObj);
            }
            // Slots 3 to 5 become restart, next and level list buttons at x 3.5, 0 and -3.5;
            // Update acts on each through its ClickAnimation state.
            GameLabelObj = Instantiate(LevelUp, new Vector3(0, 3.5f, -5f), Quaternion.identity);
            AnimObjArr[3] = Instantiate(RestartP, new Vector3(3.5f, -0.25f, -5f), Quaternion.identity);
            AnimObjArr[4] = Instantiate(Next, new Vector3(0, -0.25f, -5f), Quaternion.identity);
            AnimObjArr[5] = Instantiate(Levels, new Vector3(-3.5f, -0.25f, -5f), Quaternion.identity);
            BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4f), Quaternion.identity);
            WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);
            // The new overlay starts at the current blacken alpha; the fade code below raises it
            // from there.
            BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
            int stage = Variables.Stage;
            // The saved highest level of the current stage, read from a key such as "S2level".
            int val = PlayerPrefs.GetInt("S" + stage + "level");
            if (stage == 1)
            {
                // Stage 1 has 12 levels, and stages 2 and 3 have 14. The saved level moves up
                // only, because Max keeps val when an earlier level is replayed. Winning once val
                // has reached the cap unlocks a still locked next stage at level 1.
                if (val < 12)
                {
                    PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                }
                else if (PlayerPrefs.GetString("Stage" + (stage + 1)) == "locked")
                {
                    PlayerPrefs.SetString("Stage" + (stage + 1), "unlocked");
                    PlayerPrefs.SetInt("S" + (stage + 1) + "level", 1);
                }

                // CurLev records the stage and its saved level after every win, whichever branch
                // above ran.
                PlayerPrefs.SetString("CurLev", "1," + PlayerPrefs.GetInt("S1level"));
                PlayerPrefs.Save();
            }
            else if (stage == 2)
            {
                // Same rule as stage 1 with a cap of 14: winning level 6 with 6 saved stores 7,
                // winning level 3 with 6 saved keeps 6, and a win with 14 saved unlocks stage 3 if
                // it is still locked.
                if (val < 14)
                {
                    PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                }
                else if (PlayerPrefs.GetString("Stage" + (stage + 1)) == "locked")
                {
                    PlayerPrefs.SetString("Stage" + (stage + 1), "unlocked");
                    PlayerPrefs.SetInt("S" + (stage + 1) + "level", 1);
                }
                PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));
                PlayerPrefs.Save();
            }
            else
            {
                // The last stage has nothing to unlock; a win once 14 is saved marks the game as
                // "Completed".
                if (val < 14)
                {
                    PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                }
                else
                {
                    PlayerPrefs.SetString("Completed", "YES");
                }
                PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));
                PlayerPrefs.Save();
            }

            
        }
        // Runs once per level, after the last swap lands: plays the failed sound and shows the
        // failed window with only restart and level list buttons.
        if (GameLoose == true && FirstLoose == true && SwapingFinished == true)
        {            
            if (PlayerPrefs.GetString("Volume") == "ON")
            {
                audioSource.clip = audioFailed;
                audioSource.Play();
            }
            FirstLoose = false;
            if (BlackedObj)
            {
                Destroy(BlackedObj);
            }
            if (WindowObj)
            {
                Destroy(WindowObj);
            }
            if (AnimObjArr[3])
            {
                Destroy(AnimObjArr[3]);
            }
            if (AnimObjArr[4])
            {
                Destroy(AnimObjArr[4]);
            }
            if (AnimObjArr[5])
            {
                Destroy(AnimObjArr[5]);
            }
            if (LevelPObj[0])
            {
                Destroy(LevelPObj[0]);
            }
            if (LevelPObj[1])
            {
                Destroy(LevelPObj[1]);
            }
            if (GameLabelObj)
            {
                Destroy(GameLabelObj);
            }
            GameLabelObj = Instantiate(Failed, new Vector3(0, 3.5f, -5f), Quaternion.identity);
            AnimObjArr[3] = Instantiate(RestartP, new Vector3(1.5f, -0.25f, -5f), Quaternion.identity);
            // No next button on a loss; the null slot is skipped by the touch test and by the
            // press animation.
            AnimObjArr[4] = null;
            AnimObjArr[5] = Instantiate(Levels, new Vector3(-1.5f, -0.25f, -5f), Quaternion.identity);
            BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4f), Quaternion.identity);
            WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);
            BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
        }

        // Fades the Blacked overlay in by 0.1 alpha per frame while any window is up and no swap
        // is moving; BlackedObj was created by the pause, win or loss code that raised the flag.
        if (GamePaused == true || GameLoose == true || GameWin == true)
        {
            if (SwapingFinished == true)
            {
                if (blacken < 1)
                {
                    blacken += 0.1f;
                }
                BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
                Variables.GameSoundPause = 1;
            }
        }
        // Acts on buttons whose press animation has ended: slot 0 pauses, 1 and 3 restart, 4
        // resumes or goes to the next level, 5 opens the level list.
        for (int i = 0; i < 6; i++)
        {
            if (ClickAnimation[i] == 2)
            {
                // Restarting raises Variables.AdsLevelRestart and Variables.VeryMuch and reloads
                // the scene, which rebuilds the level from scratch.
                if (i == 1)
                {                    
                    Variables.AdsLevelRestart++;
                    Variables.VeryMuch++;
                    SceneManager.LoadScene("SampleScene");
                }
                // Pause: resets slot 0 so it can be pressed again, then builds the pause window
                // with restart, play and level list buttons and the level number.
                if (i == 0)
                {
                    ClickAnimation[i] = 0;
                    GamePaused = true;
                    if (BlackedObj)
                    {
                        Destroy(BlackedObj);
                    }
                    if (WindowObj)
                    {
                        Destroy(WindowObj);
                    }
                    if (AnimObjArr[3])
                    {
                        Destroy(AnimObjArr[3]);
                    }
                    if (AnimObjArr[4])
                    {
                        Destroy(AnimObjArr[4]);
                    }
                    if (AnimObjArr[5])
                    {
                        Destroy(AnimObjArr[5]);
                    }
                    if (LevelPObj[0])
                    {
                        Destroy(LevelPObj[0]);
                    }
                    if (LevelPObj[1])
                    {
                        Destroy(LevelPObj[1]);
                    }
                    if (GameLabelObj)
                    {
                        Destroy(GameLabelObj);
                    }
                    GameLabelObj = Instantiate(GamePause, new Vector3(0, 5.5f, -5f), Quaternion.identity);
                    AnimObjArr[3] = Instantiate(RestartP, new Vector3(3.5f, -0.25f, -5f), Quaternion.identity);
                    AnimObjArr[4] = Instantiate(Play, new Vector3(0, -1f, -5f), Quaternion.identity);
                    AnimObjArr[5] = Instantiate(Levels, new Vector3(-3.5f, -0.25f, -5f), Quaternion.identity);
                    BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4f), Quaternion.identity);
                    WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);

                    BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
                    // Two-digit levels show the ones digit at x 1 and the tens digit at -1, so
                    // level 12 gives 2 and 1; one-digit levels center their single digit.
                    if (Mission > 9)
                    {
                   
                        LevelPObj[0] = Instantiate(LevelP[GetNumObject(0, Mission)], new Vector3(1, 3f, -5f), Quaternion.identity);
                        LevelPObj[1] = Instantiate(LevelP[GetNumObject(1, Mission)], new Vector3(-1, 3f, -5f), Quaternion.identity);
                    }
                    else
                    {
                        LevelPObj[0] = Instantiate(LevelP[GetNumObject(0, Mission)], new Vector3(0, 3f, -5f), Quaternion.identity);
                        LevelPObj[1] = null;
                    }
                  
                }
                if (i == 3)
                {
                    Variables.AdsLevelRestart++;
                    Variables.VeryMuch++;
                    SceneManager.LoadScene("SampleScene");
                }
                // Slot 4 is play in the pause window and next in the win window. Play closes the
                // pause window; next raises StageLv and reloads, or after the last level of a
                // stage (12 on stage 1, 14 on stage 2) raises Stage and loads the scene named for
                // the next stage. After stage 3 level 14 it only reloads.
                if (i == 4)
                {
                    if (GamePaused == true)
                    {
                        GamePaused = false;
                        blacken = 0;

                       

                        ClickAnimation[i] = 0;
                        if (BlackedObj)
                        {
                            Destroy(BlackedObj);
                        }
                        if (WindowObj)
                        {
                            Destroy(WindowObj);
                        }
                        if (AnimObjArr[3])
                        {
                            Destroy(AnimObjArr[3]);
                        }
                        if (AnimObjArr[4])
                        {
                            Destroy(AnimObjArr[4]);
                        }
                        if (AnimObjArr[5])
                        {
                            Destroy(AnimObjArr[5]);
                        }
                        if (GameLabelObj)
                        {
                            Destroy(GameLabelObj);
                        }
                        if (LevelPObj[0])
                        {
                            Destroy(LevelPObj[0]);
                        }
                        if (LevelPObj[1])
                        {
                            Destroy(LevelPObj[1]);
                        }
                    }
                    else if (GameWin == true)
                    { 
                        if (Variables.Stage == 1 && Variables.StageLv < 12)
                        {
                            Variables.StageLv++;
                            SceneManager.LoadScene("SampleScene");
                        }
                        else if (Variables.Stage == 1 && Variables.StageLv == 12)
                        {
                            Variables.Stage++;
                            SceneManager.LoadScene("Stage66");
                        }
                        else if (Variables.Stage == 2 && Variables.StageLv < 14)
                        {
                            Variables.StageLv++;
                            SceneManager.LoadScene("SampleScene");
                        }
                        else if (Variables.Stage == 2)
                        {
                            Variables.Stage++;
                            SceneManager.LoadScene("Stage76");
                        }
                        else if (Variables.Stage == 3 && Variables.StageLv < 14)
                        {
                            Variables.StageLv++;
                            SceneManager.LoadScene("SampleScene");
                        }
                        else
                        {
                            SceneManager.LoadScene("SampleScene");
                        }
                    }
                }
                // Level list: loads the scene named for the current stage.
                if (i == 5)
                {
                    if (Variables.Stage == 1)
                    {
                        SceneManager.LoadScene("Stage56");
                    }
                    else if (Variables.Stage == 2)
                    {
                        SceneManager.LoadScene("Stage66");
                    }
                    else if (Variables.Stage == 3)
                    {
                        SceneManager.LoadScene("Stage76");
                    }
                }
            }
        }
        // Swap animation, run each frame while thereIsSwap is set; the tutorial arrows of stage 1
        // level 1 go away with the first swap.
        if (thereIsSwap == true)
        {
            if (Variables.Stage == 1 && Variables.StageLv == 1)
            {
                if (Arrow15Obj)
                {
                    Destroy(Arrow15Obj);
                }
                if (ArrowDownObj)
                {
                    Destroy(ArrowDownObj);
                }
                if (ArrowRightObj)
                {
                    Destroy(ArrowRightObj);
                }
            }
            // SwapWithPlayer is only raised when the swipe starts on the player, so this path
            // moves the player toward sec and the tile toward fir; swipes ending on the player
            // take the generic path below, which works because the player is in allRects.
            if (SwapWithPlayer == true)
            {
                if (FirRect == PlayerPosMatrix)
                {
                    Player.transform.position = Vector3.MoveTowards(Player.transform.position, sec, Time.deltaTime * speed);
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir, Time.deltaTime * speed);

                    if (Numbers[(int)SecRect.x, (int)SecRect.y] != null)
                    {
                        Numbers[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir, Time.deltaTime * speed);
                    }
                }
                else
                {
                    Player.transform.position = Vector3.MoveTowards(Player.transform.position, fir, Time.deltaTime * speed);
                    allRects[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec, Time.deltaTime * speed);

                    if (Numbers[(int)FirRect.x, (int)FirRect.y] != null)
                    {
                        Numbers[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec, Time.deltaTime * speed);
                    }
                }
                if (FirRect == PlayerPosMatrix)
                {
                    // Once both objects are within 0.1 units of their targets they are snapped
                    // exactly onto them, which the exact zero-distance test at the end of Update
                    // waits for.
                    if (Vector3.Distance(Player.transform.position, sec) < 0.1 && Vector3.Distance(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) < 0.1)
                    {
                        Player.transform.position = sec;
                        allRects[(int)SecRect.x, (int)SecRect.y].transform.position = fir;
                        if (Numbers[(int)SecRect.x, (int)SecRect.y] != null)
                        {
                            Numbers[(int)SecRect.x, (int)SecRect.y].transform.position = fir;
                        }

                    }
                }
                else
                {
                    if (Vector3.Distance(Player.transform.position, fir) < 0.1 && Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) < 0.1)
                    {
                        Player.transform.position = fir;
                        allRects[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                        if (Numbers[(int)FirRect.x, (int)FirRect.y] != null)
                        {
                            Numbers[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                        }
                    }
                }
            }
            else
            {
                // Generic path: each object moves toward the other's start by up to Time.deltaTime
                // * speed per frame, and both snap into place once within 0.1 units.
                allRects[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec, Time.deltaTime * speed);
                allRects[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir, Time.deltaTime * speed);


                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) < 0.1 && Vector3.Distance(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) < 0.1)
                {

                    allRects[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position = fir;

                }
            }
        }


        // Finishes a swap. SecRect is only set at touch end and is reset on refusal, so this waits
        // for an accepted swap whose objects have been snapped onto their targets.
        if (FirRect.x != -1 && FirRect.x != -1 && SecRect.x != -1 && SecRect.x != -1)
        {
            // Player-first swipe: done when the player sits exactly on sec and the tile exactly on
            // fir.
            if (FirRect == PlayerPosMatrix)
            {
                if (Vector3.Distance(Player.transform.position, sec) == 0 && Vector3.Distance(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) == 0)
                {
                    // The tile now stands in the player's former cell and gets a Blocked overlay,
                    // stored under the tile's own index, unless FindBlock reports one at that
                    // spot. The swap state is then cleared, SwapingFinished lets any pending
                    // window open, and CheckIfConstricted tests for a dead end.
                    if (FindBlock(new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x, allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2)) == false)
                    {
                        Blocks[(int)SecRect.x, (int)SecRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x, allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -4), Quaternion.identity);
                    }
                    fir = new Vector3();
                    sec = new Vector3();
                    thereIsSwap = false;
                    SwapWithPlayer = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                    CheckIfConstricted();
                }
            }
            else if (SecRect == PlayerPosMatrix)
            {
                // Mirror case: the tile at FirRect has taken the player's former cell and is the
                // one that gets blocked.
                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) == 0 && Vector3.Distance(Player.transform.position, fir) == 0)
                {
                    if (FindBlock(new Vector3(Player.transform.position.x, Player.transform.position.y, -2)) == false)
                    {
                        Blocks[(int)FirRect.x, (int)FirRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)FirRect.x, (int)FirRect.y].transform.position.x, allRects[(int)FirRect.x, (int)FirRect.y].transform.position.y, -4), Quaternion.identity);
                    }
                    fir = new Vector3();
                    sec = new Vector3();
                    thereIsSwap = false;
                    SwapWithPlayer = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                    CheckIfConstricted();

                }
            }
            else
            {
                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) == 0 && Vector3.Distance(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) == 0)
                {
                    if (FindBlock(new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x, allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2)) == false)
                    {
                        Blocks[(int)SecRect.x, (int)SecRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x, allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2), Quaternion.identity);
                        Destroy(Numbers[(int)SecRect.x, (int)SecRect.y]);
                    }
                    fir = new Vector3();
                    sec = new Vector3();
                    thereIsSwap = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                }
            }
        }
    }
    /// <summary>
    /// True when the two objects' current cells, taken from Matrix, differ by at most one in each
    /// direction, which covers the eight neighbors: (2,3) and (3,4) pass, (2,3) and (4,3) fail.
    /// </summary>
    private bool CheckLegalLocation(Vector2 fir, Vector2 sec)
    {
        Vector2 a = Matrix[(int)fir.x, (int)fir.y];
        Vector2 b = Matrix[(int)sec.x, (int)sec.y];

        if (Mathf.Abs(a.x - b.x) > 1 || Mathf.Abs(a.y - b.y) > 1)
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// Cost of a swap from the Manhattan distance of the two cells: a straight step (distance 1)
    /// costs 10 and a diagonal (distance 2) costs 15; a distance of 0 also costs 10.
    /// </summary>
    private int MovementPoints(Vector2 fir, Vector2 sec)
    {
        Vector2 a = Matrix[(int)fir.x, (int)fir.y];
        Vector2 b = Matrix[(int)sec.x, (int)sec.y];

        if (Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) > 1)
        {
            return 15;
        }
        return 10;

    }

    /// <summary>
    /// Scans every Blocks entry for an overlay at pos; Unity's Vector3 == compares with a small
    /// tolerance, so positions need not match bit for bit.
    /// </summary>
    private bool FindBlock(Vector3 pos)
    {
        for (int i = 0; i < BoardW; i++)
        {
            for (int j = 0; j < BoardH; j++)
            {
                if (Blocks[i, j] != null && Blocks[i, j].gameObject.transform.position == pos)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Exchanges the Matrix entries of two objects, recording that each now stands in the other's
    /// cell; allRects is not touched, so its indices keep naming the same objects.
    /// </summary>
    private void SwapTwo(Vector2 a, Vector2 b)
    {
        Vector2 tmp = new Vector2();
        tmp = Matrix[(int)a.x, (int)a.y];
        Matrix[(int)a.x, (int)a.y].Set(Matrix[(int)b.x, (int)b.y].x, Matrix[(int)b.x, (int)b.y].y);
        Matrix[(int)b.x, (int)b.y].Set(tmp.x, tmp.y);
    }
}
