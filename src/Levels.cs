/*
 * Holds the built-in level data as comma-separated strings. The constructor fills every array.
 * Each grid array (missions56, missions66, missions76, missions56V2) stores grid tokens that
 * include one Player token, followed by seven integers. The first three grid arrays each have an
 * S-prefixed partner of the same length, and the partner's integers line up with it index by
 * index. Nothing in this class parses the strings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels
{
    /// <summary>
    /// This string has 30 tokens with Player first and no trailing integers. The constructor leaves
    /// it unchanged.
    /// </summary>
    public string mission56_1 = "Player,G,Y,B,G,P,G,R,B,G,P,Y,Y,B,R,P,Y,B,B,G,P,R,B,R,G,P,Y,B,R,P";
    /// <summary>
    /// Entry 0, for instance, has 30 grid tokens (Player plus 29 letters) followed by
    /// 2,1,2,2,2,-1,90.
    /// </summary>
    public string[] missions56 = new string[12];
    /// <summary>
    /// This array uses the same 30-token grid plus seven integers as missions56. Its sixth integer
    /// is 0, where missions56 entries have -1 or 1.
    /// </summary>
    public string[] missions56V2 = new string[12];
    /// <summary>
    /// Entry 0 has 36 grid tokens followed by seven integers. Entry 0 of missions76 has 42.
    /// </summary>
    public string[] missions66 = new string[14];
    public string[] missions76 = new string[14];
    /// <summary>
    /// Entry k goes with missions56[k]. Its values stay within 1 to 30, the partner's grid token
    /// count. The number of values equals the sum of the partner's first six trailing integers with
    /// -1 left out. For example, missions56[0] gives 2+1+2+2+2 = 9, and entry 0 lists nine values.
    /// Likewise missions56[9] gives 2+1+1+2+1+1 = 8, and entry 9 lists eight.
    /// </summary>
    public string[] Smissions56 = new string[12];
    /// <summary>
    /// Values stay within 1 to 36. Entry 0 lists eight values, which matches missions66[0]'s
    /// 2+1+2+1+1+1 = 8.
    /// </summary>
    public string[] Smissions66 = new string[14];
    /// <summary>
    /// Values stay within 1 to 42. Entry 13 lists thirteen values, matching missions76[13]'s
    /// 1+1+4+3+2+2 = 13.
    /// </summary>
    public string[] Smissions76 = new string[14];

    /// <summary>
    /// Starts at 1, and nothing in this class changes it.
    /// </summary>
    public int CurrentLevel = 1;
    /// <summary>
    /// Field initializers run before this body, so every array already has its fixed length here.
    /// Adding an entry past index 11 or 13 means raising the matching new string[] size first, or
    /// the assignment throws IndexOutOfRangeException.
    /// </summary>
    public Levels()
    {

        missions56[0] = "Player,Y,R,B,P,P,G,P,Y,G,P,Y,Y,P,Y,G,G,G,R,B,P,Y,P,R,Y,Y,B,B,R,Y,2,1,2,2,2,-1,90";
        missions56[1] = "Player,G,Y,Y,Y,Y,R,R,G,R,G,B,G,B,G,G,G,P,G,G,P,G,B,P,Y,B,Y,R,G,R,2,2,2,1,2,-1,100";
        missions56[2] = "Player,R,G,G,P,B,P,B,R,R,Y,R,Y,R,G,G,R,R,G,R,G,P,G,B,Y,R,R,B,P,Y,1,3,3,2,2,-1,125";
        missions56[3] = "Player,Y,Y,R,G,B,P,R,P,P,Y,B,Y,R,R,G,R,R,B,Y,R,Y,Y,B,P,G,P,R,R,G,1,3,1,2,2,-1,100";
        missions56[4] = "Player,B,G,R,G,P,Y,Y,Y,R,G,B,B,R,B,Y,G,R,R,Y,B,Y,G,P,P,R,P,B,R,G,1,3,1,2,2,-1,100";
        missions56[5] = "Player,G,P,G,R,R,B,R,G,B,R,Y,R,G,Y,B,B,B,Y,G,R,R,G,P,G,P,G,G,P,G,2,2,2,1,2,-1,105";
        missions56[6] = "Player,G,G,G,P,B,B,R,P,G,B,R,Y,B,B,Y,B,G,G,G,R,B,G,B,B,P,B,G,P,Y,2,1,2,1,2,-1,95";
        missions56[7] = "Player,R,G,B,R,G,P,Y,Y,R,R,B,R,B,R,G,R,Y,R,P,Y,P,G,B,P,Y,G,B,R,G,1,3,1,1,1,-1,85";
        missions56[8] = "Player,Y,P,Y,B,B,R,B,Y,R,B,G,B,Y,G,R,R,R,G,Y,B,B,Y,P,G,P,Y,Y,P,Y,2,2,1,2,2,-1,100";
        // In entries 0 to 8 the sixth integer is -1 and no A token appears. Entries 9 to 11
        // contain A tokens and use 1 instead.
        missions56[9] = "Player,G,A,B,G,Y,P,G,B,P,P,R,A,R,A,A,B,A,B,B,B,A,B,Y,G,Y,B,R,G,A,2,1,1,2,1,1,90";
        missions56[10] = "Player,P,B,G,Y,G,P,G,P,A,Y,P,B,R,G,P,Y,R,A,P,G,R,P,B,G,Y,A,Y,P,B,2,2,1,1,1,1,90";
        missions56[11] = "Player,G,Y,P,G,Y,R,B,G,G,B,B,G,B,G,R,G,P,G,A,B,G,B,P,Y,P,Y,R,A,R,2,1,2,1,2,1,105";
        // Stage 5 ////////////////////////////////////////////////////

        Smissions56[0] = "30,24,18,17,11,5,4,3,2";
        Smissions56[1] = "23,24,18,12,11,4,3,8,7";
        Smissions56[2] = "24,30,29,28,21,20,25,19,13,8,7";
        Smissions56[3] = "30,24,18,12,6,5,10,9,2";
        Smissions56[4] = "30,24,23,28,27,21,14,8,2";
        Smissions56[5] = "24,18,12,11,10,15,8,3,2";
        Smissions56[6] = "30,29,22,21,16,9,8,2";
        Smissions56[7] = "24,23,28,21,14,13,7";
        Smissions56[8] = "19,25,26,21,22,16,10,3,2";
        Smissions56[9] = "24,29,28,21,15,14,8,7";
        Smissions56[10] = "24,18,11,10,15,14,13,7";
        Smissions56[11] = "24,23,28,27,26,25,20,13,7";

        //Stage 6 ///////////////////////////////////////

        missions66[0] = "Player,B,G,G,Y,R,P,R,P,P,B,A,G,B,G,B,P,G,P,Y,B,P,Y,P,A,B,R,P,B,Y,R,P,B,A,P,G,2,1,2,1,1,1,95";
        missions66[1] = "Player,Y,G,A,P,R,B,B,B,A,G,Y,Y,R,Y,B,G,A,A,B,Y,B,G,P,P,A,R,Y,A,G,R,B,G,B,B,P,1,1,3,2,2,1,110";
        missions66[2] = "Player,A,B,A,B,B,G,R,A,R,A,Y,A,Y,A,B,A,P,B,A,P,A,Y,P,B,Y,Y,A,G,A,G,A,B,R,A,R,3,2,2,1,2,1,125";
        missions66[3] = "Player,R,B,P,G,A,Y,B,G,B,Y,B,R,G,B,R,G,B,A,P,G,B,B,A,B,G,Y,P,Y,P,R,B,G,R,Y,R,3,1,2,1,2,2,120";
        missions66[4] = "Player,A,R,G,P,B,R,Y,P,R,A,R,P,A,B,P,G,P,Y,R,P,R,A,B,A,G,R,A,P,A,B,R,Y,G,B,Y,1,3,2,2,1,1,110";
        missions66[5] = "Player,G,Y,P,Y,A,P,B,A,B,B,R,Y,P,Y,Y,G,P,G,R,Y,R,Y,B,Y,B,P,R,Y,G,G,Y,A,P,R,A,2,1,1,2,1,3,115";
        // From this entry on, Player is no longer the first token, and its index differs per
        // entry. Position 0 therefore cannot be assumed.
        missions66[6] = "R,Player,G,B,Y,A,P,B,A,P,A,R,G,P,G,P,B,A,R,G,A,Y,G,B,B,P,R,A,A,P,Y,G,A,B,R,Y,2,1,3,3,1,1,125";
        missions66[7] = "Y,R,P,Y,B,G,G,P,Player,B,R,A,P,B,A,P,B,R,R,G,B,Y,P,A,P,B,P,B,R,G,Y,A,Y,A,G,R,2,1,2,3,1,1,110";
        missions66[8] = "B,R,P,B,A,Y,Y,B,B,Player,G,R,B,A,G,A,R,G,R,G,B,G,B,A,B,A,Y,P,A,P,P,G,A,R,G,Y,3,1,2,1,2,1,110";
        missions66[9] = "R,G,B,Y,R,P,B,P,R,G,A,G,A,G,G,R,Y,R,P,R,Player,P,R,P,Y,G,R,P,G,B,R,P,B,Y,A,R,1,3,3,1,1,2,120";
        missions66[10] = "Y,P,G,P,Y,A,A,P,B,R,B,R,G,R,P,Player,G,P,R,Y,R,B,R,B,P,A,B,P,B,A,G,B,G,B,Y,P,1,1,2,3,1,3,125";
        missions66[11] = "G,A,Y,G,B,A,P,R,G,R,Y,P,P,P,Player,P,G,Y,G,Y,P,Y,P,R,A,P,G,Y,A,P,G,A,R,B,Y,G,3,2,1,1,1,3,125";
        missions66[12] = "G,A,P,B,Y,B,R,Y,B,P,G,Y,B,Y,P,Y,A,P,Y,Player,G,P,B,R,R,B,P,Y,P,G,A,Y,B,R,Y,A,2,1,1,3,1,3,125";
        missions66[13] = "B,A,P,Y,R,G,Y,R,G,A,B,R,G,A,R,G,A,Y,R,Player,P,G,R,G,A,G,R,A,R,P,P,B,G,Y,B,R,1,2,3,1,3,1,125";

        // Stage 6 //////////////////////////////////////////////////////////

        Smissions66[0] = "30,36,35,34,27,20,14,8";
        Smissions66[1] = "36,30,24,23,29,28,21,14,8,2";
        Smissions66[2] = "34,29,23,24,18,12,6,5,10,9,8";
        Smissions66[3] = "35,36,30,24,17,16,15,20,19,13,7";
        Smissions66[4] = "34,35,36,30,24,17,16,15,8,7";
        Smissions66[5] = "30,36,35,34,33,26,20,15,9,2";
        Smissions66[6] = "31,32,26,27,22,23,18,12,5,4,3";
        Smissions66[7] = "35,34,33,26,20,19,13,7,1,2";
        Smissions66[8] = "34,28,27,26,20,19,13,7,2,3";
        Smissions66[9] = "3,4,11,17,24,30,29,35,34,33,27";
        Smissions66[10] = "7,13,20,26,33,34,35,36,30,23,17";
        Smissions66[11] = "32,33,34,29,24,18,12,6,5,10,9";
        Smissions66[12] = "36,30,24,17,11,4,3,2,1,7,14";
        Smissions66[13] = "3,4,11,18,24,30,35,34,28,27,21";

        //Stage 7 ////////////////////////////////////////////////////////////

        missions76[0] = "Player,G,Y,P,R,P,A,A,G,G,P,B,P,G,R,A,P,Y,A,G,B,P,G,P,A,P,Y,G,A,R,G,R,G,P,P,B,Y,B,G,R,Y,P,3,2,3,1,1,1,125";
        missions76[1] = "B,Y,R,B,Y,P,G,Player,P,B,Y,A,A,B,Y,G,G,R,P,R,B,P,Y,B,Y,P,Y,P,A,P,G,Y,B,R,P,Y,A,G,P,B,A,R,3,1,1,2,1,3,125";
        missions76[2] = "Y,B,R,A,P,Y,A,G,P,Player,B,G,G,P,A,G,A,R,R,Y,G,P,G,P,B,P,A,G,A,Y,G,A,G,A,P,B,R,B,Y,P,G,A,2,3,3,1,1,1,125";
        missions76[3] = "G,Y,G,Y,P,B,A,P,Y,R,G,A,Y,R,B,G,Y,G,Player,G,Y,R,G,P,Y,B,G,G,A,R,P,G,Y,R,B,Y,A,Y,R,G,P,A,1,2,1,1,3,3,125";
        missions76[4] = "G,P,B,P,A,P,A,Y,G,Player,G,Y,B,R,P,G,P,R,P,G,B,A,B,G,Y,P,R,G,Y,B,G,A,G,B,P,G,B,P,Y,R,A,B,2,1,3,1,1,3,125";
        missions76[5] = "B,A,R,G,B,Player,G,R,B,R,P,A,B,P,A,Y,B,R,Y,R,B,A,G,A,A,G,A,R,Y,P,P,B,R,P,B,A,B,Y,A,G,R,B,1,1,2,3,3,1,125";
        // This entry's first six integers, 4+1+3+1+1+2, sum to 12, and Smissions76[6] lists twelve
        // values.
        missions76[6] = "R,B,Y,P,G,A,B,G,A,R,Player,G,G,Y,P,G,B,B,P,R,P,B,P,R,P,G,B,G,A,P,Y,G,B,P,Y,G,R,A,G,B,R,B,4,1,3,1,1,2,135";
        missions76[7] = "R,Player,P,R,B,A,B,G,R,A,R,P,R,A,Y,B,G,A,B,P,B,A,R,Y,G,Y,R,B,P,B,B,A,G,R,A,G,A,R,P,B,Y,A,1,1,2,4,3,1,135";
        missions76[8] = "G,A,B,A,Y,R,P,R,G,P,G,Player,B,A,Y,A,P,B,P,G,P,G,R,Y,A,R,G,A,P,G,Y,P,B,G,R,P,G,A,P,Y,A,B,3,3,3,1,1,1,135";
        missions76[9] = "Y,P,B,G,A,G,A,R,P,Player,Y,P,G,P,G,R,G,B,B,Y,A,P,A,P,R,P,G,A,G,Y,A,G,Y,P,B,R,P,B,R,A,G,A,3,3,3,1,1,1,135";
        missions76[10] = "P,Y,A,B,Player,G,A,G,P,G,R,P,B,P,A,Y,A,B,Y,R,G,P,G,P,G,P,A,G,R,A,P,R,G,B,P,Y,B,A,Y,P,A,G,3,3,3,1,1,1,140";
        missions76[11] = "R,Player,B,Y,P,A,G,B,A,R,G,P,P,P,G,B,Y,G,A,B,P,B,A,B,B,R,G,P,G,P,G,Y,B,P,B,Y,P,A,P,G,R,A,2,1,3,1,1,4,140";
        missions76[12] = "R,G,R,Y,P,A,Y,A,P,A,G,B,B,R,A,R,P,A,G,P,Y,P,B,R,A,R,G,A,R,G,P,A,R,P,Y,P,Y,G,A,B,R,Player,1,2,3,4,1,1,140";
        missions76[13] = "R,B,G,B,Y,A,P,Y,R,B,R,G,R,B,A,R,A,P,A,P,B,G,B,Y,Y,B,R,Y,R,R,B,G,B,A,R,B,R,A,P,Player,Y,G,1,1,4,3,2,2,145";

        // Entries 0 to 5 list eleven values, entries 6 to 12 list twelve, and entry 13 lists
        // thirteen.
        Smissions76[0] = "41,40,39,38,37,32,26,27,21,15,8";
        Smissions76[1] = "12,18,17,23,29,34,28,21,20,13,7";
        Smissions76[2] = "39,38,31,25,19,20,14,7,1,2,3";
        Smissions76[3] = "42,41,35,29,24,23,22,15,8,7,13";
        Smissions76[4] = "39,40,41,35,29,22,23,18,12,11,5";
        Smissions76[5] = "40,34,29,30,23,22,16,11,10,4,5";
        Smissions76[6] = "41,40,39,38,37,31,25,20,14,9,3,10";
        Smissions76[7] = "36,41,40,39,33,27,26,25,20,14,8,3";
        Smissions76[8] = "33,40,41,42,35,29,23,24,18,11,5,6";
        Smissions76[9] = "33,39,38,31,25,19,20,14,8,3,4,11";
        Smissions76[10] = "29,34,39,32,26,20,19,13,8,2,3,4";
        Smissions76[11] = "38,32,33,34,41,42,36,29,23,17,10,9";
        Smissions76[12] = "2,7,13,19,20,21,27,28,23,30,29,35";
        Smissions76[13] = "7,8,3,4,5,12,18,24,17,16,22,28,34";

        // Player sits at token two or three here rather than first. Each entry still has 30 grid
        // tokens.
        missions56V2[0] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[1] = "R,B,Player,G,Y,P,A,G,Y,P,A,G,Y,R,P,A,R,G,B,Y,P,B,R,A,R,G,Y,B,P,A,3,2,1,1,1,1,90";
        missions56V2[2] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[3] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[4] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[5] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[6] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[7] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[8] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[9] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[10] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
        missions56V2[11] = "B,Player,R,B,G,Y,Y,P,R,P,B,P,G,B,P,G,B,P,P,R,B,P,R,B,Y,G,P,Y,B,Y,2,1,2,3,1,0,105";
    }
}
