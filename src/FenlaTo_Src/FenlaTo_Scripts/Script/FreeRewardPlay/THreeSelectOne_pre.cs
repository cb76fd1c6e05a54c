using UnityEngine;

public class threeSelectOne_pre : ViewBase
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
