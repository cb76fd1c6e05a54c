/*
 * Shows a series of large icon images one after another, then reports to its parent. Init creates
 * one child for each name in V_MiddleBigIconList and starts the first, and each child calls
 * PlayAnim back through SendMessage to advance. When the series ends the parent gets
 * EndMiddleBigIcon; a later StartEff call sends EndMiddleBigIconEff four seconds afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MiddleBigIconMain_pre : ViewBase {
    public GameObject IconAdnim;
    private GameObject m_Father;
    /// <summary>
    /// Index of the next child to start; after the last child has started it equals the list count.
    /// </summary>
    private int m_index = 0;


    List<MiddleBigIconSon_pre> m_MiddleBigIconScpList=new List<MiddleBigIconSon_pre>();

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Init(GameObject father)
    {
        safeUseDB();
        List<string> TemList = m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIconList;
        for (int i = 0; i < TemList.Count; i++)
        {
            CreateMiddleBigIconSon(TemList[i]);
        }
        m_Father = father;

        PlayAnim();
    }



    /// <summary>
    /// 开始特效
    /// </summary>
    public void StartEff()
    {

        // Started by name so that DesTroyEff can stop it by name.
        StartCoroutine("EndEff");
        m_MiddleBigIconScpList[m_MiddleBigIconScpList.Count - 1].StartEff();
    }

    IEnumerator EndEff()
    {
        yield return new WaitForSeconds(4);
        DesTroyEff();
    }

    private void DesTroyEff()
    {
        StopCoroutine("EndEff");
        m_Father.SendMessage("EndMiddleBigIconEff");
    }
    /// <summary>
    /// 创建MiddleBigIcon子类
    /// </summary>
    /// <param name="BigIconType"></param>
    private void CreateMiddleBigIconSon(string BigIconType)
    {
        GameObject TemFather = GameObject.Instantiate(IconAdnim) as GameObject;
        TemFather.name = "MiddleBigIconSon";
        TemFather.transform.parent = transform;
        TemFather.transform.localPosition = new Vector3(0, 0, -1);
        TemFather.transform.localScale = new Vector3(1, 1, 1);


        MiddleBigIconSon_pre TemJackPotSon_pre = TemFather.GetComponent<MiddleBigIconSon_pre>();
        if (TemJackPotSon_pre != null)
        {  
            TemJackPotSon_pre.Init(BigIconType,gameObject);
            m_MiddleBigIconScpList.Add(TemJackPotSon_pre);

        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }


        
    }


    #region 替换图片

    /// <summary>
    /// 替换图片方法
    /// </summary>
    private void PlayAnim()
    {


        // Each call hides the previous child and starts the next. With three children, calls one
        // to three start children 0, 1 and 2, and the fourth call ends the series.
        if (m_index < m_MiddleBigIconScpList.Count)
        {
            if (m_index >0)
            {
                m_MiddleBigIconScpList[m_index - 1].SetActiveOff();
            }
            m_MiddleBigIconScpList[m_index].StartAnim();
            m_index++;

        }
        else
        {
            // When V_IfMiddleBigIconEvent is set, the last image stays visible, and StartEff later
            // acts on that same last child.
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
            {
              m_MiddleBigIconScpList[m_index-1].SetActiveOff();
            
            }
            EndMiddleBigIcon();

        }

    }

    /// <summary>
    /// 完成中奖图片特效
    /// </summary>
    private void EndMiddleBigIcon()
    {
        m_Father.SendMessage("EndMiddleBigIcon");
    }

    #endregion

}
