/*
 * Models one cell of a grid that is six cells wide, with a numeric ID, a one-character type and a
 * comma-separated list of neighbour IDs. The constructor builds that list from the ID and the
 * grid's row count.
 */
using UnityEngine;

public class Node {
 

    //////////////////////////////////////////
    private int ID;
    private char Type;
    private string Nei = "";
    //////////////////////////////////////////

    /* Node Intialization */
    public Node(int ID,char Type, int height)
    {
        // ID must be assigned before InitNei runs, because the neighbour list is derived from it.
        this.ID = ID;
        this.Type = Type;
        InitNei(height);

    }

    /* setters and getters */
    public int MyID
    {
        get { return ID; }
        set { ID = value; }
    }
    public char MyType
    {
        get { return Type; }
        set { Type = value; }
    }
    public void InitNei(int height)
    {
        // IDs are 1-based and row-major, six per row, and the list includes diagonal neighbours.
        // Edge rows and columns drop the sides that do not exist. Example: ID 14 gives index 13,
        // row 2, column 1, so an interior row yields 7,8,9,13,15,19,20,21.
        int index = ID - 1;
        int row = 0;
        int col = 0;
      
        row = index / 6;
        col = index % 6;

        if(row==0){
            if(col==0){
                Nei="2,7,8";
            }else if(col==5){
                Nei="5,11,12";
            }else{
                Nei=ID-1+","+(ID+1)+","+(6+ID-1)+","+(6+ID)+","+(6+ID+1);
            }
        }else if(row==(height-1)){
            if(col==0){
                Nei=""+(ID-6)+","+(ID-6+1)+","+(ID+1);
            }else if(col==5){
                Nei=""+(ID-6-1)+","+(ID-6)+","+(ID-1);
            }else{
                Nei=""+(ID-6-1)+","+(ID-6)+","+(ID-6+1)+","+(ID-1)+","+(ID+1);
            }
        }else{
            if(col==0){
                 Nei=""+(ID-6)+","+(ID-6+1)+","+(ID+1)+","+(ID+6)+","+(ID+6+1);
            }else if(col==5){
                Nei=""+(ID-6-1)+","+(ID-6)+","+(ID-1)+","+(ID+6-1)+","+(ID+6);
            }else{
                Nei=""+(ID-6-1)+","+(ID-6)+","+(ID-6+1)+","+(ID-1)+","+(ID+1)+","+(ID+6-1)+","+(ID+6)+","+(ID+6+1);
            }
        }
       

    }
    public string getNei()
    {
        return Nei;
    }
    /// <summary>
    /// Replaces the computed list with any caller-supplied string.
    /// </summary>
    public void setNei(string Nei)
    {
        this.Nei = Nei;
    }



}
