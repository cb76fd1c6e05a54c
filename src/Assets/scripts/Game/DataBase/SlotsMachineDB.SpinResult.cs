/*
 * Turns the server's XML reply to a spin into game state. The reply is read from root/achieves,
 * root/rate, root/result and root/ract, and each attribute of root/result is copied into fields of
 * this partial class, into the current mission, or into the settings and level objects. The
 * callback runs only once per spin request, because it checks and clears m_IfSpinOnce. A reply
 * without root/result takes a separate path that refills the reels and sets m_IsMoneyNotCanSpin.
 * The order of the blocks matters: line wins, special wins and several play types each raise
 * m_SlotsResult in turn, and later blocks read the icons stored in m_slotsIcon.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class SlotsMachineDB : DataBase
{
	/// <summary>
	/// Called with the raw reply text. The method returns nothing: every result goes into fields
	/// that the reel and reward code read afterwards. XML parse errors and most int.Parse or
	/// long.Parse failures throw out of the method partway through, so fields set before the
	/// failure keep their new values.
	/// </summary>
	private void RandResult_CallBack(string xml)
	{
		// Logs the full reply at error level for every call, even one that the m_IfSpinOnce gate
		// below rejects.
		Debuger.LogError("spin:"+xml);
		
		// An exact match for an empty root destroys every respin lock object and empties the map
		// that holds them. This happens before the gate, so it also runs for replies that are
		// otherwise dropped. A reply that differs only in whitespace does not match.
		if (xml == "<root></root>")
		{
			foreach (GameObject tempGameObj in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.Values)
			{
                GameObject.Destroy(tempGameObj);
			}
			m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.Clear();
		}

		// Only the first reply after m_IfSpinOnce is set gets processed. Clearing the flag here
		// makes any further call return immediately without changing any state, until the flag is
		// set true again.
		if(m_IfSpinOnce)
		{
			m_IfSpinOnce = false;
		}
		else
		{
			return;
		}
		
		// These win lists are filled in step for each entry of the line attribute. Clearing them
		// here keeps wins from the previous spin from being counted again.
		m_winLine.Clear();
		m_winPoint.Clear();
		m_winNum.Clear();
		m_winLineList.Clear();
		m_winLineBonus.Clear();
		
		// Special-win collections are refilled by SplitSpecWinStr. That happens for the special
		// attribute and for the FreeSpinAdd, TurntableScattar and FreeSpinTurn play types.
		m_speLine.Clear();
		m_spePoint.Clear();
		m_spePos.Clear();

		// The result starts at noReward. Line wins set it to goldReward or multiGoldReward, and
		// special wins, new free spins and some play types then upgrade it to SpecialReward or
		// goldAndSpecial.
		m_SlotsResult =  EM_RewardStyle.noReward;
		
		ResetRewardLine();
		
		// The win state has already been cleared and m_IfSpinOnce reset at this point. Malformed
		// XML throws here with the spin marked as handled.
		m_xmlDoc.LoadXml(xml);
		
		// Each achieve node must have a type attribute, or reading .Value throws. Types 3, 4 and 5
		// each set their own flag, which this method only ever sets to true.
		XmlNodeList nodeList_achieve = m_xmlDoc.SelectNodes("root/achieves/achieve");

		if (nodeList_achieve != null)
		{
			for (int i = 0; i < nodeList_achieve.Count; i++)
			{
				if (nodeList_achieve[i].Attributes["type"].Value == "3")
				{
					m_IfTopFreeSpin = true;
					// m_IfFirstTop records only the first type flagged isFirst="true" while it is
					// still 0. For example, a type 4 node with isFirst followed by a type 5 node
					// with isFirst leaves 4.
					if (nodeList_achieve[i].Attributes["isFirst"] != null && nodeList_achieve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
					{
						m_IfFirstTop = 3;
					}
				}
				else if (nodeList_achieve[i].Attributes["type"].Value == "4")
				{
					m_IfTopFiveOfAKind = true;
					if (nodeList_achieve[i].Attributes["isFirst"] != null && nodeList_achieve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
					{
						m_IfFirstTop = 4;
					}
				}
				else if (nodeList_achieve[i].Attributes["type"].Value == "5")
				{
					m_IfTopBigWin = true;
					if (nodeList_achieve[i].Attributes["isFirst"] != null && nodeList_achieve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
					{
						m_IfFirstTop = 5;
					}
				}
			}
		}
		
		// The bonus attribute of root/rate overwrites V_RateCoins with a long. A rate node without
		// bonus leaves the old value in place.
		XmlNode node = m_xmlDoc.SelectSingleNode("root/rate");
		if(node != null && node.Attributes["bonus"] != null)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = long.Parse(node.Attributes["bonus"].Value);
		}
		
		
		// A root/result node marks a completed spin. Without one, control goes to the else branch
		// near the end, which handles a spin that did not go through.
		node = m_xmlDoc.SelectSingleNode("root/result");
		if(node != null)
		{
			// The tutorial step is tracked once. V_TestSttep6 is cleared and V_TestInfo is set to
			// "1", so the condition fails on later spins. Level 1 and higher levels differ only in
			// the category label sent with the event.
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
			{
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
				{
					m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
					m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N","TutorialStep","Tutorial",1);
					m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
				}
			}
			else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
			{
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
				{
					m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
					m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N","TutorialStep","Tutorial_Old",1);
					m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
				}
			}
			#region frog
			// Format is "index-value", for example "7-3", which stores key 7 with value "3". The
			// map is cleared first, so it holds at most this one entry, and it is left empty when
			// the attribute is absent.
			if(node.Attributes["frog"] != null)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
				string[] tempstr = node.Attributes["frog"].Value.Split(new char[]{'-'});
				m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Add(int.Parse(tempstr[0]),tempstr[1]);
			}
			else{
				m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
			}
			#endregion
			

			#region bigicon
			// Format is "kind_value". Only kind "11" adds its value: "11_4" stores "4", while
			// "8_4" leaves the list empty. The value must contain '_' or tempstr[1] throws.
			if(node.Attributes["chunkIconChange"] != null)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
				string[] tempstr = node.Attributes["chunkIconChange"].Value.Split(new char[]{'_'});
				if(tempstr[0] == "11")
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Add(tempstr[1]);
				}
			}
			else{
				m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
			}
			#endregion
			

			#region Copyline
			// Format is "pos_icon_target,target". For example, "3_5_1,2" gives FreeSpinCopyPos
			// "3", FreeSpinCopyIcon "5" and FreeSpinCopyTo ["1","2"]. When the attribute is
			// absent, all three are reset so an old copy is not replayed.
			if(node.Attributes["copyLines"] != null)
			{
				FreeSpinCopyPos = null;
				FreeSpinCopyIcon = null;
				FreeSpinCopyTo.Clear();
				
				string[] tempstess = node.Attributes["copyLines"].Value.Split(new char[]{'_'});
				FreeSpinCopyPos = tempstess[0];
				FreeSpinCopyIcon = tempstess[1];
				FreeSpinCopyTo = new List<string>(tempstess[2].Split(new char[]{','}));
			}else{
				FreeSpinCopyPos = null;
				FreeSpinCopyIcon = null;
				FreeSpinCopyTo.Clear();
			}
			#endregion
			
			#region WildMultiply6
			// The comma list is copied item by item into a new array, and V_IsNeedCircleWild tells
			// the reels to use it. Without the attribute, both are reset.
			if(node.Attributes["wildMul70"] != null)
			{
				WildCircle = null;
				string[] tempstr = node.Attributes["wildMul70"].Value.Split(new char[]{','});
				WildCircle = new string[tempstr.Length];
				for (int i = 0; i < tempstr.Length;i ++)
				{
					WildCircle[i] = tempstr[i];
				}
				V_IsNeedCircleWild = true;
			}
			else
			{
				WildCircle = null;
				V_IsNeedCircleWild = false;
			}
			#endregion
			#region WildMultiply75
			// Format is "positions_multiplier". "2,7_3" gives positions ["2","7"] and multiplier
			// 3. "2,7_" gives a multiplier of 1, which is also the default when the attribute is
			// absent. The value must contain '_'.
			if(node.Attributes["wildMul75"] != null)
			{
				ChWildPos75 = null;
				string[] tempstr = node.Attributes["wildMul75"].Value.Split(new char[]{'_'});
				ChWildPos75 = tempstr[0].Split(new char[]{','});
				if (!string.IsNullOrEmpty(tempstr[1]))
				{
					ChWildNum75 =int.Parse( tempstr[1]);
				}
				else
				{
					ChWildNum75 =1;
				}
			}
			else
			{
				ChWildPos75 = null;
				ChWildNum75 =1;
				
			}
			#endregion
			#region WildMultiply67
			// Same format and defaults as wildMul75, stored in the 67 fields.
			if(node.Attributes["wildMul67"] != null)
			{
				ChWildPos67 = null;
				string[] tempstr = node.Attributes["wildMul67"].Value.Split(new char[]{'_'});
				ChWildPos67 = tempstr[0].Split(new char[]{','});
				if (!string.IsNullOrEmpty(tempstr[1]))
				{
					ChWildNum67 = int.Parse(tempstr[1]);
				}
				else
				{
					ChWildNum67 = 1;
				}
			}
			else
			{
				ChWildPos67 = null;
				ChWildNum67 = 1;
				
			}
			#endregion
			#region collect 64spinDress 
			// Format is "count_positions". The count is capped at CollectTitle: with CollectTitle
			// 10, "12_3,4" gives m_collectNum 10 and positions ["3","4"]. m_hasCollectSprite is
			// only ever set true here. Neither field is reset when the attribute is absent.
			if(node.Attributes["collect64"] != null)
			{
				
				string[] tempstr = node.Attributes["collect64"].Value.Split(new char[]{'_'});
				
				m_collectNum = int.Parse(tempstr[0]);
				
				if(m_collectNum >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
				{
					m_collectNum = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
				}
				
				if(!string.IsNullOrEmpty(tempstr[1]))
				{
					m_collectPosIndexStr = tempstr[1].Split(new char[]{','});
					
					m_hasCollectSprite = true;
				}
			}
			#endregion collect 64spinDress 
			#region collect 63swap7 
			// CollectRemaining and CollectRemainingOld receive two separate arrays from the same
			// text, so code that changes one does not change the other. When c63 is absent,
			// CollectRemaining is cleared only if c62 is also absent, because c62 fills it below.
			if(node.Attributes["c63"] != null)
			{
				string[] tempstr = node.Attributes["c63"].Value.Split(new char[]{'_'});
				
				CollectRemaining = null;
				CollectRemainingOld = null;
				
				CollectRemaining = tempstr[0].Split(new char[]{','});
				CollectRemainingOld = tempstr[0].Split(new char[]{','});
			}
			else
			{
				if(node.Attributes["c62"] == null)
				{
					CollectRemaining = null;
				}
				
			}
			#endregion
			#region collect 62
			// Format is "nums_positions_remaining", for example "1,2_5,6_3,4". c62 is parsed after
			// c63, so when both are present the remaining counts from c62 win. An empty middle
			// part gives CollectPos null and leaves HasCollectWild unchanged.
			if(node.Attributes["c62"] != null)
			{
				string[] tempstr = node.Attributes["c62"].Value.Split(new char[]{'_'});
				
				
				
				CollectNum = null;
				CollectPos = null;
				CollectRemaining = null;
				CollectRemainingOld = null;
				
				CollectNum = tempstr[0].Split(new char[]{','});
				
				
				CollectRemaining = tempstr[2].Split(new char[]{','});
				CollectRemainingOld = tempstr[2].Split(new char[]{','});
				
				
					
				if(tempstr[1] != string.Empty)
				{
					CollectPos = tempstr[1].Split(new char[]{','});
					m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = true;
				}else{
					CollectPos = null;
				}
			}
			else
			{
				// The collect fields are reset only when neither c62 nor c63 is present, because
				// c63 has just set CollectRemaining.
				if(node.Attributes["c63"] == null)
				{
					CollectNum = null;
					CollectPos = null;
					CollectRemaining = null;
				}
				
				
			}
			#endregion
			#region collect 54swap7 
			// Same parsing as collect64, writing the same fields. If a reply carries both, the
			// collect54 values win because they are parsed last.
			if(node.Attributes["collect54"] != null)
			{
				
				string[] tempstr = node.Attributes["collect54"].Value.Split(new char[]{'_'});
				
				m_collectNum = int.Parse(tempstr[0]);
				
				if(m_collectNum >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
				{
					m_collectNum = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
				}
				
				if(!string.IsNullOrEmpty(tempstr[1]))
				{
					m_collectPosIndexStr = tempstr[1].Split(new char[]{','});
					
					m_hasCollectSprite = true;
				}
			}
			#endregion collect 54swap7 
			// win is required; without it, reading .Value throws. The ReSpinNew play type may
			// overwrite this value later.
			m_lastWin = long.Parse(node.Attributes["win"].Value);

			#region props
			// Format is "id:data;id:data". F_SetmPropNum is called with -1 for every id listed. Id
			// 1001 fills m_UseWildResult from a comma list, and id 1002 sets m_UseDoubleCoinResult
			// from one integer. For example, "1001:3,8;1002:2" gives [3,8] and 2. Other ids only
			// get the F_SetmPropNum call.
			if (node.Attributes["props"] != null)
			{
				m_IfWildProp = false;
				m_UseWildResult.Clear();
				m_UseDoubleCoinResult = 0;
				string[] tempArr1 = node.Attributes["props"].Value.Split(new char[] { ';' });
				for (int i = 0; i < tempArr1.Length; i++)
				{
					string[] tempArr2 = tempArr1[i].Split(new char[] { ':' });
					int tempProNum = int.Parse(tempArr2[0]);
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(tempProNum, -1);
					if (tempProNum == 1001)
					{
						string[] tempArr3 = tempArr2[1].Split(new char[] { ',' });
						for (int j = 0; j < tempArr3.Length; j++)
						{
							m_UseWildResult.Add(int.Parse(tempArr3[j]));
						}
						m_IfWildProp = true;
					}
					else if (tempProNum == 1002)
					{
						m_UseDoubleCoinResult = int.Parse(tempArr2[1]);
					}
				}
			}
			else
			{
				m_IfWildProp = false;
				m_UseWildResult.Clear();
				m_UseDoubleCoinResult = 0;
			}
			#endregion
			#region 道具掉落
			// Format is "type*value", for example "5*2". The guide attribute is read only inside
			// this branch and counts only when it equals "1".
			if (node.Attributes["drop_props"] != null)
			{
				m_IfStartAddProp = true;
				m_IfGuidProp = false;
				m_AddPropType = 0;
				m_AddPropValue = 0;
				string[] tempArr = node.Attributes["drop_props"].Value.Split(new char[] { '*' });
				m_AddPropType = int.Parse(tempArr[0]);
				m_AddPropValue = int.Parse(tempArr[1]);
				if (node.Attributes["guide"] != null)
				{
					m_IfGuidProp = node.Attributes["guide"].Value == "1";
				}
			}
			else
			{
				m_IfStartAddProp = false;
				m_IfGuidProp = false;
				m_AddPropType = 0;
				m_AddPropValue = 0;
			}
			#endregion
			#region Box
			// Format is "name_flag". The second part must be exactly "1" to set
			// m_IfCollectMissionBonus.
			if (node.Attributes["dropBox"] != null)
			{
				m_IfDropCollect = true;
				string[] tempArr = node.Attributes["dropBox"].Value.Split(new char[] { '_' });
				m_DropName = tempArr[0];
				m_IfCollectMissionBonus = tempArr[1] == "1";
			}
			else
			{
				m_IfDropCollect = false;
				m_DropName = string.Empty;
				m_IfCollectMissionBonus = false;
			}
			#endregion
			#region daibanMission441
			// DailyBar_CallBack is called on every successful spin. When the task attribute is
			// absent it receives an empty string, not null.
			if(node.Attributes["task"] != null)
			{
				DailyBar_CallBack(node.Attributes["task"].Value);
			}
			else
			{
				DailyBar_CallBack(string.Empty);
			}
			
			#endregion daibanMission441
			#region 记录成绩
			// Leaderboards are updated only when the win is more than ten times the play cost.
			// With a cost of 100 and a win of 2500, BestWin gets 2500 and BestWinRatio gets 25,
			// the quotient cast to long.
			if (m_lastWin > m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost*10)
			{
				m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWin,m_lastWin);
				m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWinRatio,((long)(m_lastWin/m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost)));
			}
			#endregion
			// line is required, and an empty value means no line wins. Entries are separated by
			// '|' and each is "line,point,third[,bonus]".
			if(!string.IsNullOrEmpty(node.Attributes["line"].Value))
			{
				string[] linelist = node.Attributes["line"].Value.Split(new char[]{'|'});
				for(int l = 0; l < linelist.Length; l ++)
				{
					string[] templinestr = linelist[l].Split(new char[]{','});
					
					// For line id 0, the third field is a '_' separated list of positions.
					// "0,500,2_7_12" stores point 500, positions "2,7,12", count 3 and bonus "0".
					if(int.Parse(templinestr[0]) == 0)
					{
						m_winLine.Add(int.Parse(templinestr[0]));
						m_winPoint.Add(int.Parse(templinestr[1]));
						
						string tempAnimStr = templinestr[2].Replace("_",",");
						
						string[] tempAnimStrs = tempAnimStr.Split(new char[]{','});
						
						m_winNum.Add(tempAnimStrs.Length);
						
						m_winLineList.Add(tempAnimStr);
						
						if(templinestr.Length > 3)
						{
							m_winLineBonus.Add(templinestr[3]);
						}
						else
						{
							m_winLineBonus.Add("0");
						}
					}
					else
					{
						m_winLine.Add(int.Parse(templinestr[0]));
						m_winPoint.Add(int.Parse(templinestr[1]));
						m_winNum.Add(int.Parse(templinestr[2]));
						m_winLineList.Add(string.Empty);
						
						if(templinestr.Length > 3)
						{
							m_winLineBonus.Add(templinestr[3]);
						}
					}
					
					
					
				}
				
				
				
				
				// The number of '|' entries decides the style: more than one entry is
				// multiGoldReward, a single entry is goldReward.
				if(linelist.Length > 1)
				{
					m_SlotsResult = EM_RewardStyle.multiGoldReward;
				}
				else{
					m_SlotsResult = EM_RewardStyle.goldReward;
				}
				
			}
			
			#region special
			// special is required. Entries are separated by '|', and each is passed to
			// SplitSpecWinStr.
			if(!string.IsNullOrEmpty(node.Attributes["special"].Value))
			{
				Debuger.LogWarning("发现特殊中奖，特殊中奖为："+node.Attributes["special"].Value);
				
				string[] specialStrs = node.Attributes["special"].Value.Split(new char[]{'|'});
				
				// When there are two or more parts, the first part goes first only if its second
				// comma field is 12; otherwise the second part is handled first. Any parts after
				// the second are ignored.
				if(specialStrs.Length >= 2)
				{
					string[] substr = specialStrs[0].Split(new char[]{','});
					if(int.Parse(substr[1]) == 12)
					{
						SplitSpecWinStr(specialStrs[0]);
						SplitSpecWinStr(specialStrs[1]);
					}
					else
					{
						SplitSpecWinStr(specialStrs[1]);
						SplitSpecWinStr(specialStrs[0]);
					}
				}
				else if(specialStrs.Length > 0)
				{
					SplitSpecWinStr(specialStrs[0]);
				}
				else
				{
					Debuger.LogError("特殊中奖字串为空");
				}
				
				// A special win alone gives SpecialReward, and one added to a line win gives
				// goldAndSpecial. m_Speconce then marks that a special win is pending.
				if(m_SlotsResult == EM_RewardStyle.noReward)
				{
					m_SlotsResult = EM_RewardStyle.SpecialReward;
				}
				else
				{
					m_SlotsResult = EM_RewardStyle.goldAndSpecial;
				}
				m_Speconce = true;
				
			}
			#endregion special
			
			#region plg
			// Points and experience are applied only when V_NoviceTips is 1. plg is then required,
			// and the point total is updated only if it differs from the current value.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
			{
				if(!string.IsNullOrEmpty(node.Attributes["plg"].Value))
				{
					long tempExp = long.Parse(node.Attributes["plg"].Value);
					
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempExp)
					{
						m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(tempExp);
					}
				}
				
				// isLvlUp is checked for presence only. If present, it triggers the three
				// level-object calls in this order instead of the plain exp update.
				if(node.Attributes["isLvlUp"] != null)
				{
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCanLevelUp();
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
					
				}
				else
				{
					// When exp is present, cutexp must be present too, or reading its value
					// throws. Both are passed to F_SetPlayerExp.
					if (node.Attributes["exp"] != null)
					{
						
						long tempExp = long.Parse(node.Attributes["exp"].Value);
						long temp2 = long.Parse(node.Attributes["cutexp"].Value);
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
						{
							m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerExp(tempExp,temp2);
						}
					}
				}
			}
			#endregion
			
			#region freeGame
			// free carries the remaining free spins. A value larger than the current FreeTime
			// marks a new free spin award, and without the attribute FreeTime drops to 0.
			int tempFree = 0;
			if(node.Attributes["free"] != null)
			{
				tempFree = int.Parse(node.Attributes["free"].Value);

				if (tempFree > m_NowMission.FreeTime)
				{
					m_IsNewFreeSpin = true;
					m_IsNewFreeSpin2 = true;
				}

				m_NowMission.FreeTime = tempFree;
			}
			else
			{
				m_IsNewFreeSpin = false;
				m_IsNewFreeSpin2 = false;
				m_NowMission.FreeTime = 0;
			}
			
			// Only the presence of wm matters; its value is not read.
			if(node.Attributes["wm"] != null)
			{
				m_IfDoubleGame = true;
			}else{
				m_IfDoubleGame = false;
			}
			
			#region ifSuper
			// The comma list replaces m_DoubleGameOld. When poker is absent, the previous list
			// stays.
			if(node.Attributes["poker"] != null)
			{
				m_DoubleGameOld.Clear();
				string[] templist = node.Attributes["poker"].Value.Split(new char[]{','});
				for (int p = 0; p < templist.Length; p ++)
				{
					m_DoubleGameOld.Add(int.Parse(templist[p]));
				}
			}
			#endregion
			
			// Any positive free count marks free spins as started. Reassigning FreeTime here
			// repeats the value already set above.
			if(tempFree > 0)
			{
				m_IsStartFreeSpin = true;
				m_NowMission.FreeTime = tempFree;
			}
			
			
			
			// newfree sets FreeAll, zeroes FreeBonusAll for the new round, and upgrades the result
			// exactly as a special win does.
			if(node.Attributes["newfree"] != null)
			{
				m_FreeNewNum = int.Parse(node.Attributes["newfree"].Value);
				m_NowMission.FreeAll = m_FreeNewNum;
				m_NowMission.FreeBonusAll = 0;
				m_IsNewFreeSpin = true;
				m_IsNewFreeSpin2 = true;
				
				Debuger.LogError("freespin弹窗已经准备好了");
				
				if (m_SlotsResult == EM_RewardStyle.noReward)
				{
					m_SlotsResult = EM_RewardStyle.SpecialReward;
				}
				else
				{
					m_SlotsResult = EM_RewardStyle.goldAndSpecial;
				}
				
				// After the upgrade above, m_SlotsResult is already SpecialReward or
				// goldAndSpecial, so the inner check always passes. For Phoenix, the result
				// becomes multiGoldReward whenever V_FreeSpinAll minus V_FreeSpinNum is not 1.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix" && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum != 1)
				{
					if (m_SlotsResult != EM_RewardStyle.noReward)
					{
						m_SlotsResult = EM_RewardStyle.multiGoldReward;
					}
				}
				
				
			}
			else{
				m_FreeNewNum = 0;
				m_IsNewFreeSpin = false;
				m_IsNewFreeSpin2 = false;
			}
			
			// Format is comma-separated "index_bonus_num" triples, for example
			// "0_500_10,1_300_15". These fill three parallel mission lists. The lists are cleared
			// first, and an entry with fewer than three parts throws.
			if(node.Attributes["selfree"] != null)
			{
				m_IsSellectFreeSpin = true;
				m_IsNewFreeSpin = true;
				m_IsNewFreeSpin2 = true;
				string[] sels = node.Attributes["selfree"].Value.Split(new char[]{','});
				m_NowMission.m_SellectFreeSpinIndexOne.Clear();
				m_NowMission.m_SellectFreeSpinBonusOne.Clear();
				m_NowMission.m_SellectFreeSpinNumOne.Clear();
				for (int i = 0; i < sels.Length; i ++)
				{
					string[] tempSels = sels[i].Split(new char[]{'_'});
					m_NowMission.m_SellectFreeSpinIndexOne.Add(int.Parse(tempSels[0]));
					m_NowMission.m_SellectFreeSpinBonusOne.Add(long.Parse(tempSels[1]));
					m_NowMission.m_SellectFreeSpinNumOne.Add(int.Parse(tempSels[2]));
				}
			}
			else
			{
				m_IsSellectFreeSpin = false;
				
				m_NowMission.m_SellectFreeSpinIndexOne.Clear();
				m_NowMission.m_SellectFreeSpinBonusOne.Clear();
				m_NowMission.m_SellectFreeSpinNumOne.Clear();
			}
			
			
			// The freebet value here can still be replaced later by the FreeBetNew, SpinWin or
			// SpinWin2 play types.
			if(node.Attributes["freebet"] != null)
			{
				m_FreeBet = int.Parse(node.Attributes["freebet"].Value);
			}
			else
			{
				m_FreeBet = 0;
			}
			
			
			if(node.Attributes["multiply"] != null)
			{
				m_Multiply = int.Parse(node.Attributes["multiply"].Value);
			}
			else
			{
				m_Multiply = 0;
			}
			
			// Format is "count,win". When no free spins remain, the round ends: the totals are
			// stored and all locked wilds and icons are cleared. Otherwise only FreeAll is updated
			// here.
			if(node.Attributes["freerst"] != null)
			{
				if (m_NowMission.FreeTime == 0)
				{
					m_NowMission.FreeTime = 0;
					m_IsEndFreeSpin = true;
					m_IsEndFreeSpin2 = true;
					m_IsStartFreeSpin = false;
					m_IsNewFreeSpin = false;
					m_IsNewFreeSpin2 = false;
					string[] tempstr = node.Attributes["freerst"].Value.Split(new char[]{','});
					m_FreeEndAllNum = int.Parse(tempstr[0]);
					m_FreeEndWin = long.Parse(tempstr[1]);
					m_NowMission.FreeAll = m_FreeEndAllNum;
					m_NowMission.FreeBonusAll = m_FreeEndWin;

					CleanAllLockWild();
					CleanAllLockIcon();
				}
				else
				{
					string[] tempstr = node.Attributes["freerst"].Value.Split(new char[]{','});
					m_FreeEndAllNum = int.Parse(tempstr[0]);
					m_FreeEndWin = long.Parse(tempstr[1]);
					m_NowMission.FreeAll = m_FreeEndAllNum;

					int tempnewspin = this.V_NewFreeSpin;
					int tempspinnum = this.V_FreeSpinNum;

					// When free spins were newly awarded in this reply and V_FreeSpinNum is below
					// V_NewFreeSpin, the running bonus total is shown as 0 instead of the reply's
					// win.
					if(m_IsNewFreeSpin2 && tempspinnum - tempnewspin < 0)
					{
						m_NowMission.FreeBonusAll = 0;
					}
					else
					{
						m_NowMission.FreeBonusAll = m_FreeEndWin;
					}

				}
				// The freeSpin10 achievement is reported on every reply that has freerst,
				// whichever branch ran above.
				m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.freeSpin10);
				if(m_ControlMgr.PlatformType == EM_PlatformType.Amazon)
				{
					m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.freeSpin10);
				}
			}
			m_InFreeSpin = false;
			// && binds tighter than ||, so this reads as (FreeTime > 0 and not new) or ended or
			// (new and FreeTime >= m_FreeNewNum). For example, FreeTime 5 with no new award gives
			// true, and a newfree of 10 with FreeTime 10 also gives true. This method only sets
			// m_IsEndFreeSpin true.
			if (m_NowMission.FreeTime > 0  && !m_IsNewFreeSpin || (m_IsEndFreeSpin || m_IsNewFreeSpin && m_NowMission.FreeTime >= m_FreeNewNum))
			{
				m_InFreeSpin = true;
			}
			#endregion freeGame
			#region miniGame
			// game holds the mini-game id for the mission. Its presence also starts the mini-game
			// and reports the bonusGame10 achievement.
			if(node.Attributes["game"] != null)
			{
				m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
				
				m_IsStartMiniGame = true;
				m_NowMission.MiniGame = int.Parse(node.Attributes["game"].Value);

				if(m_ControlMgr.PlatformType == EM_PlatformType.Amazon)
				{
					m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.bonusGame10);
				}
			}
			#endregion
			#region iconChange

			// Sets m_IsMaxNumIconShow when a line-0 win reaches a position at or past the
			// threshold of the last row. With a threshold of 12, positions "2,7,12" set it. For
			// other lines, a count of exactly 5 sets it. tempLineIndex advances only on line-0
			// entries, and the flag is never cleared here.
			int tempLineIndex = 0;
			for(int i = 0; i <  m_winNum.Count; i ++)
			{
				if(m_winLine[i] == 0)
				{
					string[] templines = m_winLineList[tempLineIndex++].Split(new char[]{','});
					
					Debuger.Log("m_AddIconEachRow:"+m_AddIconEachRow[m_RowCount -1]);
					
					for(int j = 0; j < templines.Length; j ++)
					{
						if(int.Parse(templines[j]) >= m_AddIconEachRow[m_RowCount -1])
						{
							m_IsMaxNumIconShow = true;
							break;
						}
					}
				}
				else
				{
					if(m_winNum[i] == 5)
					{
						m_IsMaxNumIconShow = true;
					}
				}
			}
			#endregion
			#region isWildCh
			// Format is "indices" or "indices_rows". The indices are added to m_ChangeWildIndex
			// without removing duplicates or clearing the list first, then sorted. Rows go to
			// m_ChangeWildRow.
			if(node.Attributes["isWildCh"] != null)
			{
				m_IsChangeWild = true;
				string[] tempstrs = node.Attributes["isWildCh"].Value.Split(new char[]{'_'});
				string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
				if (tempstrs.Length > 1)
				{
					
					string[] tempstrs2 = tempstrs[1].Split(new char[]{','});
					for (int i = 0; i < tempstrs2.Length; i ++)
					{
						m_ChangeWildRow.Add(int.Parse(tempstrs2[i]));
					}
					for (int i = 0; i < tempstrs1.Length; i ++)
					{
						m_ChangeWildIndex.Add(int.Parse(tempstrs1[i]));
					}
					m_ChangeWildIndex.Sort();
				}
				else
				{
					for (int i = 0; i < tempstrs1.Length; i ++)
					{
						m_ChangeWildIndex.Add(int.Parse(tempstrs1[i]));
					}
					m_ChangeWildIndex.Sort();
				}
				
				
				
			}
			// The collect indices join the same list, but only those not already in it, and the
			// list is then re-sorted.
			if(node.Attributes["collectWildCh"] != null)
			{
				m_IsChangeWild = true;
				string[] tempstrs = node.Attributes["collectWildCh"].Value.Split(new char[]{','});
				if (tempstrs.Length >= 1)
				{
					for (int i = 0; i < tempstrs.Length; i ++)
					{
						if(!m_ChangeWildIndex.Contains( int.Parse(tempstrs[i])))
						{
							m_ChangeWildIndex.Add(int.Parse(tempstrs[i]));
						}
					}
					m_ChangeWildIndex.Sort();
				}
			}
			
			// Format is "indices_num", and the value must contain '_'. ChIconNum is always taken
			// from the second part. Indices are merged without duplicates only when the first part
			// is non-empty.
			if(node.Attributes["iconCh"] != null)
			{
				string[] tempstrs = node.Attributes["iconCh"].Value.Split(new char[]{'_'});
				string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
				
				ChIconNum = tempstrs[1];
				
				if (tempstrs[0] != string.Empty)
				{
					m_IsChangeWild = true;
					for (int i = 0; i < tempstrs1.Length; i ++)
					{
						if(!m_ChangeWildIndex.Contains( int.Parse(tempstrs1[i])))
						{
							m_ChangeWildIndex.Add(int.Parse(tempstrs1[i]));
						}
					}
					m_ChangeWildIndex.Sort();
				}
			}else{
				ChIconNum = null;
			}
			
			#endregion
			#region symbol
			// Format is "type_index". The type is cast straight to EM_IconBlockType. The comb
			// movie plays only if the mission requires the CombBlock trigger.
			if(node.Attributes["isSymbol"] != null)
			{
				string[] tempstrs = node.Attributes["isSymbol"].Value.Split(new char[]{'_'});
				
				m_BlockType = (EM_IconBlockType)(int.Parse(tempstrs[0]));
				m_BlockIconIndex = int.Parse(tempstrs[1]);
				
				if(m_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
				{
					m_IsPlayCombMovie = true;
				}
				else
				{
					m_IsPlayCombMovie = false;
				}
			}
			else
			{
				m_BlockType = EM_IconBlockType.None;
			}
			#endregion
			#region isCombi
			// Fields are "video_a_b_index_x_indexType", so at least six fields are needed. a=3
			// with b>=3 gives 3x3, and a=4 or 5 with b=3, 4 or 5 gives a×b. For example,
			// "2_4_5_9_0_1" gives BigIcon4x5. Any other pair leaves the previous type in place.
			if(node.Attributes["isCombi"] != null)
			{
				string[] tempstrs = node.Attributes["isCombi"].Value.Split(new char[]{'_'});
				
				m_BigIconVideo = int.Parse(tempstrs[0]);
				
				if (int.Parse (tempstrs[1]) == 3 && int.Parse(tempstrs[2]) >= 3) 
				{
					m_BigIconAdminType = EM_BigAdminType.BigIcon3x3;
				} 
				else if (int.Parse (tempstrs[1]) == 4) 
				{
					if (int.Parse (tempstrs[2]) == 3) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon4x3;
					} 
					else if (int.Parse (tempstrs[2]) == 4) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon4x4;
					} 
					else if (int.Parse (tempstrs[2]) == 5) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon4x5;
					}
				}
				else if (int.Parse (tempstrs[1]) == 5) 
				{
					if (int.Parse (tempstrs[2]) == 3) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon5x3;
					} 
					else if (int.Parse (tempstrs[2]) == 4) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon5x4;
					} 
					else if (int.Parse (tempstrs[2]) == 5) 
					{
						m_BigIconAdminType = EM_BigAdminType.BigIcon5x5;
					}
				}

				m_BigIconAdminIndex = int.Parse(tempstrs[3]);

				m_BigIconAdminIndexType = int.Parse(tempstrs[5]);
			}
			#endregion
			#region isLock
			// Locks are applied only while a free round continues: freerst must be present and
			// FreeTime still above 0.
			if(node.Attributes["isLock"] != null && node.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
			{
				CheckLockWild(node.Attributes["isLock"].Value);
			}
			if(node.Attributes["iconLock"] != null && node.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
			{
				CheckLockIcon(node.Attributes["iconLock"].Value);
			}
			
			#endregion
			#region StanWild
			

			// The stand wild position and its start copy get the same value. When isExpWild is
			// absent, both keep their earlier values.
			if(node.Attributes["isExpWild"] != null)
			{
				V_StandWildPos = node.Attributes["isExpWild"].Value;
				V_StartStandWildPos = V_StandWildPos;

			}
			if(node.Attributes["ExpwildMul"] != null)
			{
				V_StandWildRate = int.Parse(node.Attributes["ExpwildMul"].Value);
			}
			else
			{
				V_StandWildRate = 1;
			}
			#endregion

			// Icon ids are written by index into m_slotsIcon, which must already hold that many
			// slots. CheckAddIcon runs for each position after it is written, and
			// CheckSpecAndShow2 runs once all are written. Blocks below read m_slotsIcon, so this
			// step has to come before them.
			if(node.Attributes["icons"] != null)
			{
				string[] tempstrs = node.Attributes["icons"].Value.Split(new char[]{','});


				m_AddIconDList.Clear();
				m_AddIconOnce.Clear();
				
				for (int i = 0; i < tempstrs.Length; i ++)
				{
					m_slotsIcon[i] = int.Parse(tempstrs[i]);
					
					CheckAddIcon(i);
				}
				
				CheckSpecAndShow2();
			}
			else
			{
				stuffSlotsIcon2();
			}
			
			
			#region toFreeSpin
			// With no lone icon set, the raw position list is stored. Otherwise the list is
			// filtered so that at most one position per row is kept, and only positions whose icon
			// id is above 20.
			if(node.Attributes["isToCh"] != null)
			{
				if(V_LoneIconIcon == string.Empty)
				{
					V_FreeSpinAniPos = node.Attributes["isToCh"].Value;
				}
				else
				{
					List<int> ints = new List<int>();
					
					List<string> tempIntR = new List<string>();
					
					string[] tempstrs = node.Attributes["isToCh"].Value.Split(new char[]{','});

					int temp = 0;
					
					for (int i = 0; i < tempstrs.Length; i ++)
					{
						temp = F_GetRowNum(int.Parse(tempstrs[i]));
						
						// A row is marked as used only after a position in it passes the icon
						// test. So a later position in the same row can still be kept if an
						// earlier one failed the test.
						if(!tempIntR.Contains(temp.ToString()) && m_slotsIcon[int.Parse(tempstrs[i])] > 20)
						{
							ints.Add(int.Parse(tempstrs[i]));
							
							tempIntR.Add(temp.ToString());
						}
					}
					
					ints.Sort();
					string tempee = string.Empty;
					
					for (int j = 0; j < ints.Count; j ++)
					{
						tempee += ints[j];
						if(j < ints.Count -1)
						{
							tempee += ",";
						}
					}
					
					
					
					// The sorted positions are joined with commas, for example [3,14] gives
					// "3,14". An empty result leaves the previous stand wild positions unchanged.
					if(tempee != string.Empty)
					{
						V_StandWildPos = tempee;
						V_StartStandWildPos = V_StandWildPos;
					}
					
					Debug.Log(V_StandWildPos);
				}
				
			}
			#endregion
			#region wildMutipite
			// The wild multiplier defaults to 1 when absent, and the high-value multiplier below
			// defaults to 0.
			if(node.Attributes["wildMultiply"] != null)
			{
				m_MutliWild = int.Parse(node.Attributes["wildMultiply"].Value);
			}
			else
			{
				m_MutliWild = 1;
			}
			#endregion

			#region MutipyHightValueIcon
			if(node.Attributes["wildMulIcon"] != null)
			{
				m_MutliHighValue = int.Parse(node.Attributes["wildMulIcon"].Value);
			}
			else
			{
				m_MutliHighValue = 0;
			}
			#endregion
			#region isReveal
			// Format is "positions_iconIndex". The positions list is rebuilt, and the reveal flag
			// is set only while the attribute is present.
			if(node.Attributes["isReveal"] != null)
			{
				string[] tempStrs = node.Attributes["isReveal"].Value.Split(new char[]{'_'});
				m_RevealList.Clear();
				string[] tempiconStrs = tempStrs[0].Split(new char[]{','});
				for (int i = 0; i < tempiconStrs.Length; i ++)
				{
					m_RevealList.Add(int.Parse(tempiconStrs[i]));
				}
				m_RevealIconIndex = tempStrs[1];

				m_IfReveal = true;
			}
			else
			{
				m_RevealList.Clear();
				m_RevealIconIndex = string.Empty;
				
				m_IfReveal = false;
			}
			#endregion
			
			
			
			
			
			#region play
			// Format is "type:data;type:data". The integer type is cast to EM_NewPlayType, and
			// types not listed fall to default and are ignored. Only the types present are
			// touched, so the state of absent types carries over. Each entry must contain ':'.
			if(node.Attributes["play"] != null)
			{
				MissionDB.MissionInfo tempNowMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
				
				string[] tempArr1 = node.Attributes["play"].Value.Split(new char[]{';'});
				
				for(int i1 = 0; i1 < tempArr1.Length; i1 ++)
				{
					string[] tempArr2 = tempArr1[i1].Split(new char[]{':'});
					
					int tempPlayType = int.Parse(tempArr2[0]);
					EM_NewPlayType tempPType = (EM_NewPlayType)tempPlayType;
					switch(tempPType)
					{
					// A comma list replaces the icon list, and empty data clears it.
					// TwoScatterSelect below does the same for the scatter list.
					case EM_NewPlayType.GoldSelect:
						if(tempArr2[1] != string.Empty)
						{
							GoldSelectIcon = new List<string>(tempArr2[1].Split(new char[]{','}));
						}else{
							GoldSelectIcon.Clear();
						}
						
						break;
					case EM_NewPlayType.TwoScatterSelect:
						if(tempArr2[1] != string.Empty)
						{
							ScatterSelectIcon = new List<string>(tempArr2[1].Split(new char[]{','}));
						}else{
							ScatterSelectIcon.Clear();
						}
						
						break;
					// Format is "positions_count". Each position is added with 0, then count extra
					// keys "100"+j are added with 1. For example, "4,9_2" gives 4→0, 9→0, 1000→1,
					// 1001→1.
					case EM_NewPlayType.Alight:
						if (tempArr2[1] != string.Empty)
						{
							m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
							string[] alights = tempArr2[1].Split(new char[]{'_'});

							string[] tempAlights = alights[0].Split(new char[]{','});
							foreach (string tempStr in tempAlights)
							{
								
								m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Add(tempStr,0);
							}

							if(alights[1] != "0")
							{
								for (int j = 0; j < int.Parse(alights[1]); j++)
								{
									m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Add(100.ToString()+j.ToString(),1);
								}
							}
							
						}
						else
						{
							m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
						}
						
						break;
					// Format is "minor,major,grand_now_all_info_bonus". The count in the third
					// field goes to RespinSpinNumAll and the second to RespinSpinNumNow. A now
					// count above 0 marks a new respin.
					case EM_NewPlayType.ReSpinNew:
						if (tempArr2[1] != string.Empty)
						{
							string[] Respins = tempArr2[1].Split(new char[]{'_'});
							string[] onceRespins = Respins[0].Split(new char[]{','});
							tempNowMission.OnceMinor = long.Parse(onceRespins[0]);
							tempNowMission.OnceMajor = long.Parse(onceRespins[1]);
							tempNowMission.OnceGrand = long.Parse(onceRespins[2]);
							
							if(Respins.Length >= 3)
							{
								tempNowMission.RespinSpinNumAll = int.Parse(Respins[2]);
								tempNowMission.RespinSpinNumNow = int.Parse(Respins[1]);
							}
							else
							{
								tempNowMission.RespinSpinNumAll = 0;
								tempNowMission.RespinSpinNumNow = 0;
							}
							if (tempNowMission.RespinSpinNumNow > 0)
							{
								tempNowMission.m_IfNewRespin = true;
							}
							else
							{
								tempNowMission.m_IfNewRespin = false;
							}
							
							// RespinNewInfo changes only when a fourth field exists; otherwise it
							// keeps its previous array.
							if(Respins.Length >= 4)
							{
								tempNowMission.RespinNewInfo = Respins[3].Split(new char[]{','});
							}
							
							// A fifth field replaces m_lastWin with the respin bonus. With
							// "10,20,30_2_3_a,b_500", m_lastWin becomes 500.
							if(Respins.Length >= 5)
							{
								tempNowMission.RespinBonus = long.Parse(Respins[4]);
								tempNowMission.RespinBonusStart = true;
								m_lastWin =  tempNowMission.RespinBonus;
							}
							else
							{
								tempNowMission.RespinBonusStart = false;
								tempNowMission.RespinBonus = 0;
							}
						}
						else
						{
							tempNowMission.RespinBonusStart = false;
							tempNowMission.m_IfNewRespin = false;
							tempNowMission.RespinBonus = 0;
							tempNowMission.RespinSpinNumAll = 0;
							tempNowMission.RespinSpinNumNow = 0;
							tempNowMission.OnceMinor = 0;
							tempNowMission.OnceMajor = 0;
							tempNowMission.OnceGrand = 0;
							tempNowMission.RespinNewInfo = null;
						}
						
						break;
					// Format is "jp|jp_bonus,bonus[_now_pos[_ch,ch]]". The current bonus and
					// position need a third and a fourth field together, and HasCollectIconJackPot
					// is only ever set true here.
					case EM_NewPlayType.CollectIconJackPot:
						if (tempArr2[1] != string.Empty)
						{
							string[] collectjp = tempArr2[1].Split(new char[]{'_'});
							tempNowMission.CollectIconJackPot = collectjp[0].Split(new char[]{'|'});
							tempNowMission.CollectIconBonus = collectjp[1].Split(new char[]{','});

							if (collectjp.Length > 2)
							{
								tempNowMission.CollectIconBonusNow = collectjp[2];
								tempNowMission.CollectIconBonusPos = int.Parse(collectjp[3]);

								m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = true;
							}

							if (collectjp.Length > 4)
							{
								m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = collectjp[4].Split(new char[]{','});
							}
							else
							{
								m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = null;
							}
						}
						else
						{
							m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = null;
							tempNowMission.CollectIconBonusNow = null;
							tempNowMission.CollectIconJackPot = null;
							tempNowMission.CollectIconBonus = null;
							tempNowMission.CollectIconBonusPos = 0;
						}
						break;
					// Format is "minor,major,grand[_positions[_reward]]". OnceCollectNum is the
					// number of positions, so "5,10,50_3,7_2" gives 2 positions and a reward of 2.
					// The reward is also copied to StartRewardTopCollectNum as an int.
					case EM_NewPlayType.OnceJackPot:
						if (tempArr2[1] != string.Empty)
						{
							string[] onceJP = tempArr2[1].Split(new char[]{'_'});
							string[] onceJPs = onceJP[0].Split(new char[]{','});
							
							tempNowMission.OnceMinor = long.Parse(onceJPs[0]);
							tempNowMission.OnceMajor = long.Parse(onceJPs[1]);
							tempNowMission.OnceGrand = long.Parse(onceJPs[2]);
							
							if (onceJP.Length > 1)
							{
								tempNowMission.OnceCollectPos = onceJP[1].Split(new char[]{','});
								tempNowMission.OnceCollectNum = tempNowMission.OnceCollectPos.Length;

								m_hasOnceJackPotCollect = true;
								if (onceJP.Length > 2)
								{
									tempNowMission.OnceRewardNum = long.Parse(onceJP[2]);
									StartRewardTopCollectNum = int.Parse(onceJP[2]);
									Debug.Log("一次性JackPot"+onceJP[0]+"第二组参数"+onceJP[1]+"第三组参数"+onceJP[2]);
								}
								else
								{
									tempNowMission.OnceRewardNum = 0;
								}
							}
							else
							{
								tempNowMission.OnceCollectPos = null;
								tempNowMission.OnceRewardNum = 0;			
							}
						}
						else
						{
							tempNowMission.OnceMinor = 0;
							tempNowMission.OnceMajor = 0;
							tempNowMission.OnceGrand = 0;
							tempNowMission.OnceCollectPos = null;
							tempNowMission.OnceRewardNum = 0;
						}
						break;
					// Format is "all_now_reward_positions" plus optional fields. The total length
					// selects the variant. With 6 fields, coins come from field 5. With 7, fields
					// 5 and 6 are the free-spin multiplier and count, followed by costNeedUseInfo.
					// With 9, coins are field 5 times field 6, so 200 and 3 give 600.
					// HasTopCollect is only set true.
					case EM_NewPlayType.TopCollectMove:
						if (tempArr2[1] != string.Empty)
						{
							string[] TopFeatures = tempArr2[1].Split(new char[]{'_'});
							AllTopCollectNum = float.Parse(TopFeatures[0]);
							NowTopCollectNum = float.Parse(TopFeatures[1]);
							RewardTopCollectNum = int.Parse(TopFeatures[2]);

							if (TopFeatures[3] != string.Empty)
							{
								TopCollectIconPos = TopFeatures[3].Split(new char[]{','});
								HasTopCollect = true;
							}
							
							if (TopFeatures.Length == 6)
							{
								RewardCoins = long.Parse(TopFeatures[5]);
								StartRewardTopCollectNum = int.Parse(TopFeatures[4]);
							}

							if (TopFeatures.Length == 7)
							{
								FreeSpinMult = int.Parse(TopFeatures[5]);
								FreeSpinNum = int.Parse(TopFeatures[6]);
								
								costNeedUseInfo();
								StartRewardTopCollectNum = int.Parse(TopFeatures[4]);
							}
							if (TopFeatures.Length == 9)
							{
								OnlyRewardCoins = long.Parse(TopFeatures[5]);
								RewardCoins = long.Parse(TopFeatures[5]) * long.Parse(TopFeatures[6]);
								TopCollectMinigame = TopFeatures[8].Split(new char[]{','});
								StartRewardTopCollectNum = int.Parse(TopFeatures[4]);
							}
						}
						else
						{
							StartRewardTopCollectNum = 0;
						}

						break;
					// This replaces the m_FreeBet value set from the freebet attribute earlier,
					// because play entries are parsed afterwards.
					case EM_NewPlayType.FreeBetNew:
						if (tempArr2[1] != string.Empty)
						{
							m_FreeBet = int.Parse(tempArr2[1]);
						}
						else
						{
							m_FreeBet = 0;
						}
						break;
					// The reward panel is looked up by name on each call, and one wild object is
					// created for each listed position. Empty data does nothing.
					case EM_NewPlayType.ChangeWildRom:
						if(tempArr2[1] != string.Empty)
						{
							string[] changewilds = tempArr2[1].Split(new char[]{'_'});
							
							string[] changewildpos = changewilds[0].Split(new char[]{','});
							
							
							SlotsRewardMgr rewardmgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
							for (int temp = 0; temp < changewildpos.Length; temp++)
							{
								rewardmgr.CreatWildObj(int.Parse(changewildpos[temp]), rewardmgr.RewardAnim_pre, false);
							}
						}
						
						
						break;
					// Format is "positions_flag". The event flag is true only when the second part
					// parses to 1.
					case EM_NewPlayType.MiddleBigIcon:
						
						if(tempArr2[1] != string.Empty)
						{
							string[] md = tempArr2[1].Split(new char[]{'_'});
							
							m_MiddleBigIconList.Clear();
							string[] md1 = md[0].Split(new char[]{','});
							for (int i = 0; i < md1.Length; i++)
							{							
								m_MiddleBigIconList.Add(md1[i]);
							}
							m_IfMiddleBigIconEvent = int.Parse(md[1]) == 1? true:false;
							m_IfMiddleBigIcon = true;
							
						}
						else
						{
							m_MiddleBigIconList.Clear();
							m_IfMiddleBigIconEvent = false;
							m_IfMiddleBigIcon = false;
						}
						
						break;
					// Format is "positions_num". The positions are also turned into a special-win
					// string, for example [4,9] gives "0,13,4_9", and passed to SplitSpecWinStr.
					// This upgrades the result the same way the special attribute does.
					case EM_NewPlayType.FreeSpinAdd:
						if(tempArr2[1] != string.Empty)
						{
							string[] fa = tempArr2[1].Split(new char[]{'_'});
							
							m_FreeSpinAddList.Clear();
							string[] fa1 = fa[0].Split(new char[]{','});
							for (int i = 0; i < fa1.Length; i++)
							{
								m_FreeSpinAddList.Add(int.Parse(fa1[i]));
							}
							m_FreeSpinAddNum = int.Parse(fa[1]);
							m_IfFreeSpinAdd = true;
							
							string tempstring = "0,13,";
							for (int i = 0; i < m_FreeSpinAddList.Count; i++)
							{
								tempstring += m_FreeSpinAddList[i];
								
								if (i < m_FreeSpinAddList.Count -1)
								{			
									tempstring += "_";
								}
							}
							
							SplitSpecWinStr(tempstring);
							
							if(m_SlotsResult == EM_RewardStyle.noReward)
							{
								m_SlotsResult = EM_RewardStyle.SpecialReward;
							}
							else
							{
								m_SlotsResult = EM_RewardStyle.goldAndSpecial;
							}
							m_Speconce = true;
						}
						else
						{
							m_FreeSpinAddList.Clear();
							m_FreeSpinAddNum = 0;
							m_IfFreeSpinAdd = false;
						}
						
						break;
					// Format is "start_dir_end,end". The end list is cleared first; empty data
					// resets all three fields.
					case EM_NewPlayType.CompassWild:
						
						
						if(tempArr2[1] != string.Empty)
						{
							m_IfCompassWild = true;
							
							m_CompassWildEndPos.Clear();
							string[] cwd = tempArr2[1].Split(new char[]{'_'});
							m_CompassWildStartPos = int.Parse(cwd[0]);
							m_CompassWildDir = int.Parse(cwd[1]);
							string[] cwd2 = cwd[2].Split(new char[]{','});
							for(int i = 0;i<cwd2.Length;i++)
							{
								m_CompassWildEndPos.Add(int.Parse(cwd2[i]));
							}
						}
						else
						{
							m_IfCompassWild = false;
							
							
							m_CompassWildStartPos = 0;
							m_CompassWildDir = 0;
							m_CompassWildEndPos.Clear();
						}
						
						break;	

					// Format is "result_rewards". A result of 3 or more, with m_TurntableType
					// parsing below 3, sets the turntable flag. Any other combination starts free
					// spins instead.
					case EM_NewPlayType.TurntableScattar:
						if(tempArr2[1] != string.Empty)
						{
							m_TurntableScattarList.Clear();

							string[] tempParam = tempArr2[1].Split(new char[]{'_'});
							
							m_TurntableScattarResult = int.Parse(tempParam[0]);
							if (m_TurntableScattarResult >= 3 && int.Parse(m_TurntableType) < 3)
							{
								m_IfTurntableScattar = true;
							}
							else
							{
								m_IfTurntableFreeSpin = true;
								
								m_IsNewFreeSpin = true;
								m_IsNewFreeSpin2 = true;

								string cwd = "0,13,";
								List<int> cwd2 = new List<int>();
								// Positions whose icon id is 9 are collected into a special
								// string, so positions 2 and 11 give "0,13,2_11". This path leaves
								// m_IfTurntableScattar unchanged.
								for (int i = 0; i < m_slotsIcon.Count; i++)
								{
									if (m_slotsIcon[i] == 9)
									{
										cwd2.Add(i);
									}
								}
								for (int i = 0; i < cwd2.Count; i++)
								{
									cwd += cwd2[i];
									if (i < cwd2.Count - 1)
									{
										cwd += "_";
									}
								}


								SplitSpecWinStr(cwd);
								
								if (m_SlotsResult == EM_RewardStyle.noReward)
								{
									m_SlotsResult = EM_RewardStyle.SpecialReward;
								}
								else
								{
									m_SlotsResult = EM_RewardStyle.goldAndSpecial;
								}
								m_Speconce = true;
							}
							string[] reward = tempParam[1].Split(new char[]{','});
							for(int i = 0;i<reward.Length;i++)
							{
								m_TurntableScattarList.Add(int.Parse(reward[i]));
							}
						}
						else
						{
							m_IfTurntableScattar = false;
							m_IfTurntableFreeSpin = false;
							m_TurntableScattarResult = 0;
							m_TurntableScattarList.Clear();
						}
						break;
					// Same parsing as TurntableScattar, but without the free-spin path. The flag
					// is set false whenever the threshold test fails.
					case EM_NewPlayType.TurntableScattar2:
						if(tempArr2[1] != string.Empty)
						{
							m_TurntableScattarList.Clear();
							
							string[] tempParam = tempArr2[1].Split(new char[]{'_'});
							
							m_TurntableScattarResult = int.Parse(tempParam[0]);
							if (m_TurntableScattarResult >= 3 && int.Parse(m_TurntableType) < 3)
							{
								m_IfTurntableScattar = true;
							}
							else
							{
								m_IfTurntableScattar = false;
							}

							string[] reward = tempParam[1].Split(new char[]{','});
							for(int i = 0;i<reward.Length;i++)
							{
								m_TurntableScattarList.Add(int.Parse(reward[i]));
							}
						}
						else
						{
							m_IfTurntableScattar = false;
							m_IfTurntableFreeSpin = false;
							m_TurntableScattarResult = 0;
							m_TurntableScattarList.Clear();
						}
						break;
					// The indices are appended to m_ChangeWildIndex2 without clearing it first,
					// then sorted, and the icon comes from the second part. IconWild2 below
					// behaves identically.
					case EM_NewPlayType.IconWild:
						if(tempArr2[1] != string.Empty)
						{
							m_IsChangeWild2 = true;
							string[] tempstrs = tempArr2[1].Split(new char[]{'_'});
							string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
							for (int i = 0; i < tempstrs1.Length; i ++)
							{
								m_ChangeWildIndex2.Add(int.Parse(tempstrs1[i]));
							}
							m_ChangeWildIndex2.Sort();
							m_ChangeWildIcon2 = int.Parse(tempstrs[1]);
						}
						else
						{
							m_IsChangeWild2 = false;
							m_ChangeWildIndex2.Clear();
							m_ChangeWildIcon2 = 0;
						}
						break;
					case EM_NewPlayType.IconWild2:
						if(tempArr2[1] != string.Empty)
						{
							m_IsChangeWild2 = true;
							string[] tempstrs = tempArr2[1].Split(new char[]{'_'});
							string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
							for (int i = 0; i < tempstrs1.Length; i ++)
							{
								m_ChangeWildIndex2.Add(int.Parse(tempstrs1[i]));
							}
							m_ChangeWildIndex2.Sort();
							m_ChangeWildIcon2 = int.Parse(tempstrs[1]);
						}
						else
						{
							m_IsChangeWild2 = false;
							m_ChangeWildIndex2.Clear();
							m_ChangeWildIcon2 = 0;
						}
						break;
					// The first two comma values of the first part become a new two-element list.
					// Fewer than two values throws.
					case EM_NewPlayType.IconWild3:
						if(tempArr2[1] != string.Empty)
						{
							string[] tempstrs = tempArr2[1].Split(new char[]{'_'});
							string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
							m_FlyRankNum = new List<int>{int.Parse(tempstrs1[0]),int.Parse(tempstrs1[1])};
						}
						else
						{
							m_FlyRankNum.Clear();
						}
						break;
					// As with IconWild, the indices are appended to m_BigRankWildIndex without
					// clearing it first, then sorted.
					case EM_NewPlayType.BigRankWild:
						if(tempArr2[1] != string.Empty)
						{
							m_IsBigRankWild = true;
							string[] tempstrs = tempArr2[1].Split(new char[]{'_'});
							string[] tempstrs1 = tempstrs[0].Split(new char[]{','});
							for (int i = 0; i < tempstrs1.Length; i ++)
							{
								m_BigRankWildIndex.Add(int.Parse(tempstrs1[i]));
							}
							m_BigRankWildIndex.Sort();
							m_BigRankWildIcon = int.Parse(tempstrs[1]);
						}
						else
						{
							m_IsBigRankWild = false;
							m_BigRankWildIndex.Clear();
							m_BigRankWildIcon = 0;
						}
						break;
					// Format is "time_icon_per_positions_bonus". m_IfHotSymbol is forced true
					// first, so the following branch runs every time. Empty positions set the
					// bonus to 0 and leave m_IfHotSymbolOnce as it was. The HotSymbol event is
					// sent in either case.
					case EM_NewPlayType.HotSymBol:
						if(tempArr2[1] != string.Empty)
						{
							string[] tempstrs = tempArr2[1].Split(new char[]{'_'});
							
							if(!m_IfHotSymbol)
							{
								m_IfHotSymbol = true;
							}
							
							if(m_IfHotSymbol)
							{
								
								m_HotSymbolTime = int.Parse(tempstrs[0]);
								m_HotSymbolIcon = int.Parse(tempstrs[1]);
								m_HotSymbolPos.Clear();
								m_HotSymbolBonusPer = float.Parse(tempstrs[2]);
								if(tempstrs[3] == string.Empty)
								{
									m_HotSymbolBonus = 0;
								}
								else
								{
									
									string[] tempstrs1 = tempstrs[3].Split(new char[]{','});
									for (int i = 0; i < tempstrs1.Length; i ++)
									{
										m_HotSymbolPos.Add(int.Parse(tempstrs1[i]));
									}
									m_HotSymbolBonus = float.Parse(tempstrs[4]);
									
									m_IfHotSymbolOnce = true;
								}
								m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HotSymbol,null);
							}
							else
							{
								m_IfHotSymbolOnce = false;
								m_HotSymbolTime = 0;
								
								m_HotSymbolBonusPer = 0;
								m_HotSymbolIcon = 0;
								m_HotSymbolPos.Clear();
								m_HotSymbolBonus = 0;
							}
							
							
						}
						else
						{
							
							m_HotSymbolTime = 0;
							
							m_HotSymbolBonusPer = 0;
							m_HotSymbolIcon = 0;
							m_HotSymbolPos.Clear();
							m_HotSymbolBonus = 0;
						}
						break;
					case EM_NewPlayType.SpinWin:
						if(tempArr2[1] != string.Empty)
						{
							m_FreeBet = int.Parse(tempArr2[1]);
						}
						else
						{
							m_FreeBet = 0;
						}
						break;
					case EM_NewPlayType.SpinWin2:
						if(tempArr2[1] != string.Empty)
						{
							m_FreeBet = int.Parse(tempArr2[1]);
						}
						else
						{
							m_FreeBet = 0;
						}
						break;
					// Format is "positions_amounts". Each position is paired by index with an
					// amount, so "4,9_2,3" maps 4→2 and 9→3.
					case EM_NewPlayType.ScattarExtra :
						if(tempArr2[1] != string.Empty)
						{

							string[] sca = tempArr2[1].Split(new char[]{'_'});
							m_ScattarExtraNum.Clear();
							m_ScattarExtraPos.Clear();
							string[] sca1 = sca[0].Split(new char[]{','});
							for (int i = 0; i < sca1.Length; i++)
							{
								m_ScattarExtraPos.Add(sca1[i]);
							}
							string[] sca2 = sca[1].Split(new char[]{','});
							for (int i = 0; i < sca2.Length; i++)
							{
								m_ScattarExtraNum.Add(sca1[i], sca2[i]);
							}
							
						}
						else
						{
							m_ScattarExtraPos.Clear();
							m_ScattarExtraNum.Clear();
						}
						break;
					// Format is "positions_total". The per-position share is the long quotient, so
					// a total of 1000 over 3 positions gives 333. An empty positions part clears
					// the bonus state.
					case EM_NewPlayType.PositionBonus:
						if(tempArr2[1] != string.Empty)
						{
							
							string[] posbon = tempArr2[1].Split(new char[]{'_'});
							m_PositionBonusPos.Clear();
							if(posbon[0] == string.Empty)
							{
								m_IfPositionBonusOnce = false;
								m_PositionBonusBonus = 0;
								m_PositionBonusBonusOne = 0;
							}
							else
							{
								string[] posbon1 = posbon[0].Split(new char[]{','});
								for (int i = 0; i < posbon1.Length; i ++)
								{
									m_PositionBonusPos.Add(int.Parse(posbon1[i]));
								}
								m_PositionBonusBonus = long.Parse(posbon[1]);
								
								m_IfPositionBonusOnce = true;
								m_PositionBonusBonusOne = m_PositionBonusBonus/m_PositionBonusPos.Count;
							}
						}
						else
						{
							m_IfPositionBonusOnce = false;
							m_PositionBonusPos.Clear();
							m_PositionBonusBonus = 0;
							m_PositionBonusBonusOne = 0;
						}
						break;
					// Format is "num_all_reg-p,p|reg-p,p". Each '|' group maps a key to its
					// position list. A num below 2 sends the Respin event with "2".
					case EM_NewPlayType.Respin:
						if(tempArr2[1] != string.Empty)
						{
							m_RespinAnim.Clear();
							
							string[] resp = tempArr2[1].Split(new char[]{'_'});
							
							m_RespinNum = int.Parse(resp[0]);
							
							m_RespinAll = int.Parse(resp[1]);
							if (m_RespinNum < 2)
							{
								m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin,"2");
							}
							
							string[] resplist = resp[2].Split(new char[]{'|'});
							for (int j = 0; j < resplist.Length; j ++)
							{
								int tempreg = 0;
								
								List<int> tempList = new List<int>();
								
								string[] splitstr = resplist[j].Split(new char[]{'-'});
								
								tempreg = int.Parse(splitstr[0]);
								
								string[] tempiconpos = splitstr[1].Split(new char[]{','});
								for (int k = 0; k < tempiconpos.Length; k++)
								{
									tempList.Add(int.Parse(tempiconpos[k]));
								}
								
								m_RespinAnim.Add(tempreg,tempList);
							}
							
							m_IfRespin = true;
						}
						else
						{
							m_IfRespin = false;
							m_RespinNum = -1;
							m_RespinAll = 0;
							m_RespinAnim.Clear();
						}
						break;
						#region IndiaGenie
					// Format is "positions_now_full_flag". With flag "1", the bonus is chosen by
					// whether the current count plus the new positions reaches full, and the
					// result is upgraded.
					case EM_NewPlayType.GeniesCollect:
						if(tempArr2[1] != string.Empty)
						{
							string[] tempstr = tempArr2[1].Split(new char[]{'_'});
							string[] tempstrs =  tempstr[0].Split(new char[]{','});
							
							int tempInt = (int)(float.Parse(tempstr[1]));
							
							
							m_IconFullNum = int.Parse(tempstr[2]);
							
							m_IfGetMiniGame = tempstr[3] == "1";
							
							if(m_IfGetMiniGame)
							{
								if(tempstr[0] != string.Empty)
								{
									if(m_IconNowNum+tempstrs.Length >= m_IconFullNum)
									{
										m_IfGetDiamondBonus = true;
										m_IfGetDiamondBonus2 = false;
										
									}
									else
									{
										m_IfGetDiamondBonus = false;
										m_IfGetDiamondBonus2 = true;
									}
								}
								else
								{
									m_IfGetDiamondBonus = false;
									m_IfGetDiamondBonus2 = true;
								}
								
								if(m_SlotsResult == EM_RewardStyle.noReward)
								{
									m_SlotsResult = EM_RewardStyle.SpecialReward;
								}
								else
								{
									m_SlotsResult = EM_RewardStyle.goldAndSpecial;
								}
							}
							else
							{
								
								m_IfGetDiamondBonus = false;
								m_IfGetDiamondBonus2 = false;
							}
							
							// The count is advanced only when the server's count differs from the
							// local one and positions are listed. It then wraps once by full, so 8
							// plus 3 positions with full 10 gives 1.
							if(m_IconNowNum != tempInt)
							{
								if(tempstr[0] != string.Empty)
								{
									m_DiamondList.Clear();
									for (int i = 0; i < tempstrs.Length; i ++)
									{
										m_DiamondList.Add(int.Parse(tempstrs[i]));
									}
									m_IfGetDiamond = true;
									m_IconNowNum+=tempstrs.Length;
									
									if (m_IconNowNum >= m_IconFullNum)
									{
										m_IconNowNum -= m_IconFullNum;
									}
								}
								else
								{
									m_IfGetDiamond = false;
								}
							}
							else
							{
								m_IfGetDiamond = false;
							}
							
							
							// A full value of 0 does not overwrite the saved old full value. The
							// icon bonus and collection values are zeroed for this type.
							if(m_IconFullNum != 0)
							{
								m_IconFullNumOld = m_IconFullNum;
							}
							m_IconBonus = 0;
							m_IconColl = 0;
						}
						
						break;
					// Fields are "icon_positions_bonusText_count_full_bonus_coll". A coll above 0
					// sets the diamond bonus. The diamond list is refreshed when the count changed
					// or the bonus is set.
					case EM_NewPlayType.WalletBar:
						
						
						if(tempArr2[1] != string.Empty)
						{
							string[] tempstr = tempArr2[1].Split(new char[]{'_'});
							
							m_WalletIcon = int.Parse(tempstr[0]);
							
							m_WalletIconBonus = tempstr[2];
							
							int ss = (int)(float.Parse(tempstr[3]));
							
							int iconcoll = 0;
							
							if((int)(float.Parse(tempstr[6])) > 0)
							{
								iconcoll = (int)(float.Parse(tempstr[6]));
								m_IconColl = iconcoll;
								m_IfGetDiamondBonus = true;
							}
							else
							{
								iconcoll = 0;
								m_IconColl = 0;
								m_IfGetDiamondBonus = false;
							}
							
							if(m_IconNowNum != ss)
							{
								m_DiamondList.Clear();
								string[] strss = tempstr[1].Split(new char[]{','});
								for (int i = 0; i < strss.Length; i ++)
								{
									m_DiamondList.Add(int.Parse(strss[i]));
								}
								m_IfGetDiamond = true;
								m_IconNowNum = ss;
							}
							else
							{
								if(m_IfGetDiamondBonus)
								{
									m_DiamondList.Clear();
									string[] strss = tempstr[1].Split(new char[]{','});
									for (int i = 0; i < strss.Length; i ++)
									{
										m_DiamondList.Add(int.Parse(strss[i]));
									}
									m_IfGetDiamond = true;
									m_IconNowNum = ss;
								}
								else
								{
									m_IfGetDiamond = false;
								}
							}
							
							m_IconFullNum = int.Parse(tempstr[4]);
							if(m_IconFullNum != 0)
							{
								m_IconFullNumOld = m_IconFullNum;
							}
							m_IconBonus = float.Parse(tempstr[5]);
							
							
						}
						
						break;
						
					// Format is "starts_ends", with both parts comma lists. The lists are cleared
					// before they are filled.
					case EM_NewPlayType.NtoNWild:
						if(tempArr2[1] != string.Empty)
						{
							m_IfNtoNWild = true;
							
							m_NtoNWildStartPos.Clear();
							m_NtoNWildEndPos.Clear();
							
							string[] ntn = tempArr2[1].Split(new char[]{'_'});
							
							string[] sts1 = ntn[0].Split(new char[]{','});
							for (int i = 0; i < sts1.Length; i ++)
							{
								m_NtoNWildStartPos.Add(int.Parse(sts1[i]));
								
								
							}
							sts1 = ntn[1].Split(new char[]{','});
							for (int i = 0; i < sts1.Length; i ++)
							{							
								m_NtoNWildEndPos.Add(int.Parse(sts1[i]));
							}
						}
						else
						{
							m_IfNtoNWild = false;
							
							m_NtoNWildStartPos.Clear();
							m_NtoNWildEndPos.Clear();
						}
						break;
						
					// Format is "go_all_minor,major,mega[_pos-val,...][_type_value]". A changed go
					// value raises jackPotCollectFlag. The previous three jackpots are saved in
					// m_JackPotOld before being overwritten.
					case EM_NewPlayType.OneJackPot:
						if(tempArr2[1] != string.Empty)
						{
							string[] jt = tempArr2[1].Split(new char[]{'_'});
							if(m_NowMission.OneJackPotGo != int.Parse(jt[0]))
							{
								m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = true;
							}
							m_NowMission.OneJackPotGo = int.Parse(jt[0]);
							m_NowMission.OneJackPotAll = int.Parse(jt[1]);
							
							m_JackPotOld.Clear();
							m_JackPotOld.Add(m_NowMission.OneJackPotMinor);
							m_JackPotOld.Add(m_NowMission.OneJackPotMajor);
							m_JackPotOld.Add(m_NowMission.OneJackPotMega);
							
							string[] jt1 = jt[2].Split(new char[]{','});
							m_NowMission.OneJackPotMinor = long.Parse(jt1[0]);
							m_NowMission.OneJackPotMajor = long.Parse(jt1[1]);
							m_NowMission.OneJackPotMega = long.Parse(jt1[2]);
							
							if(jt.Length > 3 && jt[3] != string.Empty)
							{
								m_IfOneJackPotCollect = true;
								jt1 = jt[3].Split(new char[]{','});
								// The collect positions are added without clearing m_OneJackPotPos
								// first. It is cleared only when no collect part is present.
								for (int j = 0; j < jt1.Length; j ++)
								{
									string[] jt2 = jt1[j].Split(new char[]{'-'});
									m_OneJackPotPos.Add(int.Parse(jt2[0]),int.Parse(jt2[1]));
								}
							}
							else
							{
								m_IfOneJackPotCollect = false;
								m_OneJackPotPos.Clear();
							}
							
							if(jt.Length > 4)
							{
								m_IfOneJackPotBonus = true;
								
								// The bonus type is used as a 1-based slot, so type 2 replaces the
								// saved major value with the bonus. Only types 1 to 3 fit the
								// three saved values.
								m_OneJackPotBonusType = int.Parse(jt[4]);
								m_OneJackPotBonusValue = long.Parse(jt[5]);
								m_JackPotOld[m_OneJackPotBonusType-1] = m_OneJackPotBonusValue;
							}
							else
							{
								m_IfOneJackPotBonus = false;
								m_OneJackPotBonusType = 0;
								m_OneJackPotBonusValue = 0;
							}
							
						}
						break;
					// Format is "idx_all_go_bet,...|positions|show|bonus". One entry is stored per
					// dragon index, and m_IsDragons is set only when positions are listed.
					case EM_NewPlayType.DragonsBar:
						if(tempArr2[1] != string.Empty)
						{
							m_DragonsData.Clear();
							
							m_DragonsPosList.Clear();
							
							m_IsDragons = false;
							
							m_DragonsBonus = 0f;
							m_DragonsShowBonus = 0f;
							
							string[] Dragons = tempArr2[1].Split(new char[]{'|'});
							
							string[] DragonsData1 = Dragons[0].Split(new char[]{','});
							foreach (string tempstr in DragonsData1)
							{
								DragonsData td = new DragonsData();
								string[] tempstr2 = tempstr.Split(new char[]{'_'});
								td.DragonsIndex = int.Parse(tempstr2[0]);
								td.DragonsAll = int.Parse(tempstr2[1]);
								td.DragonsGo = int.Parse(tempstr2[2]);
								td.DragonsBet = float.Parse(tempstr2[3]);
								m_DragonsData.Add(int.Parse(tempstr2[0]),td);
							}
							
							if(Dragons[1] != string.Empty)
							{
								
								DragonsData1 = Dragons[1].Split(new char[]{','});
								
								for (int i2 = 0; i2 < DragonsData1.Length; i2 ++)
								{
									m_DragonsPosList.Add(int.Parse(DragonsData1[i2]));
								}
								if (m_DragonsPosList.Count > 0)
								{
									m_IsDragons = true;
								}
							}
							
							m_DragonsShowBonus = float.Parse(Dragons[2]);
							m_DragonsBonus = float.Parse(Dragons[3]);
						}
						else
						{
							m_DragonsData.Clear();
							
							m_DragonsPosList.Clear();
							
							m_IsDragons = false;
							m_DragonsBonus = 0f;
							m_DragonsShowBonus = 0f;
						}
						break;
					// Format is "v,v,..._type_bonus". The old values are saved and the bonus slot
					// type-1 is replaced. Commas are stripped from the bonus, so "12,500" gives
					// 12500. Without a type, only the jackpot values are updated.
					case EM_NewPlayType.IndiaAllJackPot:
						if(tempArr2[1] != string.Empty)
						{
							string[] IndiaAllJackPot = tempArr2[1].Split(new char[]{'_'});
							
							if(IndiaAllJackPot.Length > 1)
							{
								string[] IndiaAllJackPot2 = IndiaAllJackPot[0].Split(new char[]{','});
								m_JackPotOld.Clear();
								for (int i2 = 0; i2 < IndiaAllJackPot2.Length; i2 ++)
								{
									m_JackPotOld.Add(m_NowMission.AllJackPot[i2]);
									m_NowMission.AllJackPot[i2] = long.Parse(IndiaAllJackPot2[i2]);
								}
								m_NowMission.AllJackPotType = int.Parse(IndiaAllJackPot[1]);
								m_NowMission.AllJackPotBonus = long.Parse(IndiaAllJackPot[2].Replace(",",string.Empty));

								m_JackPotOld[m_NowMission.AllJackPotType-1] = m_NowMission.AllJackPotBonus;
							}
							else
							{
								string[] IndiaAllJackPot2 = IndiaAllJackPot[0].Split(new char[]{','});
								for (int i2 = 0; i2 < IndiaAllJackPot2.Length; i2 ++)
								{
									m_NowMission.AllJackPot[i2] = long.Parse(IndiaAllJackPot2[i2]);
								}
								
								m_NowMission.AllJackPotType = 0;
								m_NowMission.AllJackPotBonus = 0;
							}
						}
						break;
					// The diamond list is rebuilt from the comma list. Empty data leaves it
					// unchanged.
					case EM_NewPlayType.AllJackPotDia:
						if(tempArr2[1] != string.Empty)
						{
							m_NowMission.AllJackPotDia.Clear();
							
							
							string[] dias = tempArr2[1].Split(new char[]{','});
							for(int d = 0; d < dias.Length; d++)
							{
								m_NowMission.AllJackPotDia.Add(int.Parse(dias[d]));
							}
						}
						break;
					// Format is "time_type_go_all[_a_b_c]". With the extra fields, BonusC is a-b,
					// BonusT is c and BonusAll is a, so 10, 4 and 7 give 6, 7 and 10.
					case EM_NewPlayType.TimeBar:
						if(tempArr2[1] != string.Empty)
						{
							string[] timeBar = tempArr2[1].Split(new char[]{'_'});
							m_TimeBarTime = int.Parse(timeBar[0]);
							m_TimeBarType = int.Parse(timeBar[1]);
							
							m_TimeBarGo= int.Parse(timeBar[2]);
							m_TimeBarAll = int.Parse(timeBar[3]);
							
							if(timeBar.Length > 4)
							{
								m_TimeBarBonusC = int.Parse(timeBar[4])-int.Parse(timeBar[5]);
								
								m_TimeBarBonusT = int.Parse(timeBar[6]);
								m_TimeBarBonusAll = int.Parse(timeBar[4]);
							}
							else
							{
								m_TimeBarBonusC = 0;
								
								m_TimeBarBonusT = 0;
								m_TimeBarBonusAll = 0;
							}
						}
						
						break;
						#endregion
					// Format is "time_times_index_rewards". The reward at index goes first, then
					// the rest in order, so index 1 of "5,8,12" gives [8,5,12]. Positions whose
					// icon id is 13 then form a special-win string.
					case EM_NewPlayType.FreeSpinTurn:
						if(tempArr2[1] != string.Empty)
						{
							m_FreeSpinTurnReSult.Clear();
							m_FreeSpinTurnTimes.Clear();
							m_IfFreeSpinTurn = true;
							string[] freeSpinTurns = tempArr2[1].Split(new char[]{'_'});
							m_FreeSpinTurnTime = int.Parse(freeSpinTurns[0]);
							string[] freeSpinTurns1 = freeSpinTurns[1].Split(new char[]{','});
							for(int m = 0;m<freeSpinTurns1.Length;m++)
							{
								m_FreeSpinTurnTimes.Add(int.Parse(freeSpinTurns1[m]));
							}
							int index = int.Parse(freeSpinTurns[2]);
							List<string> tempReward = new List<string>();
							freeSpinTurns1 = freeSpinTurns[3].Split(new char[]{','});
							for(int m = 0;m<freeSpinTurns1.Length;m++)
							{
								tempReward.Add(freeSpinTurns1[m]);
							}
							m_FreeSpinTurnReSult.Add(int.Parse(tempReward[index]));
							tempReward.RemoveAt(index);
							for(int m = 0;m<tempReward.Count;m++)
							{
								m_FreeSpinTurnReSult.Add(int.Parse(tempReward[m]));
							}

							m_IsNewFreeSpin = true;
							m_IsNewFreeSpin2 = true;
							string specStr = "0,13,";
							List<int> scatters = new List<int>();
							for(int m = 0;m<m_slotsIcon.Count;m++)
							{
								if(m_slotsIcon[m] == 13)
								{
									scatters.Add(m);
								}
							}
							for (int m = 0; m < scatters.Count; m++)
							{
								specStr += scatters[m];
								if (m < scatters.Count - 1)
								{
									specStr += "_";
								}
							}
							
							
							SplitSpecWinStr(specStr);
							
							if (m_SlotsResult == EM_RewardStyle.noReward)
							{
								m_SlotsResult = EM_RewardStyle.SpecialReward;
							}
							else
							{
								m_SlotsResult = EM_RewardStyle.goldAndSpecial;
							}
							m_Speconce = true;
						}
						break;
					default:
						break;
					}
					
					
				}
				
			}

			#endregion

			// Format is "key|values|n". For n other than 1, a list of long values is stored under
			// the key and m_SpinBonusNum is set to n. For n equal to 1, exactly three values are
			// required, or the map is cleared. m_SpinBonusNum stays 0 in both of those cases.
			if (node.Attributes["littlebonus"] != null)
			{
				m_SpinBonusNum = 0;
				
				m_SpinBonus.Clear();
				
				string[] bonusStr = node.Attributes["littlebonus"].Value.Split(new char[] { '|' });
				
				string[] tempArr = bonusStr[1].Split(new char[] {','});
				
				List<long> tempReward = new List<long>();
				if (int.Parse(bonusStr[2]) != 1)
				{
					
					for (int i = 0; i < tempArr.Length; i++)
					{
						tempReward.Add(long.Parse(tempArr[i]));
					}

					m_SpinBonus.Add(long.Parse(bonusStr[0]), tempReward);
					m_SpinBonusNum = int.Parse(bonusStr[2]);
				}
				else if (tempArr.Length == 3)
				{
					tempReward.Add(int.Parse(tempArr[0]));
					tempReward.Add(int.Parse(tempArr[1]));
					tempReward.Add(int.Parse(tempArr[2]));
					
					m_SpinBonus.Add(int.Parse(bonusStr[0]), tempReward);
				}
				else
				{
					m_SpinBonus.Clear();
				}
				
				m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
			}
			else
			{
				m_SpinBonus.Clear();
			}

			#region isJackpot
			// Format is "positions|id_go_all_value_bonus,...". An empty first part leaves
			// m_IsJackPot false but still rebuilds the per-id jackpot data.
			if (node.Attributes["isJackpot"] != null)
			{
				string[] jktgg = node.Attributes["isJackpot"].Value.Split(new char[] { '|' });
				string[] jktgg2 = jktgg[0].Split(new char[] { ',' });

				m_JackPotPosData.Clear();
				m_IsJackPot = false;
				if (jktgg2.Length > 0 && jktgg2[0] != string.Empty)
				{
					m_IsJackPot = true;
					for (int i = 0; i < jktgg2.Length; i++)
					{
						m_JackPotPosData.Add(int.Parse(jktgg2[i]));
					}
				}

				m_JackPotData.Clear();

				string[] jktgg3 = jktgg[1].Split(new char[] { ',' });
				for (int i = 0; i < jktgg3.Length; i++)
				{
					JackPotData tempdata = new JackPotData();
					string[] jkdata = jktgg3[i].Split(new char[] { '_' });

					tempdata.JackPotGo = int.Parse(jkdata[1]);
					tempdata.JackPotAll = int.Parse(jkdata[2]);
					tempdata.JackPotValue = float.Parse(jkdata[3]);
					tempdata.JackPotBonus = float.Parse(jkdata[4]);

					m_JackPotData.Add(int.Parse(jkdata[0]), tempdata);
				}
			}
			else
			{
				m_IsJackPot = false;
				m_JackPotPosData.Clear();
				m_JackPotData.Clear();
			}
			#endregion


			#region isVampire
			// Each comma item is "position_icon". Together they rebuild the position-to-icon map.
			if (node.Attributes["isVampire"] != null)
			{
				m_ChangeIconList.Clear();
				string[] isvp = node.Attributes["isVampire"].Value.Split(new char[] { ',' });
				for (int i = 0; i < isvp.Length; i++)
				{
					string[] isvp2 = isvp[i].Split(new char[] { '_' });
					m_ChangeIconList.Add(int.Parse(isvp2[0]), int.Parse(isvp2[1] ));
				}
			}
			else
			{
				m_ChangeIconList.Clear();
			}
			#endregion

			// The old full value is saved before ic_nums overwrites it, so full 10 with ic_nums 15
			// leaves old 10 and full 15. A current full of 0 is not saved.
			if (node.Attributes["ic_nums"] != null)
			{
				if(m_IconFullNum != 0)
				{
					m_IconFullNumOld = m_IconFullNum;
				}
				
				m_IconFullNum = int.Parse(node.Attributes["ic_nums"].Value);
 			}

			if (node.Attributes["ic_bonus"] != null)
			{
				m_IconBonus = float.Parse(node.Attributes["ic_bonus"].Value);
			}

			// A collection count above 0 turns on the diamond bonus, and 0 or less turns it off.
			// Without the attribute, both keep their values.
			if (node.Attributes["ic_coll"] != null)
			{
				int tempcoll = int.Parse(node.Attributes["ic_coll"].Value);
				if (tempcoll > 0)
				{
					m_IconColl = tempcoll;
						
					m_IfGetDiamondBonus = true;
				}
				else
				{
					m_IconColl = 0;
					m_IfGetDiamondBonus = false;
				}
			}
	

			// When the count changes, or the bonus is set, the diamond list is rebuilt from the
			// positions whose icon id is 16. This relies on the icons parsed above.
			if (node.Attributes["ic_num"] != null)
			{
				int tempnum = int.Parse(node.Attributes["ic_num"].Value);
				
				if (m_IconNowNum != tempnum)
				{
					m_DiamondList.Clear();
					for (int i = 0; i < m_slotsIcon.Count; i++)
					{
						if (m_slotsIcon[i] == 16)
						{
							
							m_DiamondList.Add(i);
						}
					}
					m_IfGetDiamond = true;
					m_IconNowNum = tempnum;
				}
				else
				{
					if(m_IfGetDiamondBonus)
					{
						m_DiamondList.Clear();
						for (int i = 0; i < m_slotsIcon.Count; i++)
						{
							if (m_slotsIcon[i] == 16)
							{
								m_DiamondList.Add(i);
							}
						}
						m_IfGetDiamond = true;
						m_IconNowNum = tempnum;
					}
					else
					{
						m_IfGetDiamond = false;
					}
				}
				
				
			}

			// The Spin100 achievement and the cleared no-money flag apply to every reply that has
			// a result node.
			m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.Spin100);
			
			
			m_IsMoneyNotCanSpin = false;

			
		}
		else
		{
			
			// Without a result node, the spin did not go through. GetBuyPropResult is sent with
			// "0", and the reels are refilled by stuffSlotsIcon2.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult,"0");
			
			// V_PlayCost is passed to F_ChangePlayerPoint only when the point total exceeds it and
			// no free spins are counted.
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint > V_PlayCost && V_FreeSpinNum == 0)
			{
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(V_PlayCost);
			}
			
			
			
			
			stuffSlotsIcon2();

			m_IsMoneyNotCanSpin = true;


		}
		
		

		// The random activity type is read whether or not a result was present. A ract node
		// without type keeps the old value.
		node = m_xmlDoc.SelectSingleNode("root/ract");
		if(node != null)
		{
			if (node.Attributes["type"] != null)
			{
				M_RandomActivityType = node.Attributes["type"].Value;
				
			}
		}


		
		// StopSpinLate and the platform achievement run at the end of every reply that passed the
		// gate.
		m_ControlMgr.m_PhoneHelper.StopSpinLate();

		if(m_ControlMgr.PlatformType == EM_PlatformType.Amazon)
		{
			m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.Spin100);
		}
	}
}
