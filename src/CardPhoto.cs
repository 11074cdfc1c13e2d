/*
 * Plain data holder pairing an index with a state, set either through the two-argument constructor
 * or through the matching properties.
 */
using UnityEngine;

/// <summary>
/// 类的描述：奖品选择的辅助类
/// </summary>
public class CardPhoto {

    private int index;
    private int state;
    public CardPhoto(int index, int state)
    {
        Index = index;
        State = state;
    }
    public CardPhoto()
    {
    }
    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public int State
    {
        get { return state; }
        set { state = value; }
    }
}
