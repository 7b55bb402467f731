using UnityEngine;
using UnityEngine.SceneManagement;
using System;
public class createRecs : MonoBehaviour {
    /// <summary>
    /// Built-in level strings and their saved solutions; Start replaces any value set here with a
    /// new Levels.
    /// </summary>
    public Levels levels;
    /// <summary>
    /// Board backgrounds; InitializeStage picks one from Variables.Stage (1, 2 or 3) and the band
    /// that Variables.AspectRatio falls in.
    /// </summary>
    public GameObject Stage56_2960;
    public GameObject Stage66_2960;
    public GameObject Stage76_2960;
    public GameObject Stage56_3120;
    public GameObject Stage66_3120;
    public GameObject Stage76_3120;
    /// <summary>
    /// Extra top piece that InitializeStage places for some aspect-ratio bands, at a height of
    /// 12.012, 11.642 or 12.814.
    /// </summary>
    public GameObject Uproof2960;
    public GameObject Uproof;
    /// <summary>
    /// Tutorial arrow prefabs and their instances, placed beside the player on the first level of
    /// stage 1; the first swap on that level destroys the instances.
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
    /// Tile prefabs; Start stores them in arr as red, blue, yellow, green, purple, aqua, so the
    /// index from CharToInt picks the matching prefab.
    /// </summary>
    public GameObject gameobjred;
    public GameObject gameobjblue;
    public GameObject gameobjyellow;
    public GameObject gameobjgreen;
    public GameObject gameobjpurple;
    public GameObject gameobjaqua;
    public GameObject Marked;
    /// <summary>
    /// Marker laid over a tile once it has been pushed into the player's previous cell; a slot with
    /// a marker in Blocks can no longer take part in a swap.
    /// </summary>
    public GameObject Blocked;
    public GameObject Number;
    public GameObject Window;
    public GameObject Blacked;
    /// <summary>
    /// Digit prefabs 0 to 9 for the level number in the pause window, indexed by digit value.
    /// </summary>
    public GameObject[] LevelP = new GameObject[10];
    public GameObject RestartP;
    public GameObject Play;
    public GameObject Next;
    public GameObject Levels;
    public GameObject LevelUp;
    public GameObject GamePause;
    public GameObject GameSolution;
    public GameObject SolutionObj;
    public GameObject Failed;
    /// <summary>
    /// Units and tens digit shown in the pause window; the tens entry is null for levels below 10.
    /// </summary>
    public GameObject[] LevelPObj = new GameObject[2];
    public GameObject WindowObj;
    public GameObject PlayObj;
    public GameObject LevelsObj;
    public GameObject RestartPObj;
    public GameObject BlackedObj;
    public GameObject GameLabelObj;
    public GameObject SwipeBorder;
    /// <summary>
    /// Alpha of the dark overlay. Update raises it by 0.1 a frame up to 1 while a window is open,
    /// and closing a window resets it to 0 so the next window fades in again.
    /// </summary>
    public float blacken;
    public GameObject Bar5;
    public GameObject Bar6;
    public GameObject BarObj;
    public GameObject Subtract;
    public GameObject ObjectSub1;
    public GameObject ObjectSub2;
    public GameObject ObjectSub3;
    /// <summary>
    /// Remaining travel of the floating minus-points label, lowered by 0.1 each frame while the
    /// label drops 0.1 units. It starts at 1.5, so the first label moves for about 15 frames, and
    /// is reset to 1, about 10 frames, for each later label.
    /// </summary>
    public float Sub = 1.5f;

    /// <summary>
    /// Set when a minus-points label is spawned; Update moves the label until Sub runs out and then
    /// clears it.
    /// </summary>
    public bool ThereIsSub;
    /// <summary>
    /// Any of these three, or RewardedWindow, switches touch handling from the board to the window
    /// buttons in AnimObjArr[3..5].
    /// </summary>
    public bool GamePaused;
    public bool GameLoose;
    public bool GameWin;
    /// <summary>
    /// These make the loss and win windows get built once, on the first frame after the result in
    /// which no swap is still moving.
    /// </summary>
    public bool FirstLoose = true;
    public bool FirstWin = true;
    public bool WaitForSwipe;
    /// <summary>
    /// True while the hint flow opened by the Solution button is active; the window's Restart and
    /// Play buttons then close it or ask for a rewarded video instead of acting on the game.
    /// </summary>
    public bool RewardedWindow;
    // Static, so a Restart of the same random board, which does not run CreateRandom again,
    // still has the path that SolveLevel found for it.
    public static string LevelSolution;
    public GameObject DisplayC;
    public GameObject DisplayN;
    public GameObject Pause;
    public GameObject Restart;
    public GameObject Solution;
    public GameObject RestartButton;
    public GameObject RewardedButton;
    public GameObject Rewarded;
    public GameObject WatchAdQ;
    public GameObject NoMoreRewarded;
    public GameObject Exit;
    /// <summary>
    /// Level number being played, set by InitializeStage and shown as two digits in the HUD and as
    /// one or two in the pause window.
    /// </summary>
    public int Mission;
    /// <summary>
    /// Points left, read from the last field of the level string and lowered by 10 or 15 for each
    /// swap; CheckGame treats 0 or 5 with tiles left as a loss.
    /// </summary>
    public int Points;
    
    public GameObject playerpp;
    public GameObject Player;
    /// <summary>
    /// Player's current grid position as a Matrix value (column, row); swipe targets are worked out
    /// around it, and it is updated as soon as a swap starts.
    /// </summary>
    public Vector2 PlayerPos;
    /// <summary>
    /// Cell where the player started; CheckIfConstricted counts it as blocked while it runs.
    /// </summary>
    public Vector2 FirPlayerPos;
    /// <summary>
    /// Slot of the player object in allRects and Matrix. It is set only in InitializeStage, because
    /// swaps move objects on screen and exchange Matrix values but never move an object to another
    /// slot.
    /// </summary>
    public Vector2 PlayerPosMatrix;

    public GameObject zero, one, two, three, four, five, six, seven, eight, nine;
    /// <summary>
    /// Cell letters by [row, column], filled from the first BoardH * 6 fields of the level string,
    /// where "Player" marks the start cell.
    /// </summary>
    public string[,] StageLevel;

    public float speed;
    public Sprite Mark;
    public Sprite Block;
    public Vector3 fir;
    public Vector3 sec;
    public AudioSource audioSource;
    public AudioClip audioSwipe, audioClick, audioLevelUp, audioFailed;
    /// <summary>
    /// Renderer of MarkedObj; enabled while a finger drags over the board and disabled on release.
    /// </summary>
    public SpriteRenderer renderer;
    /// <summary>
    /// Units, tens and hundreds digit objects of the points display, in that order.
    /// </summary>
    public GameObject[] PointsNumbers = new GameObject[3];
    /// <summary>
    /// Digit prefabs 0 to 9 for the points display and the floating minus label, indexed by digit
    /// value.
    /// </summary>
    public GameObject[] NumbersDis = new GameObject[10];
    static int count;
    public Vector2 FirstPos;
    public Vector2 direction;
    public Vector2 posR;
    public Vector2 SeconedPos; 
    public Vector3 RotateVect;
    /// <summary>
    /// Rows on the board: Stage + 4, so 5, 6 or 7 for stages 1 to 3. The width stays 6, which the
    /// solver's cell numbering (index / 6 and index % 6) depends on.
    /// </summary>
    public int BoardH;
    public int BoardW = 6;
    public int Firstrect = -1;
    public int Seconedrect = -1;
    /// <summary>
    /// Slot (column, row) of the cell touched on touch-down, read from the object's name; (-1, -1)
    /// means none.
    /// </summary>
    public Vector2 FirRect = new Vector2(-1, -1);
    /// <summary>
    /// Target of the swipe, first taken from the swipe angle around PlayerPos and then replaced by
    /// the slot under the release point when that slot is next to FirRect; (-1, -1) means none.
    /// </summary>
    public Vector2 SecRect = new Vector2(-1, -1);
    /// <summary>
    /// True from the frame a swap starts until both objects reach their targets; while it is set,
    /// no new touch is read.
    /// </summary>
    public bool thereIsSwap = false;
    /// <summary>
    /// Selects the animation branch in Update that moves Player against the other cell.
    /// </summary>
    public bool SwapWithPlayer = false;
    /// <summary>
    /// Tile and player objects by [column, row] slot as created; objects move on screen but keep
    /// their slot.
    /// </summary>
    static GameObject[,] allRects;
    /// <summary>
    /// Position currently held by the object in each slot. It starts as (i, j) for slot [i, j] and
    /// SwapTwo exchanges the two values of each swap, so CheckLegalLocation and MovementPoints
    /// measure positions rather than slots.
    /// </summary>
    public Vector2[,] Matrix;
    /// <summary>
    /// Prefabs by colour index 0 to 5 with the player prefab at 6, the same numbering CharToInt
    /// returns.
    /// </summary>
    GameObject[] arr = new GameObject[7];

    /// <summary>
    /// Blocked marker per slot; a non-null entry makes a swap with that slot rejected and counts as
    /// blocked in CheckIfConstricted.
    /// </summary>
    static GameObject[,] Blocks;
    static GameObject[,] Numbers;
    /// <summary>
    /// Units and tens digit of the level number in the HUD.
    /// </summary>
    public GameObject[] MissionObj = new GameObject[2];
    /// <summary>
    /// Count digit and colour icon of the remaining-tiles bar, stored by colour index.
    /// </summary>
    public GameObject[] RemNumObjects = new GameObject[6];
    public GameObject[] RemColObjects = new GameObject[6];
    /// <summary>
    /// Digit prefabs 0 to 9 for the bar counts and the HUD level number, indexed by digit value, so
    /// a count above 9 has no prefab.
    /// </summary>
    public GameObject[] RemNumbers = new GameObject[10];
    /// <summary>
    /// Tiles still to collect per colour in the order red, blue, yellow, green, purple, aqua; -1
    /// marks a colour the level does not use.
    /// </summary>
    public int[] RemainingColors = new int[6];
    /// <summary>
    /// Borders drawn by the last hint; destroyed before a new hint draws its own.
    /// </summary>
    public GameObject[] SolutionBorders;
    /// <summary>
    /// Highlight sprite made in Start and moved over the cell under a dragging finger.
    /// </summary>
    static GameObject MarkedObj;
    /// <summary>
    /// False from the start of a player swap until it completes; the win and loss windows and the
    /// overlay fade wait for it.
    /// </summary>
    public bool SwapingFinished = true;

    /// <summary>
    /// Buttons with a press animation: 0 Pause, 1 Restart and 2 Solution in the HUD, and 3 to 5 the
    /// buttons of whichever window is open.
    /// </summary>
    public GameObject[] AnimObjArr = new GameObject[6];
    /// <summary>
    /// Per button: 0 idle, 1 playing the press animation, 2 animation done with the action still to
    /// run later in the same Update.
    /// </summary>
    public int[] ClickAnimation = new int[6];
    /// <summary>
    /// Whether a button's press animation is in its growing half.
    /// </summary>
    public bool[] reverse = new bool[6];
    /// <summary>
    /// Time left in the current half of a press animation, counted down from 0.5 by 0.1 a frame.
    /// </summary>
    public float[] ClickAn = new float[6];

    /// <summary>
    /// Maps a cell letter to an index into arr and RemainingColors: R 0, B 1, Y 2, G 3, P 4, A 5,
    /// and "Player" 6; any other string gives -1. Level strings list their counts in the same
    /// order, so one index serves the prefab, the bar and the count.
    /// </summary>
    private int CharToInt(string S) {
        if (S == "R")
            return 0;
        if (S == "G")
            return 3;
        if (S == "B")
            return 1;
        if (S == "Y")
            return 2;
        if (S == "P")
            return 4;
        if (S == "A")
            return 5;
        if (S == "Player")
            return 6;
        return -1;
    }

    /// <summary>
    /// Marks the current scene, points CurLev at the highest unlocked stage and sets the ad flag.
    /// The stage checks run 1, 2, 3 and each overwrites the last, so with stages 1 and 2 unlocked
    /// CurLev becomes "2," plus the saved S2level.
    /// </summary>
    private void Awake() {
        Resources.UnloadUnusedAssets();
        Variables.Scene = "SampleScene";
        if (PlayerPrefs.GetString("Stage1") == "unlocked")
            PlayerPrefs.SetString("CurLev", "1," + PlayerPrefs.GetInt("S1level"));
        if (PlayerPrefs.GetString("Stage2") == "unlocked")
            PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));
        if (PlayerPrefs.GetString("Stage3") == "unlocked")
            PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));

        // An ad is due after a win once AdsLevelWin reaches Limit, but not before 4 wins: with
        // Limit 2 the threshold is still 4.
        if (Variables.AdsLevelWin >= Mathf.Max(Variables.Limit, 4)) {
            Variables.ShowAdAfterWin = true;
        }

        PlayerPrefs.Save();
    }
    /// <summary>
    /// Sets up the board for Variables.Stage and Variables.StageLv. InitializeStage has to run
    /// before InitializeBars, since the bars read Mission and RemainingColors, which
    /// InitializeStage parses from the level string.
    /// </summary>
    void Start() {
        // Stage 1 gives 5 rows, stage 2 gives 6 and stage 3 gives 7; StageLevel and SolveLevel
        // size their grids from this value.
        BoardH = Variables.Stage + 4;
        
        // Resets the press animation of all six button slots to idle with a full 0.5 half-time.
        for (int i = 0; i < 6; i++) {
            ClickAn[i] = .5f;
            reverse[i] = false;
            ClickAnimation[i] = 0;
        }

        levels = new Levels();
        StageLevel = new string[BoardH, 6];

        // The highlight stays hidden until a touch moves over the board.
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
        // StageLv is the 1-based level within the stage, used as index StageLv - 1 in the built-in
        // lists.
        InitializeStage(Variables.StageLv);
        InitializeBars();
    }
    /// <summary>
    /// Builds the HUD from what InitializeStage set: the two-digit level number, the Pause, Restart
    /// and Solution buttons in AnimObjArr[0..2], and the bar with an icon and a count for each used
    /// colour.
    /// </summary>
    private void InitializeBars() {
            // GetNumObject(0, Mission) is the units digit and GetNumObject(1, Mission) the tens
            // digit, placed 0.7 units to its left, so level 7 shows as 07.
            MissionObj[0] = Instantiate(RemNumbers[GetNumObject(0, Mission)], new Vector3(ResolutionRecord.missionLocX, ResolutionRecord.missionLocY, -2f), Quaternion.identity);
            MissionObj[0].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
            MissionObj[1] = Instantiate(RemNumbers[GetNumObject(1, Mission)], new Vector3(ResolutionRecord.missionLocX -.6f-.1f, ResolutionRecord.missionLocY, -2f), Quaternion.identity);
            MissionObj[1].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);

        AnimObjArr[0] = Instantiate(Pause, new Vector3(ResolutionRecord.PauseLocX, ResolutionRecord.PauseLocY, -3f), Quaternion.identity);
        AnimObjArr[1] = Instantiate(Restart, new Vector3(ResolutionRecord.RestartLocX, ResolutionRecord.RestartLocY, -3f), Quaternion.identity);
        AnimObjArr[2] = Instantiate(Solution, new Vector3(ResolutionRecord.SolutionLocX, ResolutionRecord.SolutionLocY, -3f), Quaternion.identity);

        // The bar moves down 1 unit on stage 2 and 2.25 on stage 3, where the board has more rows.
        float RemX = ResolutionRecord.RemainingLocX;
        float y = ResolutionRecord.RemainingLocY;
        if (Variables.Stage == 2)
            y = y - (1f);
        else if (Variables.Stage == 3)
            y = y - (2.25f);
        // Six used colours take the wide bar starting at x = -5 and five take the narrow one at
        // -4; with items 2 units apart that gives -5, -3, -1, 1, 3, 5 or -4, -2, 0, 2, 4, centred
        // on 0.
        if (RemainingColors[5] != -1) {
            BarObj = Instantiate(Bar6, new Vector3(0, y, -1.5f), Quaternion.identity);
            RemX = -5f;
        }
        else {
            BarObj = Instantiate(Bar5, new Vector3(0, y, -1.5f), Quaternion.identity);
            RemX = -4f;
        }
        // count rises for every colour, used or not, so it always equals i and the objects are
        // stored by colour index, which UpdateRemainingColors needs when it replaces
        // RemNumObjects[i].
        count = 0;
        for (int i = 0; i < 6; i++) {
            if (RemainingColors[i] != -1) {

                RemColObjects[count] = Instantiate(arr[i], new Vector3(RemX + (i * 2), y, -2f), Quaternion.identity);
                // The icon is scaled down by 0.2 and its count digit is drawn in front of it at z
                // -3.
                RemColObjects[count].gameObject.transform.localScale -= new Vector3(.2f, .2f, 1);

                // The count itself selects the digit prefab, so a count has to lie between 0 and
                // 9.
                RemNumObjects[count] = Instantiate(RemNumbers[RemainingColors[i]], new Vector3(RemX + (i * 2), y, -3f), Quaternion.identity);
            }
            count++;
        }
    }
    /// <summary>
    /// Maps a cell number from CreateRandom to (x, y) on the random grid with x = num % 5 and y =
    /// num / 6 + 1: 7 gives (2, 2) and 24 gives (4, 5). Numbers 1 to 29 give y from 1 to 5 and x
    /// only from 0 to 4.
    /// </summary>
    public Vector2 GetPosFromNum(int num) {
        int y = num / 6 + 1;
        int x = num % 5;
        return new Vector2(x, y);
    }

    /// <summary>
    /// Turns a 1-based cell number, counted row by row across 6 columns, into (column, row) from 0:
    /// cell 1 is (0, 0), cell 6 is (5, 0) and cell 8 is (1, 1). The hint drawing uses it on the
    /// numbers of a solution string.
    /// </summary>
    public Vector2 GetRectFromNum(int num) {
        int rows = (num - 1) / 6;
        int cols = (num - 1) % 6;

        return new Vector2(cols, rows);
    }

    /// <summary>
    /// Chebyshev distance between the GetPosFromNum positions of two numbers, so a diagonal
    /// neighbour counts as 1. Cells 7 at (2, 2) and 15 at (0, 3) give max(2, 1) = 2; a result of 0
    /// means both numbers map to one grid cell, as 24 and 29 both do at (4, 5).
    /// </summary>
    private int Distance(int a, int b) {
        int x1, x2, y1, y2;
        Vector2 fir = GetPosFromNum(a);
        Vector2 sec = GetPosFromNum(b);
        x1 = (int)fir.x;
        x2 = (int)sec.x;
        y1 = (int)fir.y;
        y2 = (int)sec.y;

        return Mathf.Max(Mathf.Abs(x1 - x2), Mathf.Abs(y1 - y2));
    }
    /// <summary>
    /// Builds a random 5-row level string: five cells of one colour, four of another and random
    /// other colours elsewhere, then the six counts, the points budget and a start cell marked
    /// "Player". It looks for the first start cell that SolveLevel cannot solve with a budget of
    /// 100, then 95, 90 and 85, and raises that budget in steps of 5 until the same cell has a
    /// route. When the raising loop runs it ends on a successful SolveLevel, so LevelSolution then
    /// holds the route for the chosen cell and budget.
    /// </summary>
    private string CreateRandom() {
        // thr is the colour placed five times and two the colour placed four times; two is drawn
        // again until it differs from thr.
        char[] colors = new char[6] { 'R', 'G', 'Y', 'B', 'P','A' };
        char[,] RandomRects = new char[6, 5];

        char thr = colors[UnityEngine.Random.Range(0, 6)];
        int countR = 0;
        char two = colors[UnityEngine.Random.Range(0, 6)];
        while (two==thr) {
            two = colors[UnityEngine.Random.Range(0, 6)];
        }

        // Cell numbers are drawn from 1 to 29, since Range excludes its int upper bound; the first
        // cell of the main colour comes from 1 to 5, the top row (y = 1) of the GetPosFromNum
        // grid.
        int[] ThreeLocations = new int[5];
        ThreeLocations[0] = UnityEngine.Random.Range(1, 6);

        // Each placement loop draws again while the cell is too close to earlier ones, but once
        // countR reaches 10 it accepts a close cell and only keeps drawing on an exact repeat of
        // an earlier number. Here the second cell must be at Distance 3 or more from the first.
        int temp = UnityEngine.Random.Range(1, 30);
        while (Distance(ThreeLocations[0], temp) < 3 && (countR < 10 || ThreeLocations[0] == temp)) {
            temp = UnityEngine.Random.Range(1, 30);
            countR++;
        }
        countR = 0;

        ThreeLocations[1] = temp;
        // The third cell needs Distance 2 or more from both cells placed before it.
        while ((Distance(ThreeLocations[0], temp) < 2 || Distance(ThreeLocations[1], temp) < 2) &&
            (countR < 10 || ThreeLocations[0] == temp || ThreeLocations[1] == temp)) {
            temp = UnityEngine.Random.Range(1, 30);
            countR++;
        }
        ThreeLocations[2] = temp;
        countR = 0;

        // From the fourth cell on, the rule is Distance 2 or more from the first cell and a grid
        // cell of its own, Distance of at least 1, apart from every other cell already placed.
        while ((Distance(ThreeLocations[0], temp) < 2 || Distance(ThreeLocations[1], temp) < 1
            || Distance(ThreeLocations[2], temp) < 1) && (countR < 10 || ThreeLocations[0] == temp
            || ThreeLocations[1] == temp || ThreeLocations[2] == temp)) {
            temp = UnityEngine.Random.Range(1, 30);

            countR++;
        }

        ThreeLocations[3] = temp;
        countR = 0;

        while ((Distance(ThreeLocations[0], temp) < 2 || Distance(ThreeLocations[1], temp) < 1
              || Distance(ThreeLocations[2], temp) < 1 || Distance(ThreeLocations[3], temp) < 1)
              && (countR < 10 || ThreeLocations[0] == temp || ThreeLocations[1] == temp
              || ThreeLocations[2] == temp || ThreeLocations[3] == temp)) {
            temp = UnityEngine.Random.Range(1, 30);

            countR++;
        }
        ThreeLocations[4] = temp;
        countR = 0;

        // The four cells of the second colour first avoid every number used by the main colour,
        // then spread out by the same kind of rule: the second at Distance 3 from the first, later
        // ones at Distance 2 from the first and on their own grid cell.
        int[] TwoLocations = new int[4];
        temp = UnityEngine.Random.Range(1, 30);
        while (temp == ThreeLocations[0] || temp == ThreeLocations[1] ||
            temp == ThreeLocations[2] || temp == ThreeLocations[3]
            || temp == ThreeLocations[4]){
            temp = UnityEngine.Random.Range(1, 30);
        }
        TwoLocations[0] = temp;
        while ((Distance(TwoLocations[0], temp) < 3 || temp == ThreeLocations[0] || temp == ThreeLocations[1]
            || temp == ThreeLocations[2] || temp == ThreeLocations[3] || temp == ThreeLocations[4]) &&
            (countR < 10 || TwoLocations[0] == temp)) {
            temp = UnityEngine.Random.Range(1, 30);
            countR++;
        }
        TwoLocations[1] = temp;
        while ((Distance(TwoLocations[0], temp) < 2 || Distance(TwoLocations[1], temp) < 1
             || temp == ThreeLocations[0]|| temp == ThreeLocations[1] || temp == ThreeLocations[2] || temp == ThreeLocations[3]
             || temp == ThreeLocations[4]) && (countR < 10 || (TwoLocations[0] == temp || TwoLocations[1] == temp))) {
            temp = UnityEngine.Random.Range(1, 30);
            countR++;
        }
        countR = 0;
        TwoLocations[2] = temp;
        while ((Distance(TwoLocations[0], temp) < 2 || Distance(TwoLocations[1], temp) < 1
            || Distance(TwoLocations[2], temp) < 1
            || temp == ThreeLocations[0] || temp == ThreeLocations[1] || temp == ThreeLocations[2] || temp == ThreeLocations[3] || temp == ThreeLocations[4])
            && (countR < 10 || (TwoLocations[0] == temp || TwoLocations[1] == temp || TwoLocations[2] == temp))) {
            temp = UnityEngine.Random.Range(1, 30);
            countR++;
        }
        TwoLocations[3] = temp;

        // row holds 30 cell letters and the six counts, each followed by a comma, so appending a
        // budget makes a complete level string for SolveLevel.
        string row = FillRandomRects(RandomRects, ThreeLocations, TwoLocations, thr, two);
        // These values are replaced as soon as a search below finds a start cell; when none is
        // found, budget ends at 85 and Tip stays 1.
        int budget = 105;
        int Tip = 1;
        bool there = false;
        Debug.Log("Complete Level: " + row + "0");

        // Each block tries start cells 1 to 30 at one budget and stops at the first cell where
        // SolveLevel returns 0, a cell allowed as a start but without a route at that budget;
        // setting i to 30 ends the loop. Cells that return 1 (a route exists) or -1 (the cell
        // holds a counted colour) are passed over.
        if (!there) {
            budget = 100;
            for (int i = 1; i <= 30; i++) {
                if (SolveLevel(row + budget, i) == 0) {
                    there = true;
                    Tip = i;
                    Debug.Log("There is 105 Good count: " + i);
                    i = 30;
                }
            }
        }
        // The later blocks run only when the block before found nothing, each with a budget 5
        // lower.
        if (!there) {
            budget = 95;
            for (int i = 1; i <= 30; i++) {
                if (SolveLevel(row + budget, i) == 0) {
                    there = true;
                    Debug.Log("thereIsLevel is true");
                    Tip = i;
                    Debug.Log("Good count: " + Tip);
                    Debug.Log("There is 100 Good count: " + Tip);
                    i = 30;
                }
            }
        }
        if (!there) {
            budget = 90;
            for (int i = 1; i <= 30; i++) {
                if (SolveLevel(row + budget, i) == 0) {
                    there = true;
                    Tip = i;
                    Debug.Log("There is 95 Good count: " + Tip);
                     i = 30;
                }
            }
        }
        if (!there) {
            budget = 85;
            for (int i = 1; i <= 30; i++) {
                if (SolveLevel(row + budget, i) == 0) {
                    there = true;
                    Tip = i;
                    Debug.Log("There is 90 Good count: " + Tip);
                     i = 30;
                }
            }
        }
        // From the chosen budget, the points go up in steps of 5 while SolveLevel still returns 0
        // for the same start cell. The 9 tiles asked for cost at most 9 * 15 = 135, so a cell not
        // solved by then never is, and a new board is made instead.
        if (there) {
            while (SolveLevel(row + budget, Tip)==0) {
                Debug.Log("There is 105 Good count: " + Tip);
                budget += 5;
                if (budget > 135) return CreateRandom();
            }
        }
       
        // row already ends with a comma, so appending budget makes the points the last field.
        row = row + budget;
        // Splitting gives 37 fields: 30 cells, 6 counts and the budget. The chosen cell's letter
        // becomes "Player", so with Tip 8 the cell at row 1, column 1 is the start.
        string[] all= row.Split(',');
        Debug.Log("count: "+Tip);
        all[Tip - 1] = "Player";
        string levelstring =string.Empty;
        Debug.Log("Level: " + row);
        // Rejoins the 37 fields with commas and no trailing comma, the form InitializeStage
        // splits.
        for (int i = 0; i < 37; i++) {
            if (i != 0) {
                levelstring += "," + all[i];
            }
            else {
                levelstring += all[i]; 
            }
        }
        Debug.Log("Level : " + levelstring);
        if (levelstring.Length > 30) {
            return levelstring;
        }
        return row;
    }

    /// <summary>
    /// Fills the char grid, indexed [column, row], with the two placed colours at the GetPosFromNum
    /// positions of their numbers and random filler letters everywhere else, so column 5 only gets
    /// filler. It returns the grid row by row as comma-terminated letters, followed by the counts
    /// to collect: 3 of the colour placed five times, 2 of the one placed four times and 1 of every
    /// other colour.
    /// </summary>
    public string FillRandomRects(char[,] RandomRects, int[] ThreeLocations, int[] TwoLocations, char Three, char Two) {
        Vector2 curpos;
        int col;
        for (int i = 0; i < 5; i++) {
            curpos = GetPosFromNum(ThreeLocations[i]);
            col = (int)curpos.x;
            curpos = GetPosFromNum(ThreeLocations[i]);
            int row = (int)curpos.y - 1;
            RandomRects[col, row] = Three;
        }
        for (int i = 0; i < 4; i++) {
            curpos = GetPosFromNum(TwoLocations[i]);
            col = (int)curpos.x;

            curpos = GetPosFromNum(TwoLocations[i]);
            int row = (int)curpos.y - 1;
            RandomRects[col, row] = Two;
        }

        // Removes both placed colours from the list, with the comma on either side since a letter
        // may be first or last: with Two 'G' and Three 'R', "A,R,G,B,Y,P" becomes "A,B,Y,P", the
        // four filler letters.
        string Letters = "A,R,G,B,Y,P";
        Letters = Letters.Replace("," + Two, string.Empty);
        Letters = Letters.Replace(Two + ",", string.Empty);
        Letters = Letters.Replace("," + Three, string.Empty);
        Letters = Letters.Replace(Three + ",", string.Empty);
        string[] s = Letters.Split(',');
        int counter = 0;
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 6; j++) {
                // Cells never written hold the default char, which matches neither placed colour,
                // so they get a filler letter too.
                if (RandomRects[j, i] != Three && RandomRects[j, i] != Two) {
                    RandomRects[j, i] = s[UnityEngine.Random.Range(0, s.Length)][0];
                    counter++;
                    if (counter >= s.Length) {
                        counter = 0;
                    }
                }
            }
        }

        string RandLine = string.Empty;
        // Reads the grid row by row (i the row, j the column), the order InitializeStage and
        // SolveLevel expect: cell k of the string is row (k - 1) / 6, column (k - 1) % 6.
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 6; j++) {
                RandLine += RandomRects[j, i] + ",";
            }
        }
        // The counts are written in the order R, B, Y, G, P, A, which becomes RemainingColors[0..5].
        int red = 1;
        int green = 1;
        int blue = 1;
        int yellow = 1;
        int purple = 1;
        int aqua = 1;
        // thr and two differ, so one colour gets 3, a different one 2, and the other four keep 1,
        // nine tiles in all.
        if (Three == 'R') {
            red = 3;
        }
        else if (Three == 'G') {
            green = 3;
        }
        else if (Three == 'B') {
            blue = 3;
        }
        else if (Three == 'A') {
            aqua = 3;
        }
        else if (Three == 'P') {
            purple = 3;
        }
        else if (Three == 'Y') {
            yellow = 3;
        }

        if (Two == 'R') {
            red = 2;
        }
        else if (Two == 'G') {
            green = 2;
        }
        else if (Two == 'B') {
            blue = 2;
        }
        else if (Two == 'A') {
            aqua = 2;
        }
        else if (Two == 'P') {
            purple = 2;
        }
        else if (Two == 'Y') {
            yellow = 2;
        }
        RandLine += red + "," + blue + "," + yellow + "," + green + "," + purple + "," + aqua + ",";
        return RandLine;
    }


    /// <summary>
    /// Checks one start cell of a level string. It rebuilds the board as Nodes numbered from 1,
    /// with the start written as 'S', reads the counts and budget from the last seven fields, and
    /// returns -1 when the start cell holds the colour counted 3 or the colour counted 2, 1 when
    /// Solve finds a route within the budget, and 0 otherwise. LevelSolution is cleared first and
    /// holds a route only after a result of 1.
    /// </summary>
    public int SolveLevel(string s, int startID) {
        string data = string.Empty;
        // Only the letters R, G, Y, B, P and A are kept, so the digits of the counts and budget
        // are skipped and data gets one entry per cell; "Player" is taken whole, and its lowercase
        // letters match nothing.
        for (int i = 0; i < s.Length; i++) {
            if (s[i] == 'R' || s[i] == 'G' || s[i] == 'Y' || s[i] == 'B' || s[i] == 'P' || s[i] == 'A') {
                if (s[i] == 'P' && s.Substring(i, 6) == "Player") {
                    data += "Player,";
                }
                else
                    data += s[i] + ",";
            }
        }


        int height = BoardH;
        // Drops the trailing comma and shortens "Player" to "S", so each entry is one character,
        // which Node takes as its type.
        data = data.Substring(0, data.Length - 1);
        data = data.Replace("Player", "S");
        string[] sub = data.Split(',');
        Node[] Nodes = new Node[sub.Length];
        string[,] level = new string[height, 6];
        int count = 0;
        for (int i = 0; i < sub.Length; i++)
            Nodes[i] = new Node(i + 1, sub[i][0], height);
        for (int i = 0; i < height; i++)
            for (int j = 0; j < 6; j++) {
                level[i, j] = string.Empty + Nodes[count].MyID;
                count++;
            }
        //Storing Required Points

        string[] sp = s.Split(',');
        int spl = sp.Length;
        int aqua = int.Parse(sp[spl - 2]);
        int purple = int.Parse(sp[spl - 3]);
        int green = int.Parse(sp[spl - 4]);
        int yellow = int.Parse(sp[spl - 5]);
        int blue = int.Parse(sp[spl - 6]);
        int red = int.Parse(sp[spl - 7]);

        int startpoint = int.Parse(sp[spl - 1]);
        LevelSolution = string.Empty;
        int mainid = startID;
        Vector2 pos = GetPosFromNum(mainid);
        char col1 = '*';
        char col2 = '*';
        Debug.Log(string.Empty + red + "," + blue + "," + yellow + "," + green + "," + purple + "," + aqua);
        // col1 is the colour that needs 3 and col2 the one that needs 2; when no count equals 3 or
        // 2 the char stays '*', which no cell letter matches.
        if (red == 3) {
            col1 = 'R';
        }
        else if (green == 3) {
            col1 = 'G';
        }
        else if (blue == 3) {
            col1 = 'B';
        }
        else if (yellow == 3) {
            col1 = 'Y';
        }
        else if (purple == 3) {
            col1 = 'P';
        }
        else if (aqua == 3) {
            col1 = 'A';
        }

        if (red == 2) {
            col2 = 'R';
        }
        else if (green == 2) {
            col2 = 'G';
        }
        else if (blue == 2) {
            col2 = 'B';
        }
        else if (yellow == 2) {
            col2 = 'Y';
        }
        else if (purple == 2) {
            col2 = 'P';
        }
        else if (aqua == 2) {
            col2 = 'A';
        }
        Debug.Log("chars :" + sp[mainid - 1][0] + "," + col1 + "," + col2);

        if (sp[mainid - 1][0] == col1 || sp[mainid - 1][0] == col2) {
            Debug.Log("Denied");
            return -1;
        }
        // Mathf.Max(aqua, 0) turns an unused sixth colour (-1) into 0.
        if (Solve(startpoint, red, blue, yellow, green, purple, Mathf.Max(aqua,0), mainid, Nodes)) {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Depth-first search for a route that collects all remaining counts. From cell ID it tries
    /// each listed neighbour whose colour still has a count above 0, pays GetPoints for the step
    /// and recurses on that neighbour with the count lowered and a fresh copy of the nodes in which
    /// ID is removed from its neighbours' lists, so the route never steps back onto a cell it has
    /// left. While a successful search returns, each level appends the cell it stepped to, so
    /// LevelSolution lists the route from the last step back to the first, each number followed by
    /// a comma.
    /// </summary>
    public bool Solve(int Points, int R, int B, int Y, int G, int P, int A, int ID, Node[] NodesCopy) {
        int height = BoardH;
        Node[] NCopy = new Node[NodesCopy.Length];
        CopyNodes(NodesCopy, NCopy);
        // Every remaining tile costs at least 10, so with 3 tiles left and 25 points the branch
        // stops at once. This test comes before the zero check, so reaching totalLeft 0 with
        // points below 0 counts as a failure.
        int totalLeft = R + G + B + P + Y + A;
        if (Points < totalLeft * 10)
            return false;

        if (totalLeft == 0)
            return true;
        if (Points >= totalLeft * 10 ){
            
            // A cell with an empty neighbour list is a dead end and falls through to the failure
            // path.
            if (NCopy[ID - 1].getNei().Length > 0) {
                //Getting the array of the current ID (Red B Y G P A)
                string[] sn = NCopy[ID - 1].getNei().Split(',');
                int[] isn = new int[sn.Length];
                for (int i = 0; i < isn.Length; i++) {
                    isn[i] = int.Parse(sn[i]);
                }
                // Neighbours are tried in list order and the first route found is returned; later
                // options are not explored.
                for (int i = 0; i < isn.Length; i++) {
                    if (NCopy[isn[i] - 1].MyType == 'R') {
                        if (R > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            
                            // Each branch removes ID from a fresh copy of the incoming nodes, so
                            // the removals of one branch never carry over into the next sibling.
                            if (Solve(Points - points, R - 1, B, Y, G, P, A, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))){
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                    else if (NCopy[isn[i] - 1].MyType == 'B') {
                        if (B > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            if (Solve(Points - points, R, B - 1, Y, G, P, A, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))) {
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                    else if (NCopy[isn[i] - 1].MyType == 'Y') {
                        if (Y > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            if (Solve(Points - points, R, B, Y - 1, G, P, A, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))) {
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                    else if (NCopy[isn[i] - 1].MyType == 'G') {
                        if (G > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            if (Solve(Points - points, R, B, Y, G - 1, P, A, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))) {
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                    else if (NCopy[isn[i] - 1].MyType == 'P') {
                        if (P > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            if (Solve(Points - points, R, B, Y, G, P - 1, A, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))) {
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                    else if (NCopy[isn[i] - 1].MyType == 'A') {
                        if (A > 0) {
                            int points = GetPoints(NCopy[ID - 1], NCopy[isn[i] - 1]);
                            if (Solve(Points - points, R, B, Y, G, P, A - 1, NCopy[isn[i] - 1].MyID, RemoveNeighboors(ID, CopyNodes(NodesCopy, new Node[NodesCopy.Length]), height))) {
                                LevelSolution += string.Empty + isn[i] + ",";
                                return true;
                            }
                        }
                    }
                }
            }
        }
        // A failed call clears LevelSolution; appends happen only while a successful search
        // returns, after the last failure, so the final string holds just the winning route.
        LevelSolution = string.Empty;
        return false;
    }
    //Copy Method
    public Node[] CopyNodes(Node[] nodes, Node[] tocopy) {
        for (int i = 0; i < nodes.Length; i++) {
            Node nnode = new Node(nodes[i].MyID, nodes[i].MyType, BoardH);
            nnode.setNei(nodes[i].getNei());
            tocopy[i] = nnode;
        }
        return tocopy;
    }
    //Calculate the point path 
    public int GetPoints(Node node, Node seconed) {
        int id = node.MyID - 1;
        int row = 0;
        int cols = 0;
        row = id / 6;
        cols = id % 6;
        int newrow = (seconed.MyID - 1) / 6;
        int newcols = (seconed.MyID - 1) % 6;
        if (Mathf.Abs(row - newrow) + Mathf.Abs(cols - newcols) > 1)
            return 15;
        return 10;
    }
    //Removing Neighbors of the node
    public Node[] RemoveNeighboors(int ID, Node[] Nodes, int height) {
        int num = ID;
        int row = 0;
        int cols = 0;
        row = (num - 1) / 6;
        cols = (num - 1) % 6;
        num--;
        // Top row: for cell 1 the neighbours are indices 1, 6 and 7 (cells 2, 7 and 8), for cell 6
        // they are 4, 10 and 11 (cells 5, 11 and 12).
        if (row == 0) {
            if (cols == 0) {
                Nodes[1].setNei(RemoveIDFrom(Nodes[1].getNei(), ID));
                Nodes[6].setNei(RemoveIDFrom(Nodes[6].getNei(), ID));
                Nodes[7].setNei(RemoveIDFrom(Nodes[7].getNei(), ID));
            }
            else if (cols == 5) {
                Nodes[4].setNei(RemoveIDFrom(Nodes[4].getNei(), ID));
                Nodes[10].setNei(RemoveIDFrom(Nodes[10].getNei(), ID));
                Nodes[11].setNei(RemoveIDFrom(Nodes[11].getNei(), ID));
            }
            else {
                Nodes[num - 1].setNei(RemoveIDFrom(Nodes[num - 1].getNei(), ID));
                Nodes[num + 1].setNei(RemoveIDFrom(Nodes[num + 1].getNei(), ID));
                Nodes[(num + 6) - 1].setNei(RemoveIDFrom(Nodes[(num + 6) - 1].getNei(), ID));
                Nodes[num + 6].setNei(RemoveIDFrom(Nodes[num + 6].getNei(), ID));
                Nodes[(num + 6) + 1].setNei(RemoveIDFrom(Nodes[(num + 6) + 1].getNei(), ID));
            }
        }
        else if (row == height - 1) {
            if (cols == 0) {
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[(num - 6) + 1].setNei(RemoveIDFrom(Nodes[(num - 6) + 1].getNei(), ID));
                Nodes[num + 1].setNei(RemoveIDFrom(Nodes[num + 1].getNei(), ID));
            }
            else if (cols == 5) {
                Nodes[(num - 6) - 1].setNei(RemoveIDFrom(Nodes[(num - 6) - 1].getNei(), ID));
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[num - 1].setNei(RemoveIDFrom(Nodes[num - 1].getNei(), ID));
            }
            else {
                Nodes[(num - 6) - 1].setNei(RemoveIDFrom(Nodes[(num - 6) - 1].getNei(), ID));
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[(num - 6) + 1].setNei(RemoveIDFrom(Nodes[(num - 6) + 1].getNei(), ID));
                Nodes[num - 1].setNei(RemoveIDFrom(Nodes[num - 1].getNei(), ID));
                Nodes[num + 1].setNei(RemoveIDFrom(Nodes[num + 1].getNei(), ID));
            }
        }
        else {
            if (cols == 0) {
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[(num - 6) + 1].setNei(RemoveIDFrom(Nodes[(num - 6) + 1].getNei(), ID));
                Nodes[num + 1].setNei(RemoveIDFrom(Nodes[num + 1].getNei(), ID));
                Nodes[num + 6].setNei(RemoveIDFrom(Nodes[num + 6].getNei(), ID));
                Nodes[(num + 6) + 1].setNei(RemoveIDFrom(Nodes[(num + 6) + 1].getNei(), ID));
            }
            else if (cols == 5) {
                Nodes[(num - 6) - 1].setNei(RemoveIDFrom(Nodes[(num - 6) - 1].getNei(), ID));
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[num - 1].setNei(RemoveIDFrom(Nodes[num - 1].getNei(), ID));
                Nodes[(num + 6) - 1].setNei(RemoveIDFrom(Nodes[(num + 6) - 1].getNei(), ID));
                Nodes[num + 6].setNei(RemoveIDFrom(Nodes[num + 6].getNei(), ID));
            }
            else {
                Nodes[(num - 6) - 1].setNei(RemoveIDFrom(Nodes[(num - 6) - 1].getNei(), ID));
                Nodes[num - 6].setNei(RemoveIDFrom(Nodes[num - 6].getNei(), ID));
                Nodes[(num - 6) + 1].setNei(RemoveIDFrom(Nodes[(num - 6) + 1].getNei(), ID));
                Nodes[num - 1].setNei(RemoveIDFrom(Nodes[num - 1].getNei(), ID));
                Nodes[num + 1].setNei(RemoveIDFrom(Nodes[num + 1].getNei(), ID));
                Nodes[(num + 6) - 1].setNei(RemoveIDFrom(Nodes[(num + 6) - 1].getNei(), ID));
                Nodes[num + 6].setNei(RemoveIDFrom(Nodes[num + 6].getNei(), ID));
                Nodes[(num + 6) + 1].setNei(RemoveIDFrom(Nodes[(num + 6) + 1].getNei(), ID));
            }
        }
        return Nodes;
    }

    /// <summary>
    /// Removes the first occurrence of ID from a comma list of numbers and rejoins the rest without
    /// empty entries: "2,7,8" without 7 gives "2,8", and removing the only entry gives an empty
    /// string.
    /// </summary>
    public string RemoveIDFrom(string s, int ID) {
        string[] data = s.Split(',');
        for (int i = 0; i < data.Length; i++) {
            if (int.Parse(data[i]) == ID) {
                data[i] = string.Empty;
                break;
            }
        }
        string result = string.Empty;
        for (int i = 0; i < data.Length; i++) {
            if (data[i] != string.Empty) {
                if (result != string.Empty) {
                    result += "," + data[i];
                }
                else
                    result += data[i];
            }
        }
        return result;
    }

    //-----------Stage-----------
    private void InitializeStage(int level) {
        int height = Variables.Stage + 4;
        allRects = new GameObject[6, height];
        Blocks = new GameObject[6, height];
        Matrix = new Vector2[6, height];
        Numbers = new GameObject[6, height];
        // Aspect-ratio bands: above about 0.514 uses the plain backgrounds; from about 0.486 to
        // 0.514 the 2960 set plus the top piece, placed higher when the ratio is below 0.5; from
        // about 0.4615 to 0.4737 the 3120 set plus the top piece at 12.814; anything else the 3120
        // set alone.
        if (Variables.AspectRatio > .51428574f) {
            if (Variables.Stage == 1) {
                StageBackground = Instantiate(Stage56, new Vector3(0, 0, 0), Quaternion.identity);
            }
            else if (Variables.Stage == 2) {
                StageBackground = Instantiate(Stage66, new Vector3(0, 0, 0), Quaternion.identity);
            }
            if (Variables.Stage == 3) {
                StageBackground = Instantiate(Stage76, new Vector3(0, 0, 0), Quaternion.identity);
            }
        }
        else if (Variables.AspectRatio == .4864865f || Variables.AspectRatio == .5f || (Variables.AspectRatio <= .51428574f && Variables.AspectRatio >= .4864864864864865)) {
            if (Variables.AspectRatio == .4864865f || (Variables.AspectRatio < 0.5f && Variables.AspectRatio > .4864865f)) {

                Instantiate(Uproof2960, new Vector3(0, 12.012f, -1), Quaternion.identity);
            }
            else if (Variables.AspectRatio == .5f || (Variables.AspectRatio <= .51428574f && Variables.AspectRatio > .5f)) {
                Instantiate(Uproof2960, new Vector3(0, 11.642f, -1), Quaternion.identity);
            }
            if (Variables.Stage == 1) {
                StageBackground = Instantiate(Stage56_2960, new Vector3(0, 0, 0), Quaternion.identity);
            }
            else if (Variables.Stage == 2) {
                StageBackground = Instantiate(Stage66_2960, new Vector3(0, 0, 0), Quaternion.identity);
            }
            if (Variables.Stage == 3) {
                StageBackground = Instantiate(Stage76_2960, new Vector3(0, 0, 0), Quaternion.identity);
            }
        }
        else if (Variables.AspectRatio == .46153846f || (Variables.AspectRatio <= .47368422f && Variables.AspectRatio > .46153846f)) {
            Instantiate(Uproof2960, new Vector3(0, 12.814f, -1), Quaternion.identity);
            if (Variables.Stage == 1) {
                StageBackground = Instantiate(Stage56_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
            else if (Variables.Stage == 2) {
                StageBackground = Instantiate(Stage66_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
            if (Variables.Stage == 3) {
                StageBackground = Instantiate(Stage76_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
        }
        else {
            if (Variables.Stage == 1) {
                StageBackground = Instantiate(Stage56_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
            else if (Variables.Stage == 2) {
                StageBackground = Instantiate(Stage66_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
            if (Variables.Stage == 3) {
                StageBackground = Instantiate(Stage76_3120, new Vector3(0, 0, 0), Quaternion.identity);
            }
        }

        string mission = string.Empty;
        // Built-in levels are numbered from 1, so level must be at least 1 to index the lists.
        if (!Variables.RandomStage) {
            if (Variables.Stage == 1) {
                mission = levels.missions56[level - 1];
            }
            else if (Variables.Stage == 2) {
                mission = levels.missions66[level - 1];
            }
            else
                mission = levels.missions76[level - 1];
        }
        else {
            // A random board is generated only while Variables.RandomLevel is empty and is then
            // stored there, so reloading the scene for a restart shows the same board; the Next
            // button after a win clears it to get a new one.
            if (Variables.Stage == 1) {
                if (Variables.RandomLevel == string.Empty) {
                    mission = CreateRandom();
                    Variables.RandomLevel = mission;
                }
                else
                    mission = Variables.RandomLevel;
            }
        }

        // Fields are the cells row by row, then the six counts in RemainingColors order, then the
        // points; g ends at BoardH * 6, for example 30 on stage 1, where the counts begin.
        if (mission.Length > 0) {
            string[] fields = mission.Split(',');
            int g = 0;
            for (int i = 0; i < BoardH; i++) {
                for (int j = 0; j < 6; j++) {
                    StageLevel[i, j] = fields[g];
                    g++;
                }
            }
            RemainingColors[0] = int.Parse(fields[g]);
            RemainingColors[1] = int.Parse(fields[g + 1]);
            RemainingColors[2] = int.Parse(fields[g + 2]);
            RemainingColors[3] = int.Parse(fields[g + 3]);
            RemainingColors[4] = int.Parse(fields[g + 4]);
            RemainingColors[5] = int.Parse(fields[g + 5]);
            Points = int.Parse(fields[g + 6]);
        }
        // Cell (column i, row j) is drawn at x + i * 2.25106 and y - j * 2.327, so rows run down
        // the screen.
        float x = ResolutionRecord.RectLocX;
    
        float y = ResolutionRecord.RectLocY;

        float distX = 2.25106f;
        float distY = 2.327f;

        // Stage 3 boards sit higher: 0.68 up for ratios from about 0.545 to 0.6 and 2.12695 up
        // below about 0.545. The hint drawing in Update repeats this layout, and the two have to
        // stay the same for borders to land on their cells.
        if (Variables.Stage == 3) {
            if (Variables.AspectRatio == .5625f || (Variables.AspectRatio <= .6f && Variables.AspectRatio >= .5454545454545454)) {
                    y += (.68f);
            }
        }
        if (Variables.Stage == 3 && Variables.AspectRatio < 0.5454545454545454) {
            y += 2.12695f;
        }
        int index = 0;
        Mission = level;
        GameObject go2;
        // Loops run column first; every slot gets a collider so the raycasts in Update can find
        // it.
        for (int i = 0; i < BoardW; i++) {
            for (int j = 0; j < BoardH; j++) {
                if (CharToInt(StageLevel[j, i]) != 6) {
                    index = CharToInt(StageLevel[j, i]);
                    go2 = arr[index];
                    allRects[i, j] = Instantiate(go2, new Vector3(x + (i * distX), y - (j * distY), -3f),
                   Quaternion.identity);
                    // The name carries the slot and colour: the touch code reads fields 1 and 2
                    // back as column and row, and the swap code reads the last character as the
                    // colour digit when it collects the tile.
                    allRects[i, j].name = "Rect," + i + "," + j + "," + index;
                    Matrix[i, j] = new Vector2(i, j);
                    allRects[i, j].AddComponent<PolygonCollider2D>();
                }
                else {
                    Player = Instantiate(playerpp, new Vector3(x + (i * distX), y - (j * distY), -3f),
                   Quaternion.identity);
                    allRects[i, j] = Player;
                    // The player's name has no colour field; the swap code reads a colour only
                    // from the other cell.
                    allRects[i, j].name = "player," + i + "," + j;
                    // PlayerPos, FirPlayerPos and PlayerPosMatrix all start on this cell; only
                    // PlayerPos follows the player afterwards.
                    PlayerPos = new Vector2(i, j);
                    FirPlayerPos = PlayerPos;
                    PlayerPosMatrix = new Vector2(i, j);
                    Matrix[i, j] = new Vector2(i, j);
                    allRects[i, j].AddComponent<PolygonCollider2D>();
                    // The tutorial arrows appear once: the preference is switched to "NO" and
                    // saved right away.
                    if (PlayerPrefs.GetString("tutorial") == "YES" && Variables.Stage == 1 && Variables.StageLv == 1) {
                        ArrowRightObj = GameObject.Instantiate(ArrowRight, new Vector3(x + (i * distX) + 1.8f, y - (j * distY), -4), Quaternion.identity);
                        ArrowDownObj = GameObject.Instantiate(ArrowDown, new Vector3(x + (i * distX), y - (j * distY) - 1.8f, -4), Quaternion.identity);
                        Arrow15Obj = Instantiate(Arrow15, new Vector3(x + (i * distX) + 1.5f, y - (j * distY) - 1.5f, -4), Quaternion.identity);
                        PlayerPrefs.SetString("tutorial", "NO");
                        PlayerPrefs.Save();
                    }
                }
            }
        }
        // Points are shown as units at +1.4, tens at +0.7 and hundreds at +0, so 105 reads 1, 0, 5
        // from left to right.
        go2 = NumbersDis[GetNumObject(0, Points)];
        if (go2 != null) {
            PointsNumbers[0] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX + 1.4000001f, ResolutionRecord.PointsLocY, -3f),Quaternion.identity);
            PointsNumbers[0].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
        }

        go2 = NumbersDis[GetNumObject(1, Points)];
        if (go2 != null) {
            PointsNumbers[1] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX + 0.6f+0.1f, ResolutionRecord.PointsLocY, -3f),Quaternion.identity);
            PointsNumbers[1].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
        }

        go2 = NumbersDis[GetNumObject(2, Points)];
        if (go2 != null) {
            PointsNumbers[2] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX, ResolutionRecord.PointsLocY, -3f),Quaternion.identity);
            PointsNumbers[2].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
        }
        ccount++;
    }
    public int ccount = 0;
    /// <summary>
    /// Replaces the three digit objects of the points display with new ones for the current Points,
    /// at the positions InitializeStage uses.
    /// </summary>
    private void UpdatePoints() {
        if (PointsNumbers[0] != null) {
            Destroy(PointsNumbers[0]);
        }
        if (PointsNumbers[1] != null) {
            Destroy(PointsNumbers[1]);
        }
        if (PointsNumbers[2] != null) {
            Destroy(PointsNumbers[2]);
        }
        GameObject go2;
        go2 = NumbersDis[GetNumObject(0, Points)];
        PointsNumbers[0] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX + 1.4000001f, ResolutionRecord.PointsLocY, -3f), Quaternion.identity);
        PointsNumbers[0].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);

        go2 = NumbersDis[GetNumObject(1, Points)];
        PointsNumbers[1] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX +.70000005f, ResolutionRecord.PointsLocY, -3f), Quaternion.identity);
        PointsNumbers[1].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);

        go2 = NumbersDis[GetNumObject(2, Points)];
        PointsNumbers[2] = Instantiate(go2, new Vector3(ResolutionRecord.PointsLocX, ResolutionRecord.PointsLocY, -3f), Quaternion.identity);
        PointsNumbers[2].gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
    }
    /// <summary>
    /// Returns digit a of n counted from the right, 0 being units, by dropping the last digit a + 1
    /// times. For n = 123 and a = 1 the loop yields 3 and then 2; a digit past the length of n is
    /// 0, so n = 7 and a = 1 gives 0.
    /// </summary>
    private int GetNumObject(int a, int n) {
        int ans = -1;
        while (a >= 0) {
            a--;
            ans = n % 10;
            n = n / 10;
        }
        return ans;
    }

    private Vector2 FindRect(Vector2 V) {
        for (int i = 0; i < BoardW; i++) {
            for (int j = 0; j < BoardH; j++) {
                if (Matrix[i, j].x == V.x && Matrix[i, j].y == V.y) {
                    return new Vector2(i, j);
                }
            }
        }
        if (V.x == 0 && V.y == 0) {
            Destroy(allRects[0, 0]);
            return Vector2.zero;
        }
        return V;
    }
    /// <summary>
    /// Redraws each used colour's count digit at the bar positions InitializeBars used, from the
    /// current RemainingColors; because the objects are stored by colour index, RemNumObjects[i] is
    /// the one replaced.
    /// </summary>
    private void UpdateRemainingColors(int color) {
        float RemX = ResolutionRecord.RemainingLocX;
        float y = ResolutionRecord.RemainingLocY;
        if (Variables.Stage == 2) {
            y = y - (1f);
        }
        else if (Variables.Stage == 3) {
            y = y - (2.25f);
        }
        if (RemainingColors[5] != -1) {
            RemX = -5f;
        }
        else {
            RemX = -4f;
        }

        count = 0;
        for (int i = 0; i < 6; i++) {
            if (RemainingColors[i] != -1) {
                if (RemNumObjects[i] != null) {
                    Destroy(RemNumObjects[i]);
                }
                RemNumObjects[i] = Instantiate(RemNumbers[RemainingColors[i]], new Vector3(RemX + (i * 2), y, -3), Quaternion.identity);
            }
        }
    }

    private void FreeStage() {
        Firstrect = -1;
        Seconedrect = -1;
        FirRect = new Vector2(-1, -1);
        SecRect = new Vector2(-1, -1);
        thereIsSwap = false;
        SwapWithPlayer = false;
        for (int i = 0; i < BoardW; i++) {
            for (int j = 0; j < BoardH; j++) {
                if (allRects[i, j] != null) {
                    Destroy(allRects[i, j]);
                }
                if (Numbers[i, j] != null) {
                    Destroy(Numbers[i, j]);
                }
                if (Blocks[i, j] != null) {
                    Destroy(Blocks[i, j]);
                }
            }
        }
        if (Player != null) {
            Destroy(Player);
        }
        for (int j = 0; j < 5; j++) {
            if (RemNumObjects[j] != null) {
                Destroy(RemNumObjects[j]);
            }
            if (RemNumbers[j] != null) {
                Destroy(RemNumbers[j]);
            }
            if (RemColObjects[j] != null) {
                Destroy(RemColObjects[j]);
            }
        }
        if (PointsNumbers[0] != null) {
            Destroy(PointsNumbers[0]);
        }
        if (PointsNumbers[1] != null) {
            Destroy(PointsNumbers[1]);
        }
        if (PointsNumbers[2] != null) {
            Destroy(PointsNumbers[2]);
        }
        if (MissionObj[0] != null) {
            Destroy(MissionObj[0]);
        }
        if (MissionObj[1] != null) {
            Destroy(MissionObj[1]);
        }
        if (RestartButton != null) {
            Destroy(RestartButton);
        }



    }
    /// <summary>
    /// Runs at the start of every Update. It sums the counts still to collect, adding the sixth
    /// only when that colour is in use, and sets GameLoose at 0 or 5 points with tiles left, since
    /// the cheapest move costs 10; with a budget that is a multiple of 5 these are the only values
    /// below 10 it can reach. Otherwise a sum of 0 sets GameWin.
    /// </summary>
    private void CheckGame() {
        int Left = RemainingColors[0] + RemainingColors[1] + RemainingColors[2] + RemainingColors[3] + RemainingColors[4];
        if (RemainingColors[5] != -1) {
            Left += RemainingColors[5];
        }
        if (Points == 5 || Points == 0) {
            if (Left > 0) {
                GameLoose = true;
                return;
            }
        }
        if (Left == 0) {
            GameWin = true;
            return;
        }
    }

    /// <summary>
    /// The game is lost when every cell around the player is blocked, unless the board is already
    /// won. The start cell is blocked only for the duration of this check and unblocked afterwards.
    /// </summary>
    private void CheckIfConstricted() {
        int height = Variables.Stage + 4;
        int addedBlock = 0;
        int px = (int)PlayerPos.x;
        int py = (int)PlayerPos.y;
        // The start cell gets a marker only when it has none, and addedBlock records this so that
        // only a marker made here is removed at the end.
        if (Blocks[(int)FirPlayerPos.x, (int)FirPlayerPos.y] == null) {
            Blocks[(int)FirPlayerPos.x, (int)FirPlayerPos.y] = Instantiate(Blocked, new Vector3(allRects[(int)FirPlayerPos.x, (int)FirPlayerPos.y].transform.position.x,
                allRects[(int)FirPlayerPos.x, (int)FirPlayerPos.y].transform.position.y, -4), Quaternion.identity);
            addedBlock = 1;
        }
        // Neighbours are clamped to the board; at an edge the clamped value equals the player's
        // own coordinate and the inequality tests skip it. With the player at (0, 2), only the
        // cells above, below and in column 1 are checked.
        int left = Mathf.Max(0, px - 1);
        int right = Mathf.Min(5, px + 1);
        int up = Mathf.Max(0, py - 1);
        int down = Mathf.Min(height - 1, py + 1);
        bool constricted = true;
        if (Blocks[left, py] == null && left != px)
            constricted = false;
        if (Blocks[right, py] == null && right != px)
            constricted = false;
        if (Blocks[px, up] == null && up != py)
            constricted = false;
        if (Blocks[px, down] == null && down != py)
            constricted = false;
        if (Blocks[left, up] == null && left != px && up != py)
            constricted = false;
        if (Blocks[right, down] == null && right != px && down != py)
            constricted = false;
        if (Blocks[right, up] == null && right != px && up != py)
            constricted = false;
        if (Blocks[left, down] == null && left != px && down != py)
            constricted = false;
        if (constricted && !GameWin)
            GameLoose = true;
        if (addedBlock == 1)
            Destroy(Blocks[(int)FirPlayerPos.x, (int)FirPlayerPos.y]);
    }

    /// <summary>
    /// Per-frame driver. In order it checks for a result, handles the back key, reads touches when
    /// no swap is moving, animates the minus label and the button presses, builds the win or loss
    /// window once, fades the overlay, runs the actions of buttons whose press animation ended,
    /// moves and completes a running swap, and shows a hint.
    /// </summary>
    private void Update() {

        CheckGame();

        // Back key: from a pause it resumes, after a win or loss it reloads the scene, and
        // otherwise it returns to the menu; the click sound plays only when the Volume preference
        // is "ON".
        if (Input.GetKeyDown("escape")) {
            if (GamePaused) {
                GamePaused = false;
                blacken = 0;
                if (BlackedObj)
                    Destroy(BlackedObj);
                if (WindowObj)
                    Destroy(WindowObj);
                if (AnimObjArr[3])
                    Destroy(AnimObjArr[3]);
                if (AnimObjArr[4])
                    Destroy(AnimObjArr[4]);
                if (AnimObjArr[5])
                    Destroy(AnimObjArr[5]);
                if (GameLabelObj)
                    Destroy(GameLabelObj);
                if (LevelPObj[0])
                    Destroy(LevelPObj[0]);
                if (LevelPObj[1])
                    Destroy(LevelPObj[1]);
            }
            else if (GameLoose || GameWin) {
                GamePaused = false;
                blacken = 0;
                if (BlackedObj)
                    Destroy(BlackedObj);
                if (WindowObj)
                    Destroy(WindowObj);
                if (AnimObjArr[3])
                    Destroy(AnimObjArr[3]);
                if (AnimObjArr[4])
                    Destroy(AnimObjArr[4]);
                if (AnimObjArr[5])
                    Destroy(AnimObjArr[5]);
                if (GameLabelObj)
                    Destroy(GameLabelObj);
                if (LevelPObj[0])
                    Destroy(LevelPObj[0]);
                if (LevelPObj[1])
                    Destroy(LevelPObj[1]);
                SceneManager.LoadScene("SampleScene");
            }
            else {
                Variables.Scene = "Menu";
                SceneManager.LoadScene("Menu");
            }
            audioSource.clip = audioClick;
            if (PlayerPrefs.GetString("Volume") == "ON")
                audioSource.Play();
        }
        if (Input.touchCount > 0) {
            // No new touch is read while a swap is animating.
            if (!thereIsSwap) {
                // Window buttons 3 to 5 are hit-tested against a square whose half-width is the
                // sprite's pixel width / 200, so a 230-pixel-wide sprite gives 1.15 units on each
                // side of its centre. A hit starts the press animation, and the action runs when
                // that ends.
                if (Input.GetTouch(0).phase == TouchPhase.Began && (GamePaused || GameLoose || GameWin) || RewardedWindow) {
                    FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    for (int i = 3; i < 6; i++) {
                        if (AnimObjArr[i] != null) {
                            float halfWidth = (AnimObjArr[i].GetComponent<SpriteRenderer>().sprite.rect.width) / 200;
                            if (Mathf.Abs(FirstPos.x - AnimObjArr[i].gameObject.transform.position.x) <= halfWidth) {
                                if (Mathf.Abs(FirstPos.y - AnimObjArr[i].gameObject.transform.position.y) <= halfWidth) {
                                    ClickAnimation[i] = 1;
                                    audioSource.clip = audioClick;
                                    if (PlayerPrefs.GetString("Volume") == "ON")
                                        audioSource.Play();
                                }
                            }
                        }
                    }
                }
                // In play, a touch within 1.15 units of a HUD button 0 to 2 on both axes starts
                // its press animation, and a raycast reads the touched cell's slot from its name
                // into FirRect.
                if (Input.GetTouch(0).phase == TouchPhase.Began && !GamePaused && !GameLoose && !GameWin && !RewardedWindow) {
                    FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                    for (int j = 0; j < 3; j++) {
                        if (Mathf.Abs(FirstPos.x - AnimObjArr[j].gameObject.transform.position.x) <= 1.15 &&
                            Mathf.Abs(FirstPos.y - AnimObjArr[j].gameObject.transform.position.y) <= 1.15) {
                            ClickAnimation[j] = 1;
                            audioSource.clip = audioClick;
                            if (PlayerPrefs.GetString("Volume") == "ON")
                                audioSource.Play();
                        }
                    }
                    FirstPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    RaycastHit2D hit = Physics2D.Raycast(FirstPos, Camera.main.transform.forward);
                    if (hit.collider != null) {
                        int tX = -1;
                        int tY = -1;
                        GameObject touchedObject = hit.transform.gameObject;
                        // Names are "Rect,column,row,colour" or "player,column,row", so fields 1
                        // and 2 are the slot in both.
                        string[] nameFields = touchedObject.name.Split(',');
                        tX = int.Parse(nameFields[1]);
                        tY = int.Parse(nameFields[2]);
                        FirRect.Set(tX, tY);
                    }
                }
                // While dragging, the highlight jumps to the first cell within 1.1 units of the
                // finger, and setting i and j to their limits ends both loops; a finger off the
                // board leaves the highlight as it was.
                if (Input.GetTouch(0).phase == TouchPhase.Moved && !GamePaused && !GameLoose && !GameWin && !RewardedWindow) {
                    Vector2 tpos;
                    for (int i = 0; i < BoardW; i++) {
                        for (int j = 0; j < BoardH; j++) {
                            tpos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                            if (allRects[i, j] != null) {
                                if (Mathf.Abs(tpos.x - allRects[i, j].transform.position.x) <= 1.1f &&
                                    Mathf.Abs(tpos.y - allRects[i, j].transform.position.y) <= 1.1f) {
                                    MarkedObj.transform.position = new Vector3(allRects[i, j].transform.position.x,
                                        allRects[i, j].transform.position.y, -2f);
                                    renderer.enabled = true;
                                    i = BoardW;
                                    j = BoardH;
                                }
                            }
                        }
                    }
                }
                // On release, the swipe from the touch-down point picks the target cell around
                // PlayerPos by its angle.
                if (Input.GetTouch(0).phase == TouchPhase.Ended && !GamePaused && !GameLoose && !GameWin && !RewardedWindow) {
                    renderer.enabled = false;
                    Vector2 touchP = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    SeconedPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    direction = SeconedPos - FirstPos;
                    // A purely vertical swipe gets dx = 0.01 so the division works; dy / 0.01 then
                    // gives an angle close to plus or minus 90 degrees, handled in the dx >= 0
                    // branches.
                    if (direction.x == 0) {
                        direction.x = .01f;
                    }
                    // Atan returns -90 to 90 degrees in radians, folding left and right swipes
                    // together, so each 45-degree sector uses the sign of dx to pick the side.
                    // Screen y points up while rows count down, so an up-right swipe targets row -
                    // 1; a down-left swipe with dx = -1 and dy = -1 gives 45 degrees with dx < 0
                    // and targets (x - 1, y + 1).
                    float angle = Mathf.Atan(direction.y / direction.x);
                    if ((angle >= 0 && angle <= 22.5f * Mathf.PI / 180) || (angle <= 0 && angle >= -22.5f * Mathf.PI / 180)) {
                        if (direction.x >= 0) {
                            // Each target is set only while it stays inside 6 columns and BoardH
                            // rows; otherwise SecRect is left unchanged.
                            if (PlayerPos.x + 1 <= 5 && PlayerPos.y >= 0) {
                                SecRect.Set(PlayerPos.x + 1, PlayerPos.y);
                            }
                        }
                        else {
                            if (PlayerPos.x - 1 >= 0 && PlayerPos.y >= 0) {
                                SecRect.Set(PlayerPos.x - 1, PlayerPos.y);
                            }
                        }
                    }
                    if (angle > 22.5f * Mathf.PI / 180 && angle <= 67.5f * Mathf.PI / 180) {
                        if (direction.x >= 0) {
                            if (PlayerPos.x + 1 <= 5 && PlayerPos.y - 1 >= 0) {
                                SecRect.Set(PlayerPos.x + 1, PlayerPos.y - 1);
                            }
                        }
                        else {
                            if (PlayerPos.x - 1 >= 0 && PlayerPos.y + 1 <= BoardH - 1) {
                                SecRect.Set(PlayerPos.x - 1, PlayerPos.y + 1);
                            }
                        }
                    }
                    if (angle > 67.5f * Mathf.PI / 180 && angle <= 90 * Mathf.PI / 180) {
                        if (direction.x >= 0) {
                            if (PlayerPos.x <= 5 && PlayerPos.y - 1 >= 0) {
                                SecRect.Set(PlayerPos.x, PlayerPos.y - 1);
                            }
                        }
                        else {
                            if (PlayerPos.x <= 5 && PlayerPos.y + 1 <= BoardH - 1) {
                                SecRect.Set(PlayerPos.x, PlayerPos.y + 1);
                            }
                        }
                    }
                    if (angle < -22.5f * Mathf.PI / 180 && angle >= -67.5f * Mathf.PI / 180) {
                        if (direction.x >= 0) {
                            if (PlayerPos.x + 1 <= 5 && PlayerPos.y + 1 <= BoardH - 1) {
                                SecRect.Set(PlayerPos.x + 1, PlayerPos.y + 1);
                            }
                        }
                        else {
                            if (PlayerPos.x - 1 >= 0 && PlayerPos.y - 1 >= 0) {
                                SecRect.Set(PlayerPos.x - 1, PlayerPos.y - 1);
                            }
                        }
                    }
                    if (angle < -67.5f * Mathf.PI / 180 && angle >= -90 * Mathf.PI / 180) {
                        if (direction.x >= 0) {
                            if (PlayerPos.x <= 5 && PlayerPos.y + 1 <= BoardH - 1) {
                                SecRect.Set(PlayerPos.x, PlayerPos.y + 1);
                            }
                        }
                        else {
                            if (PlayerPos.x >= 0 && PlayerPos.y - 1 >= 0) {
                                SecRect.Set(PlayerPos.x, PlayerPos.y - 1);
                            }
                        }
                    }
                    // The cell under the release point overrides the angle result when its slot is
                    // within one column and one row of FirRect, so dragging onto a tile picks that
                    // tile.
                    RaycastHit2D hit = Physics2D.Raycast(touchP, Camera.main.transform.forward);
                    if (hit.collider != null) {
                        int tX = -1;
                        int tY = -1;
                        GameObject touchedObject = hit.transform.gameObject;
                        string[] nameFields = touchedObject.name.Split(',');
                        tX = int.Parse(nameFields[1]);
                        tY = int.Parse(nameFields[2]);
                        if (Mathf.Abs(tX - FirRect.x) <= 1 && Mathf.Abs(tY - FirRect.y) <= 1)
                            SecRect.Set(tX, tY);
                    }
                    // Each of these checks clears the selection when the move is not allowed: no
                    // cell was picked, the cell is blocked, neither cell holds the player, the cells
                    // are not adjacent, or the points are too low. The first that refuses skips the
                    // rest, so none of them indexes with -1. The final check below then stops the swap.
                    if (FirRect.x == -1 || SecRect.x == -1 || Blocks[(int)FirRect.x, (int)FirRect.y] != null || Blocks[(int)SecRect.x, (int)SecRect.y] != null) {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        SwapWithPlayer = false;
                        thereIsSwap = false;
                    }
                    else if (Matrix[(int)FirRect.x, (int)FirRect.y] != PlayerPos && Matrix[(int)SecRect.x, (int)SecRect.y] != PlayerPos) {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        SwapWithPlayer = false;
                    }
                    else if (!CheckLegalLocation(FirRect, SecRect)) {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        SwapWithPlayer = false;
                        thereIsSwap = false;
                    }
                    else if (Points < MovementPoints(FirRect, SecRect)) {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        SwapWithPlayer = false;
                        thereIsSwap = false;
                    }
                    // A refused move leaves SecRect at -1 and ends here; a release on the touched
                    // cell itself, where SecRect equals FirRect, reaches the last branch and is
                    // dropped too.
                    if (SecRect.x == -1 && SecRect.y == -1) {
                        FirRect.Set(-1, -1);
                        SwapWithPlayer = false;
                    }
                    else if (SecRect != FirRect) {
                        {
                            if (!thereIsSwap) {
                                int color = -1;
                                // The side that is not the player gives the collected colour: the
                                // last character of its name minus 48, the code of '0', is the
                                // colour index, so '3' gives 3 for green.
                                if (FirRect != PlayerPosMatrix) {
                                    fir = allRects[(int)FirRect.x, (int)FirRect.y].transform.position;
                                    string s = allRects[(int)FirRect.x, (int)FirRect.y].gameObject.name;
                                    color = s[s.Length - 1] - 48;
                                }
                                else {
                                    // On the player's side, PlayerPos moves to the other cell's
                                    // position before Matrix is swapped, and the cost is paid here
                                    // together with a floating label.
                                    fir = Player.transform.position;
                                    PlayerPos = Matrix[(int)SecRect.x, (int)SecRect.y];
                                    SwapWithPlayer = true;
                                    SwapingFinished = false;
                                    // The label shows the cost's tens and units after a minus
                                    // sign, 1 and 5 for 15, and each part is destroyed after one
                                    // second.
                                    if (Points >= MovementPoints(FirRect, SecRect)) {
                                        int sub = MovementPoints(FirRect, SecRect);
                                        Points -= sub;
                                        UpdatePoints();

                                        ObjectSub1 =GameObject.Instantiate(NumbersDis[GetNumObject(0, sub)]
                                            , new Vector3(1.1f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub1.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        ObjectSub2 =GameObject.Instantiate(NumbersDis[GetNumObject(1, sub)]
                                            , new Vector3(.4f , ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub2.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        ObjectSub3 =GameObject.Instantiate(Subtract, new Vector3(-.3f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub3.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        Destroy(ObjectSub1, 1f);
                                        Destroy(ObjectSub2, 1f);
                                        Destroy(ObjectSub3, 1f);
                                        ThereIsSub = true;
                                    }
                                }
                                // When the player is the second cell, the same steps run with the
                                // roles exchanged.
                                if (SecRect != PlayerPosMatrix) {
                                    sec = allRects[(int)SecRect.x, (int)SecRect.y].transform.position;
                                    string s = allRects[(int)SecRect.x, (int)SecRect.y].gameObject.name;
                                    color = s[s.Length - 1] - 48;
                                }
                                else {
                                    sec = Player.transform.position;
                                    PlayerPos = Matrix[(int)FirRect.x, (int)FirRect.y];
                                    SwapingFinished = false;

                                    if (Points >= MovementPoints(FirRect, SecRect)) {
                                        int sub = MovementPoints(FirRect, SecRect);
                                        Points -= sub;
                                        UpdatePoints();

                                        ObjectSub1 = GameObject.Instantiate(NumbersDis[GetNumObject(0, sub)]
                                          , new Vector3(1.1f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub1.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        ObjectSub2 = GameObject.Instantiate(NumbersDis[GetNumObject(1, sub)]
                                            , new Vector3(.4f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub2.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        ObjectSub3 = GameObject.Instantiate(Subtract, new Vector3(-.3f, ResolutionRecord.SubPointsLocY, -2.5f), Quaternion.identity);
                                        ObjectSub3.gameObject.transform.localScale += new Vector3(.1f, .1f, 0);
                                        Destroy(ObjectSub1, 1f);
                                        Destroy(ObjectSub2, 1f);
                                        Destroy(ObjectSub3, 1f);
                                        ThereIsSub = true;
                                    }
                                }
                                   
                                // Only a colour still needed is counted down; a tile whose colour
                                // is already at 0, or unused at -1, moves without changing any
                                // count.
                                if (RemainingColors[color] > 0) {
                                    RemainingColors[color]--;
                                    UpdateRemainingColors(color);
                                }
                            }
                            // thereIsSwap starts the animation, and SwapTwo exchanges the two
                            // Matrix positions at once, so checks for later moves see the new
                            // layout.
                            thereIsSwap = true;
                            SwapTwo(FirRect, SecRect);
                            audioSource.clip = audioSwipe;
                            if (PlayerPrefs.GetString("Volume") == "ON")
                                audioSource.Play();
                        }
                    }
                    else {
                        FirRect.Set(-1, -1);
                        SecRect.Set(-1, -1);
                        fir = Vector3.zero;
                        sec = Vector3.zero;
                    }
                }
                // returnGameSoundPause is 1 while any window is open and 0 during play; it is
                // refreshed only on frames that have a touch.
                if (GamePaused || GameLoose || GameWin || RewardedWindow)
                    Variables.returnGameSoundPause = 1;
                else
                    Variables.returnGameSoundPause = 0;
            }
        }
        // The floating label drops 0.1 units a frame until Sub runs out, and Sub is then reset to
        // 1 for the next label.
        if (ThereIsSub) {
            if (Sub > 0) {
                ObjectSub1.gameObject.transform.localPosition -= new Vector3(0, .1f, 0);
                ObjectSub2.gameObject.transform.localPosition -= new Vector3(0, .1f, 0);
                ObjectSub3.gameObject.transform.localPosition -= new Vector3(0, .1f, 0);
                Sub -= 0.1f;
            }
            else {
                Sub = 1f;
                ThereIsSub = false;
            }
        }

        // Press animation: the button shrinks by 0.02 a frame for about five frames, then grows
        // back by the same number of steps, and ClickAnimation becomes 2 so the action block
        // further down runs it. Float steps of 0.1 from 0.5 decide the exact frame on which each
        // half ends.
        for (int i = 0; i < 6; i++) {
            if (ClickAnimation[i] == 1 && AnimObjArr[i]) {
                if (!reverse[i]) {
                    AnimObjArr[i].gameObject.transform.localScale -= new Vector3(.02f, .02f, 0);
                    ClickAn[i] -= 0.1f;
                }
                if (ClickAn[i] <= 0) {
                    reverse[i] = true;
                    ClickAn[i] = .5f;
                }
                if (reverse[i]) {
                    AnimObjArr[i].gameObject.transform.localScale += new Vector3(.02f, .02f, 0);
                    ClickAn[i] -= 0.1f;
                    if (ClickAn[i] <= 0) {
                        reverse[i] = false;
                        ClickAnimation[i] = 2;
                        ClickAn[i] = .5f;
                    }
                }
            }
        }
        // Win handling runs once, because of FirstWin, and only after the last swap has stopped
        // moving. It raises the ad counters, replaces any open window with the win window
        // (Restart, Next and Levels in AnimObjArr[3..5]) and, for built-in levels, saves progress.
        if (GameWin && FirstWin && SwapingFinished) {
            Variables.AdsLevelWin++;
            Variables.VeryMuch++;
            if (PlayerPrefs.GetString("Volume") == "ON") {
                audioSource.clip = audioLevelUp;
                audioSource.Play();
            }
            FirstWin = false;
            if (BlackedObj)
                Destroy(BlackedObj);
            if (WindowObj)
                Destroy(WindowObj);
            if (AnimObjArr[3])
                Destroy(AnimObjArr[3]);
            if (AnimObjArr[4])
                Destroy(AnimObjArr[4]);
            if (AnimObjArr[5])
                Destroy(AnimObjArr[5]);
            if (LevelPObj[0])
                Destroy(LevelPObj[0]);
            if (LevelPObj[1])
                Destroy(LevelPObj[1]);
            if (GameLabelObj)
                Destroy(GameLabelObj);
            GameLabelObj = Instantiate(LevelUp, new Vector3(0, 3.5f, -5), Quaternion.identity);
            AnimObjArr[3] = Instantiate(RestartP, new Vector3(3.5f, -0.25f, -5), Quaternion.identity);
            AnimObjArr[4] = Instantiate(Next, new Vector3(0, -0.25f, -5), Quaternion.identity);
            AnimObjArr[5] = Instantiate(Levels, new Vector3(-3.5f, -0.25f, -5), Quaternion.identity);
            BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4), Quaternion.identity);
            WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);
            BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);

            int stage = Variables.Stage;

            // Progress: stage 1 counts up to 12 saved levels and stages 2 and 3 up to 14. Below
            // that, the saved level becomes the larger of the next level and the saved one, so
            // replaying level 3 with 7 saved keeps 7; at the limit the next stage is unlocked at
            // level 1, or on stage 3 the game is marked completed.
            int val = PlayerPrefs.GetInt("S" + stage + "level");
            if (!Variables.RandomStage) {
                if (stage == 1) {
                    if (val < 12)
                        PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                    else {
                        if (PlayerPrefs.GetString("Stage" + (stage + 1)) == "locked") {
                            PlayerPrefs.SetString("Stage" + (stage + 1), "unlocked");
                            PlayerPrefs.SetInt("S" + (stage + 1) + "level", 1);
                        }

                        // CurLev starts with its stage digit; once stage 1 is done, a CurLev still
                        // on stage 1 moves to stage 2, and the check after it refreshes the level
                        // number while CurLev remains on this stage.
                        if (PlayerPrefs.GetString("CurLev")[0] == '1')
                            PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));
                    }
                    if (PlayerPrefs.GetString("CurLev")[0] == '1')
                        PlayerPrefs.SetString("CurLev", "1," + PlayerPrefs.GetInt("S1level"));

                    PlayerPrefs.Save();
                }
                else if (stage == 2) {
                    if (val < 14)
                        PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                    else {
                        if (PlayerPrefs.GetString("Stage" + (stage + 1)) == "locked") {
                            PlayerPrefs.SetString("Stage" + (stage + 1), "unlocked");
                            PlayerPrefs.SetInt("S" + (stage + 1) + "level", 1);
                        }

                        if (PlayerPrefs.GetString("CurLev")[0] == '2')
                            PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));
                    }
                    if (PlayerPrefs.GetString("CurLev")[0] == '2')
                        PlayerPrefs.SetString("CurLev", "2," + PlayerPrefs.GetInt("S2level"));

                    PlayerPrefs.Save();
                }
                else {
                    if (val < 14)
                        PlayerPrefs.SetInt("S" + stage + "level", Mathf.Max(Variables.StageLv + 1, val));
                    else {
                        PlayerPrefs.SetString("Completed", "YES");
                    }
                    if (PlayerPrefs.GetString("CurLev")[0] == '3')
                        PlayerPrefs.SetString("CurLev", "3," + PlayerPrefs.GetInt("S3level"));

                    PlayerPrefs.Save();
                }
            }
        }

        // Loss handling likewise runs once and after the swap finishes; the loss window has only
        // Restart and Levels, and AnimObjArr[4] is null so no Next button can be hit.
        if (GameLoose && FirstLoose && SwapingFinished) {
            if (PlayerPrefs.GetString("Volume") == "ON") {
                audioSource.clip = audioFailed;
                audioSource.Play();
            }
            FirstLoose = false;
            if (BlackedObj)
                Destroy(BlackedObj);
            if (WindowObj)
                Destroy(WindowObj);
            if (AnimObjArr[3])
                Destroy(AnimObjArr[3]);
            if (AnimObjArr[4])
                Destroy(AnimObjArr[4]);
            if (AnimObjArr[5])
                Destroy(AnimObjArr[5]);
            if (LevelPObj[0])
                Destroy(LevelPObj[0]);
            if (LevelPObj[1])
                Destroy(LevelPObj[1]);
            if (GameLabelObj)
                Destroy(GameLabelObj);
            GameLabelObj = Instantiate(Failed, new Vector3(0, 3.5f, -5), Quaternion.identity);
            AnimObjArr[3] = Instantiate(RestartP, new Vector3(1.5f, -0.25f, -5), Quaternion.identity);
            AnimObjArr[4] = null;
            AnimObjArr[5] = Instantiate(Levels, new Vector3(-1.5f, -0.25f, -5), Quaternion.identity);
            BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4), Quaternion.identity);
            WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);
            BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
        }

        // The overlay fades in by 0.1 alpha a frame, about ten frames to full, and only after any
        // swap has finished.
        if (GamePaused || GameLoose || GameWin || RewardedWindow) {
            if (SwapingFinished) {
                if (blacken < 1)
                    blacken += 0.1f;
                BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
                Variables.GameSoundPause = 1;
            }
        }
        // Actions of buttons whose press animation has ended. Indexes 0 to 2 are the HUD buttons;
        // 3 to 5 are the window buttons, whose action depends on which window is shown.
        for (int i = 0; i < 6; i++) {
            if (ClickAnimation[i] == 2) {
                // HUD Restart counts toward the restart ad and reloads the scene; a random board
                // comes back unchanged because Variables.RandomLevel is kept.
                if (i == 1) {
                    Variables.AdsLevelRestart++;
                    Variables.VeryMuch++;
                    SceneManager.LoadScene("SampleScene");
                }
                // Pause opens the pause window with the level number: two digits 2 units apart for
                // levels 10 and up, one centred digit below that.
                if (i == 0) {
                    ClickAnimation[i] = 0;
                    GamePaused = true;
                    if (BlackedObj)
                        Destroy(BlackedObj);
                    if (WindowObj)
                        Destroy(WindowObj);
                    if (AnimObjArr[3])
                        Destroy(AnimObjArr[3]);
                    if (AnimObjArr[4])
                        Destroy(AnimObjArr[4]);
                    if (AnimObjArr[5])
                        Destroy(AnimObjArr[5]);
                    if (LevelPObj[0])
                        Destroy(LevelPObj[0]);
                    if (LevelPObj[1])
                        Destroy(LevelPObj[1]);
                    if (GameLabelObj)
                        Destroy(GameLabelObj);
                    GameLabelObj = Instantiate(GamePause, new Vector3(0, 5.5f, -5), Quaternion.identity);
                    AnimObjArr[3] = Instantiate(RestartP, new Vector3(3.5f, -0.25f, -5), Quaternion.identity);
                    AnimObjArr[4] = Instantiate(Play, new Vector3(0, -1f, -5), Quaternion.identity);
                    AnimObjArr[5] = Instantiate(Levels, new Vector3(-3.5f, -0.25f, -5), Quaternion.identity);
                    BlackedObj = Instantiate(Blacked, new Vector3(0, 0, -4), Quaternion.identity);
                    WindowObj = Instantiate(Window, new Vector3(0, 3, -4.5f), Quaternion.identity);
                    BlackedObj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, blacken);
                    if (Mission > 9) {
                        LevelPObj[0] = Instantiate(LevelP[GetNumObject(0,Mission)], new Vector3(1f, 3, -5), Quaternion.identity);
                        LevelPObj[1] = Instantiate(LevelP[GetNumObject(1,Mission)], new Vector3(-1f, 3, -5), Quaternion.identity);
                    }
                    else {  
                        LevelPObj[0] = Instantiate(LevelP[GetNumObject(0,Mission)], new Vector3(0f, 3, -5), Quaternion.identity);
                        LevelPObj[1] = null;
                    }
                }
                // Solution closes any window, opens the hint flow and sets DoSolve, which the hint
                // block at the end of this Update handles in the same frame.
                if (i == 2) {
                    RewardedWindow = true;
                    ClickAnimation[i] = 0;
                    if (BlackedObj)
                        Destroy(BlackedObj);
                    if (WindowObj)
                        Destroy(WindowObj);
                    if (AnimObjArr[3])
                        Destroy(AnimObjArr[3]);
                    if (AnimObjArr[4])
                        Destroy(AnimObjArr[4]);
                    if (AnimObjArr[5])
                        Destroy(AnimObjArr[5]);
                    if (LevelPObj[0])
                        Destroy(LevelPObj[0]);
                    if (LevelPObj[1])
                        Destroy(LevelPObj[1]);
                    if (GameLabelObj)
                        Destroy(GameLabelObj);
                    Variables.DoSolve = true;
                }
                // Window Restart reloads the level, except in the hint flow, where it only closes
                // the window.
                if (i == 3) {
                    ClickAnimation[i] = 0;
                    if (!RewardedWindow) {
                        Variables.AdsLevelRestart++;
                        Variables.VeryMuch++;
                        SceneManager.LoadScene("SampleScene");
                    }
                    else {
                        ClickAnimation[i] = 0;
                        blacken = 0;
                        if (BlackedObj)
                            Destroy(BlackedObj);
                        if (WindowObj)
                            Destroy(WindowObj);
                        if (AnimObjArr[3])
                            Destroy(AnimObjArr[3]);
                        if (AnimObjArr[4])
                            Destroy(AnimObjArr[4]);
                        if (AnimObjArr[5])
                            Destroy(AnimObjArr[5]);
                        if (GameLabelObj)
                            Destroy(GameLabelObj);
                        if (LevelPObj[0])
                            Destroy(LevelPObj[0]);
                        if (LevelPObj[1])
                            Destroy(LevelPObj[1]);
                        RewardedWindow = false;
                    }
                }

                // Window Play or Next: it resumes from a pause; after a win it loads the next
                // level, the scene Stage66 or Stage76 after the last level of stage 1 or 2, or
                // reloads after the last level of stage 3, and a random win clears RandomLevel so
                // the reload builds a new board. In the hint flow it sets ReqVideo when the saved
                // rewarded count is above 0, and otherwise stores the current time the first time
                // that count is found empty.
                if (i == 4) {
                    ClickAnimation[i] = 0;
                    if (!RewardedWindow) {
                        if (GamePaused) {
                            GamePaused = false;
                            blacken = 0;
                            if (BlackedObj)
                                Destroy(BlackedObj);
                            if (WindowObj)
                                Destroy(WindowObj);
                            if (AnimObjArr[3])
                                Destroy(AnimObjArr[3]);
                            if (AnimObjArr[4])
                                Destroy(AnimObjArr[4]);
                            if (AnimObjArr[5])
                                Destroy(AnimObjArr[5]);
                            if (GameLabelObj)
                                Destroy(GameLabelObj);
                            if (LevelPObj[0])
                                Destroy(LevelPObj[0]);
                            if (LevelPObj[1])
                                Destroy(LevelPObj[1]);
                        }
                        else if (GameWin) {
                            if (Variables.Stage == 1 && Variables.RandomStage) {
                                Variables.RandomLevel = string.Empty;
                                SceneManager.LoadScene("SampleScene");
                            }
                            else if (Variables.Stage == 1 && Variables.StageLv < 12) {
                                Variables.StageLv++;
                                SceneManager.LoadScene("SampleScene");
                            }
                            else if (Variables.Stage == 1 && Variables.StageLv == 12) {
                                Variables.Stage++;
                                Variables.RandomLevel = string.Empty;
                                SceneManager.LoadScene("Stage66");
                            }
                            else if (Variables.Stage == 2 && Variables.StageLv < 14) {
                                Variables.StageLv++;
                                SceneManager.LoadScene("SampleScene");
                            }
                            else if (Variables.Stage == 2) {
                                Variables.Stage++;
                                Variables.RandomLevel = string.Empty;
                                SceneManager.LoadScene("Stage76");
                            }
                            else if (Variables.Stage == 3 && Variables.StageLv < 14) {
                                Variables.StageLv++;
                                SceneManager.LoadScene("SampleScene");
                            }
                            else {
                                //Game Finished
                                SceneManager.LoadScene("SampleScene");
                            }
                        }
                    }
                    else {
                        if (PlayerPrefs.GetInt("RewardedV") > 0) {
                            Variables.ReqVideo = true;
                            RewardedWindow = false;
                        }
                        else if (PlayerPrefs.GetString("FirstNoReward") == "YES") {
                            PlayerPrefs.SetString("LastDate", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            PlayerPrefs.SetString("FirstNoReward", "NO");
                        }
                    }
                }
                // Levels loads the scene Stage56, Stage66 or Stage76 for the current stage, or
                // StageLevels for random play.
                if (i == 5) {
                    if (!Variables.RandomStage) {
                        if (Variables.Stage == 1) {
                            SceneManager.LoadScene("Stage56");
                        }
                        else if (Variables.Stage == 2) {
                            SceneManager.LoadScene("Stage66");
                        }
                        else if(Variables.Stage == 3) {
                            SceneManager.LoadScene("Stage76");
                        }
                    }
                    else
                        SceneManager.LoadScene("StageLevels");
                }
            }
        }

        // Swap animation: both objects move toward each other's starting point at speed units per
        // second, MoveTowards never overshoots, and once both are within 0.1 they are snapped onto
        // their targets, which the completion check below needs because it tests for a distance of
        // exactly 0.
        if (thereIsSwap) {
            // The first swap on the first level of stage 1 removes the tutorial arrows.
            if (Variables.Stage == 1 && Variables.StageLv == 1) {
                if (Arrow15Obj)
                    Destroy(Arrow15Obj);
                if (ArrowDownObj)
                    Destroy(ArrowDownObj);
                if (ArrowRightObj)
                    Destroy(ArrowRightObj);
            }
            if (SwapWithPlayer) {
                if (FirRect == PlayerPosMatrix) {
                    Player.transform.position = Vector3.MoveTowards(Player.transform.position, sec, Time.deltaTime * speed);
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x,
                        (int)SecRect.y].transform.position, fir, Time.deltaTime * speed);
                    if (Numbers[(int)SecRect.x, (int)SecRect.y] != null) {
                        Numbers[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x,
                        (int)SecRect.y].transform.position, fir, Time.deltaTime * speed);
                    }
                }
                else {
                    Player.transform.position = Vector3.MoveTowards(Player.transform.position, fir, Time.deltaTime * speed);
                    allRects[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x,
                        (int)FirRect.y].transform.position, sec, Time.deltaTime * speed);
                    if (Numbers[(int)FirRect.x, (int)FirRect.y] != null) {
                        Numbers[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x,
                        (int)FirRect.y].transform.position, sec, Time.deltaTime * speed);
                    }
                }
                if (FirRect == PlayerPosMatrix) {
                    if (Vector3.Distance(Player.transform.position, sec) < 0.1 && Vector3.Distance(allRects[(int)SecRect.x,
                      (int)SecRect.y].transform.position, fir) < 0.1) {
                        Player.transform.position = sec;
                        allRects[(int)SecRect.x, (int)SecRect.y].transform.position = fir;
                        if (Numbers[(int)SecRect.x, (int)SecRect.y] != null) {
                            Numbers[(int)SecRect.x, (int)SecRect.y].transform.position = fir;
                        }
                    }
                }
                else {
                    if (Vector3.Distance(Player.transform.position, fir) < 0.1 && Vector3.Distance(allRects[(int)FirRect.x,
                      (int)FirRect.y].transform.position, sec) < 0.1) {
                        Player.transform.position = fir;
                        allRects[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                        if (Numbers[(int)FirRect.x, (int)FirRect.y] != null) {
                            Numbers[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                        }
                    }
                }
            }
            else {
                allRects[(int)FirRect.x, (int)FirRect.y].transform.position = Vector3.MoveTowards(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec,
                                        Time.deltaTime * speed);

                allRects[(int)SecRect.x, (int)SecRect.y].transform.position = Vector3.MoveTowards(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir,
                                        Time.deltaTime * speed);
                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) < 0.1 &&
                    Vector3.Distance(allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) < 0.1) {
                    allRects[(int)FirRect.x, (int)FirRect.y].transform.position = sec;
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position = fir;
                }
            }
        }
        // Completion: when both objects sit exactly on their targets, the tile that moved into the
        // player's old cell gets a Blocked marker unless FindBlock finds one at that spot, and the
        // swap state is cleared.
        if (FirRect.x != -1 && FirRect.x != -1 && SecRect.x != -1 && SecRect.x != -1) {
            if (FirRect == PlayerPosMatrix) {
                if (Vector3.Distance(Player.transform.position, sec) == 0 && Vector3.Distance(
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) == 0) {
                    if (!FindBlock(new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x,
                        allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2))) {
                        Blocks[(int)SecRect.x, (int)SecRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x,
                           allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -4), Quaternion.identity);
                    }
                    fir = Vector3.zero;
                    sec = Vector3.zero;
                    thereIsSwap = false;
                    SwapWithPlayer = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                    // CheckIfConstricted runs after the marker is placed, so the new block is
                    // counted.
                    CheckIfConstricted();
                }
            }
            else if (SecRect == PlayerPosMatrix) {
                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) == 0 && Vector3.Distance(
                    Player.transform.position, fir) == 0) {
                    if (!FindBlock(new Vector3(Player.transform.position.x,
                        Player.transform.position.y, -2))) {
                        Blocks[(int)FirRect.x, (int)FirRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)FirRect.x, (int)FirRect.y].transform.position.x,
                           allRects[(int)FirRect.x, (int)FirRect.y].transform.position.y, -4), Quaternion.identity);
                    }
                    fir = Vector3.zero;
                    sec = Vector3.zero;
                    thereIsSwap = false;
                    SwapWithPlayer = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                    CheckIfConstricted();
                }
            }
            else {
                if (Vector3.Distance(allRects[(int)FirRect.x, (int)FirRect.y].transform.position, sec) == 0 && Vector3.Distance(
                    allRects[(int)SecRect.x, (int)SecRect.y].transform.position, fir) == 0) {
                    if (!FindBlock(new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x,
                        allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2))) {
                        Blocks[(int)SecRect.x, (int)SecRect.y] = Instantiate(Blocked, new Vector3(allRects[(int)SecRect.x, (int)SecRect.y].transform.position.x,
                           allRects[(int)SecRect.x, (int)SecRect.y].transform.position.y, -2), Quaternion.identity);
                        Destroy(Numbers[(int)SecRect.x, (int)SecRect.y]);
                    }
                    fir = Vector3.zero;
                    sec = Vector3.zero;
                    thereIsSwap = false;
                    FirRect.Set(-1, -1);
                    SecRect.Set(-1, -1);
                    SwapingFinished = true;
                }
            }
        }


        // Draws a border on each cell of the saved solution, or of the path SolveLevel found for a
        // random board, with cell numbers converted by GetRectFromNum, and uses up one rewarded
        // hint. The count never drops below 0.
        if (Variables.DoSolve) {

            Variables.DoSolve = false;
            string sol = string.Empty;
            Debug.Log("yes1");
            // A random board's hint is the route from SolveLevel, stored last step first; a
            // built-in level uses its saved solution. Both are lists of 1-based cell numbers, and
            // the order does not matter for drawing borders.
            if (Variables.RandomStage)
                sol = LevelSolution.TrimEnd(',');
            else if (Variables.Stage == 1)
                sol = levels.Smissions56[Variables.StageLv - 1];
            else if (Variables.Stage == 2)
                sol = levels.Smissions66[Variables.StageLv - 1];
            else
                sol = levels.Smissions76[Variables.StageLv - 1];
            
            Debug.Log("sol = " + sol);
            string[] splitSol = sol.Split(',');
            // Borders of an earlier hint are destroyed first so hints do not pile up.
            for (int i = 0; i < SolutionBorders.Length; i++) {
                if (SolutionBorders[i])
                    Destroy(SolutionBorders[i]);
            }

            SolutionBorders = new GameObject[splitSol.Length];
            float x = ResolutionRecord.RectLocX;

            float y = ResolutionRecord.RectLocY;

            float distX = 2.25106f;
            float distY = 2.327f;

            // Same layout as InitializeStage, so each border lands on its cell: cell 8 is column
            // 1, row 1, at (x + 2.25106, y - 2.327).
            if (Variables.Stage == 3) {
                if (Variables.AspectRatio == .5625f || (Variables.AspectRatio <= .6f && Variables.AspectRatio >= .5454545454545454)) {
                    y += (.68f);
                }
            }
            if (Variables.Stage == 3 && Variables.AspectRatio < 0.5454545454545454) {
                y += 2.12695f;
            }
            for (int i = 0; i < splitSol.Length; i++) {
                Vector2 pos = GetRectFromNum(int.Parse(splitSol[i]));
                Vector2 cellPos = new Vector2(x + (pos.x * distX), y - (pos.y * distY));
                SolutionBorders[i] = Instantiate(SwipeBorder, new Vector3(cellPos.x, cellPos.y, -3.5f), Quaternion.identity);
                Debug.Log("Tip "+i);
            }
            Debug.Log("yes last");
            // One rewarded hint is used up, never going below 0, and CloseRewarded closes the hint
            // flow in the block below during this same frame.
            PlayerPrefs.SetInt("RewardedV", Math.Max(PlayerPrefs.GetInt("RewardedV") - 1, 0));
            PlayerPrefs.Save();
            Variables.CloseRewarded = true;
        }
        // Closes the hint flow: clears the window objects and resets the overlay alpha.
        if (Variables.CloseRewarded) {
            Variables.CloseRewarded = false;
            blacken = 0;
            if (BlackedObj)
                Destroy(BlackedObj);
            if (WindowObj)
                Destroy(WindowObj);
            if (AnimObjArr[3])
                Destroy(AnimObjArr[3]);
            if (AnimObjArr[4])
                Destroy(AnimObjArr[4]);   
            if (GameLabelObj)
                Destroy(GameLabelObj);
            RewardedWindow = false;
        }

    }

    /// <summary>
    /// Compares the positions held in Matrix for two slots and allows the move when they are at
    /// most one column and one row apart, diagonals included: (2, 3) to (3, 4) passes, (2, 3) to
    /// (4, 3) fails.
    /// </summary>
    private bool CheckLegalLocation(Vector2 fir, Vector2 sec) {
        Vector2 sel = Matrix[(int)fir.x, (int)fir.y];
        Vector2 end = Matrix[(int)sec.x, (int)sec.y];
        if (Mathf.Abs(sel.x - end.x) > 1 || Mathf.Abs(sel.y - end.y) > 1) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Cost of a move between the positions of two slots: 10 when they share a row or column, 15
    /// when both differ. It charges the same as GetPoints, which the solver uses for random
    /// budgets.
    /// </summary>
    private int MovementPoints(Vector2 fir, Vector2 sec) {
        Vector2 sel = Matrix[(int)fir.x, (int)fir.y];
        Vector2 end = Matrix[(int)sec.x, (int)sec.y];
        if (Mathf.Abs(sel.x - end.x) + Mathf.Abs(sel.y - end.y) > 1) {
            return 15;
        }
        return 10;
    }
    /// <summary>
    /// Looks for a Blocked marker whose position equals pos under Unity's Vector3 equality, which
    /// allows differences below about 0.00001; z has to match as well.
    /// </summary>
    private bool FindBlock(Vector3 pos) {
        for (int i = 0; i < BoardW; i++) {
            for (int j = 0; j < BoardH; j++) {
                if (Blocks[i,j] != null && Blocks[i,j].gameObject.transform.position == pos) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Exchanges the positions held for two slots. Vector2 is a struct, so temp is an independent
    /// copy, and Set on an array element changes the stored element itself.
    /// </summary>
    private void SwapTwo(Vector2 a, Vector2 b) {
        Vector2 temp = new Vector2();
        temp = Matrix[(int)a.x, (int)a.y];
        Matrix[(int)a.x, (int)a.y].Set(Matrix[(int)b.x, (int)b.y].x, Matrix[(int)b.x, (int)b.y].y);
        Matrix[(int)b.x, (int)b.y].Set(temp.x, temp.y);
    }
}
