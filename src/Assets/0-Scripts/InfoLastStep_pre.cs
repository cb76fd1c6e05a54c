/*
 * Shows a remaining-picks counter in a label, first restyling the label's colour and scale from
 * optional entries in the mini-game's GameData table. F_Init sets the count, each
 * F_checkDateChange call lowers it by one, and F_ShowLastPickNum overwrites the text directly.
 */
using UnityEngine;
using System.Collections;

public class InfoLastStep_pre : ViewBase {

    public UILabel LastStep;

    Hashtable m_gameInfo;

    int m_CanPicksNum = 0;

	// Use this for initialization
	void Start () {
        safeUseDB();

        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;
        if (m_gameInfo.ContainsKey("LastStepColor"))
        {
            // Colour is stored as comma-separated 0-255 channels; "255,128,0" becomes (1, about
            // 0.502, 0). Only the first three parts are read.
            string[] color = m_gameInfo["LastStepColor"].ToString().Split(',');
            
            float a = float.Parse(color[0]) / 255;
            float b = float.Parse(color[1]) / 255;
            float c = float.Parse(color[2]) / 255;
            
            LastStep.color = new Color(a, b, c);
        }

        if (m_gameInfo.ContainsKey("LastStepSize"))
        {
            string[] size = m_gameInfo["LastStepSize"].ToString().Split(',');

            float x = float.Parse(size[0]);
            float y = float.Parse(size[1]);

            LastStep.transform.localScale = new Vector3(x, y, 1);
        }
	}

	public void F_Init(int canPicksNum)
    {
        m_CanPicksNum = canPicksNum;
        ShowInfo();
    }

    public void F_checkDateChange()
    {
        m_CanPicksNum--;
        // The counter keeps dropping below zero, but the label stops updating there: after
        // F_Init(2), three calls show 1, 0, then leave 0.
        if (m_CanPicksNum > -1)
        {
            ShowInfo();
        }

    }

    void ShowInfo()
    {
        LastStep.text = m_CanPicksNum.ToString();
    }

    public void F_ShowLastPickNum(string num)
    {
        LastStep.text = num;
    }
}
