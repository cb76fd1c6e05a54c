using UnityEngine;

/// <summary>
/// A view for the three-choose-one game. Start only prepares DB access through safeUseDB.
/// </summary>
public class THreeSelectOne_pre : ViewBase
{

    public GameObject SelectRoot;

    public GameObject Pre_SelectShowNum;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
    }
    /// <summary>
    /// CreateSelectBtn
    /// </summary>
    void CreateSelectBtn()
    {
    }
}
