/*
 * Loads a mission's slot-machine presentation settings from an XML string in that mission's
 * resource pack and copies them into this database's fields and lists. ReadSlotsConfig fetches the
 * "SlotsSet" text and parses it into the shared m_xmlDoc. It then walks a fixed sequence of
 * root-level elements, selecting each one with a path such as root/BgTitle and reading its
 * attributes. For most single-value settings every matching node overwrites the field, so the last
 * node in document order wins; a few sections append to lists instead. An absent or empty section
 * usually resets its fields to an empty string, zero, -1 or an enum default. When the pack yields
 * no SlotsSet text at all, the method calls ResetSpecRuleVal instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// Rebuilds the whole slot configuration for the current mission in one pass. m_NowMission,
    /// m_ControlMgr and its resource helper must already be set, because both are used before any
    /// null check. Sections are read in a fixed order, and that order matters where two sections
    /// write the same field: CollectEff is written by ALLTopCollect, OnceJackPotBar and
    /// CollectChangeWild, so the last one in this order that carries a CollectEffNum attribute
    /// decides the value. Only fields named in a section are touched by that section.
    /// </summary>
    private void ReadSlotsConfig()
    {
        // These two resets run before the config is even fetched. Whichever branch follows, the
        // mission therefore starts with no long-icon entries and no special image, and nothing
        // from the previous mission carries over in them.
        m_CanShowLongIcon.Clear();
        V_SpecShowImg = string.Empty;

        // The resource pack is looked up by the current mission's name, so each mission carries
        // its own SlotsSet text.
        string n_ResPackName = m_NowMission.name;
        // The result is the raw XML text. The code treats a null result as "no configuration" and
        // skips straight to ResetSpecRuleVal at the end of the method.
        var _config = m_ControlMgr.m_ResHelper.F_GetStringInResPack(n_ResPackName, "SlotsSet");
        // Logs the raw config text as loaded, before parsing, so the exact input is visible when a
        // section below fails to parse.
        Debuger.Log("SlotsSet:" + _config);
        if (_config != null)
        {
            // Clearing the resolver before loading stops the XmlDocument from fetching any
            // external DTD or entity the text refers to. Loading then depends only on the string
            // itself.
            m_xmlDoc.XmlResolver = null;
            // LoadXml replaces whatever the shared m_xmlDoc held from a previous mission.
            // Malformed text throws an XmlException here, and then none of the sections below run,
            // so every field keeps its value from before this call.
            m_xmlDoc.LoadXml(_config);
            // Each LongIcon node becomes one LongIcon entry keyed by its id. The same nodes also
            // drive several single-value fields, for which the last node wins. V_LongIconAniName
            // and V_LongIconFreeSpinAniName are written only inside the loop, so with no LongIcon
            // nodes they keep whatever value they held before this call.
            XmlNodeList _nodeList = m_xmlDoc.SelectNodes("root/LongIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // A fresh object per node, so the entries stored in m_CanShowLongIcon
                        // never share state with one another.
                        LongIcon longicon = new LongIcon();
                        // The id, active and show attributes are required on every LongIcon node.
                        // int.Parse of id uses the current culture and throws on text that isn't
                        // an integer, which ends the whole read at this point.
                        longicon.id = int.Parse(_nodeList[i].Attributes["id"].Value);
                        longicon.active = _nodeList[i].Attributes["active"].Value;
                        // The split keeps empty entries. For example, show="2,,5" gives the list
                        // ["2", "", "5"], and show="" gives a one-element list holding an empty
                        // string.
                        longicon.show = new List<string>(_nodeList[i].Attributes["show"].Value.Split(','));
                        // Every node overwrites this, so after the loop it holds the active value
                        // of the last LongIcon node in the document, whether or not that node's id
                        // was stored in the dictionary.
                        V_LongIconAniName = _nodeList[i].Attributes["active"].Value;
                        // freeSpinAct is optional. Without it, both the entry and the shared
                        // free-spin animation name become empty, and the last node decides the
                        // shared value.
                        if (_nodeList[i].Attributes["freeSpinAct"] != null)
                        {
                            longicon.freeSpinAct = _nodeList[i].Attributes["freeSpinAct"].Value;
                            V_LongIconFreeSpinAniName = _nodeList[i].Attributes["freeSpinAct"].Value;
                        }
                        else
                        {
                            longicon.freeSpinAct = string.Empty;
                            V_LongIconFreeSpinAniName = string.Empty;
                        }
                        // V_LoneIconIcon is only a presence flag: "1" when the node carries an
                        // icon attribute, empty otherwise. Because the last node wins, a single
                        // trailing node without icon clears the flag even if earlier nodes had
                        // one.
                        if (_nodeList[i].Attributes["icon"] != null)
                        {
                            longicon.icon = _nodeList[i].Attributes["icon"].Value;
                            V_LoneIconIcon = "1";
                        }
                        else
                        {
                            longicon.icon = string.Empty;
                            V_LoneIconIcon = string.Empty;
                        }
                        // Duplicate ids keep the first node's entry. For example, two nodes with
                        // id="3", the first with icon="x" and the second without, leave the
                        // dictionary holding the first entry with icon "x". V_LoneIconIcon, set
                        // from the second node, still ends up empty.
                        if (!m_CanShowLongIcon.ContainsKey(longicon.id))
                        {
                            m_CanShowLongIcon.Add(longicon.id, longicon);
                        }
                    }
                }
                else
                {
                    // With zero LongIcon nodes the dictionary is emptied again and the icon flag
                    // cleared. The two animation-name fields are not touched here.
                    m_CanShowLongIcon.Clear();
                    V_LoneIconIcon = string.Empty;
                }
            }
            else
            {
                // Same outcome as the empty-list branch for the flag. The dictionary was already
                // cleared at the top of the method.
                V_LoneIconIcon = string.Empty;
            }


            // LockWildSound follows the common single-value pattern: the lockWildSound attribute
            // is required on each node and the last node wins; an absent section leaves
            // m_LockWildSound empty.
            _nodeList = m_xmlDoc.SelectNodes("root/LockWildSound");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_LockWildSound = _nodeList[i].Attributes["lockWildSound"].Value;
                    }
                }
                else
                {
                    m_LockWildSound = string.Empty;
                }
            }
            else
            {
                m_LockWildSound = string.Empty;
            }

            // freeSpinBigWild must be an integer on every node. The last node's number is kept,
            // and 0 is the value used when the section is absent.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinBigWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_FreeSpinBigWild = int.Parse(_nodeList[i].Attributes["freeSpinBigWild"].Value);
                    }
                }
                else
                {
                    m_FreeSpinBigWild = 0;
                }
            }
            else
            {
                m_FreeSpinBigWild = 0;
            }

            // Both bgTitle and bgTitleList are required on every BgTitle node. bgTitleList is
            // stored as one unsplit string. For example, bgTitleList="a,b" is kept exactly as
            // "a,b".
            _nodeList = m_xmlDoc.SelectNodes("root/BgTitle");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_BgTitle = _nodeList[i].Attributes["bgTitle"].Value;
                        m_BgTitleList = _nodeList[i].Attributes["bgTitleList"].Value;
                    }
                }
                else
                {
                    m_BgTitle = string.Empty;
                    m_BgTitleList = string.Empty;
                }
            }
            else
            {
                m_BgTitle = string.Empty;
                m_BgTitleList = string.Empty;
            }

            // The WildSound element feeds m_FreeSpinWildSound through its wildSound attribute, and
            // the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/WildSound");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_FreeSpinWildSound = _nodeList[i].Attributes["wildSound"].Value;
                    }
                }
                else
                {
                    m_FreeSpinWildSound = string.Empty;
                }
            }
            else
            {
                m_FreeSpinWildSound = string.Empty;
            }

            // HighIcon and HighIcon6 are separate elements with separate attributes, high and
            // high6, each kept as a plain string. Both default to empty.
            _nodeList = m_xmlDoc.SelectNodes("root/HighIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_HighIcon = _nodeList[i].Attributes["high"].Value;
                    }
                }
                else
                {
                    m_HighIcon = string.Empty;
                }
            }
            else
            {
                m_HighIcon = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/HighIcon6");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_HighIcon6 = _nodeList[i].Attributes["high6"].Value;
                    }
                }
                else
                {
                    m_HighIcon6 = string.Empty;
                }
            }
            else
            {
                m_HighIcon6 = string.Empty;
            }

            // Unlike the scalar sections, HighIconX collects one string per node. Three HighIconX
            // nodes give a three-element m_HighIconX in document order.
            _nodeList = m_xmlDoc.SelectNodes("root/HighIconX");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    // The list is cleared once, before the loop, so entries from all nodes
                    // accumulate. Nothing from a previous mission survives.
                    m_HighIconX.Clear();
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_HighIconX.Add(_nodeList[i].Attributes["highIconNum"].Value);
                    }
                }
                else
                {
                    m_HighIconX.Clear();
                }
            }
            else
            {
                m_HighIconX.Clear();
            }

            // bigAnim is required on each BigAnim node, and the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/BigAnim");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_BigAnim = _nodeList[i].Attributes["bigAnim"].Value;
                    }
                }
                else
                {
                    m_BigAnim = string.Empty;
                }
            }
            else
            {
                m_BigAnim = string.Empty;
            }


            // LongIconNew and LongIconNew256 are independent elements. Each one fills its own
            // m_LongAnimNew field and falls back to empty on its own.
            _nodeList = m_xmlDoc.SelectNodes("root/LongIconNew");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_LongAnimNew = _nodeList[i].Attributes["longIconNew"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew = string.Empty;
            }


            _nodeList = m_xmlDoc.SelectNodes("root/LongIconNew256");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_LongAnimNew256 = _nodeList[i].Attributes["longIconNew256"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew256 = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew256 = string.Empty;
            }

            // AddIcon yields two integer lists, low and high, plus an optional background name.
            _nodeList = m_xmlDoc.SelectNodes("root/AddIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // The clearing happens inside the loop, so each AddIcon node discards what
                        // the previous node added. Only the last node's numbers remain. For
                        // example, nodes with addIconLow="1,2" and then "7" leave
                        // m_SlotsIconNumLow as [7].
                        m_SlotsIconNumLow.Clear();
                        m_SlotsIconNumHigh.Clear();
                        // RemoveEmptyEntries drops blank items, so addIconLow="1,,2," yields [1,
                        // 2]. Each remaining item must parse as an integer in the current culture.
                        // addIconLow and addIconHigh are both required.
                        string[] _cIndex = _nodeList[i].Attributes["addIconLow"].Value.Split(new char[] { ',' },
                                                                                        StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < _cIndex.Length; j++)
                        {
                            m_SlotsIconNumLow.Add(int.Parse(_cIndex[j]));
                        }

                        string[] _cIndex1 = _nodeList[i].Attributes["addIconHigh"].Value.Split(new char[] { ',' },
                                                                                        StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < _cIndex1.Length; j++)
                        {
                            m_SlotsIconNumHigh.Add(int.Parse(_cIndex1[j]));
                        }

                        // addIconBgDown is optional and falls back to empty. Like the lists, it
                        // ends up reflecting the last AddIcon node.
                        if (_nodeList[i].Attributes["addIconBgDown"] != null)
                        {
                            m_addIconBgDown = _nodeList[i].Attributes["addIconBgDown"].Value;
                        }
                        else
                        {
                            m_addIconBgDown = string.Empty;
                        }
                    }
                }
                else
                {
                    m_SlotsIconNumLow.Clear();
                    m_SlotsIconNumHigh.Clear();
                    m_addIconBgDown = string.Empty;
                }
            }
            else
            {
                m_SlotsIconNumLow.Clear();
                m_SlotsIconNumHigh.Clear();
                m_addIconBgDown = string.Empty;
            }

            // slotPanel is an integer cast directly to EM_SlotPanelType. The cast accepts any
            // integer, including ones with no named member, and the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/SlotPanel");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_SlotPanel = (EM_SlotPanelType)int.Parse(_nodeList[i].Attributes["slotPanel"].Value);
                    }
                }
                else
                {
                    // With no SlotPanel nodes the panel layout falls back to ThreeToFive rather
                    // than to the enum's zero value.
                    m_SlotPanel = EM_SlotPanelType.ThreeToFive;
                }
            }
            else
            {
                m_SlotPanel = EM_SlotPanelType.ThreeToFive;
            }

            // SlotIcon builds the icon-name list from every node in turn and may then append one
            // extra entry.
            _nodeList = m_xmlDoc.SelectNodes("root/SlotIcon");
            // Clearing happens before the null check. m_SlotIcon is therefore emptied even on the
            // path where no nodes are processed, and never mixes in names from an earlier mission.
            m_SlotIcon.Clear();
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // This split keeps empty items, unlike AddIcon's. For example,
                        // slotIcon="a,,b" contributes "a", "" and "b", and entries from every
                        // SlotIcon node are appended in document order.
                        string[] _cIndex = _nodeList[i].Attributes["slotIcon"].Value.Split(new char[] { ','});
                        for (int j = 0; j < _cIndex.Length; j++)
                        {
                            m_SlotIcon.Add(_cIndex[j]);
                        }

                    }
                }
                // This check runs whenever the node list is non-null, even with zero SlotIcon
                // nodes. If the pack for V_NowMission holds a texture named "slots3", one more "1"
                // is appended. For example, slotIcon="a,b" plus that texture gives [a, b, "1"],
                // while no nodes plus the texture gives ["1"].
                if (m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "slots3") != null)
                {
                    m_SlotIcon.Add("1");
                }
            }

            // The single sound attribute on BGAndSpinSound goes to m_BGAndSpinMusic, and the last
            // node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/BGAndSpinSound");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_BGAndSpinMusic = _nodeList[i].Attributes["sound"].Value;
                    }
                }
                else
                {
                    m_BGAndSpinMusic = string.Empty;
                }
            }
            else
            {
                m_BGAndSpinMusic = string.Empty;
            }

            // MultiWild gathers optional per-node wild names into one list.
            _nodeList = m_xmlDoc.SelectNodes("root/MultiWild");
            if (_nodeList != null)
            {
                // Cleared only when the list is non-null; the branches below clear it in the other
                // cases too. Names from all MultiWild nodes accumulate.
                m_MultiWild.Clear();
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // Attributes are checked in the fixed order Wild_1, Wild_2, Wild_3,
                        // Wild_5, Wild_7, whatever their order in the XML. A node carrying
                        // Wild_7="x" and Wild_1="y" adds "y" then "x". Other attribute names, such
                        // as Wild_4, are ignored.
                        if (_nodeList[i].Attributes["Wild_1"] != null)
                        {
                            m_MultiWild.Add(_nodeList[i].Attributes["Wild_1"].Value);

                        }
                        if (_nodeList[i].Attributes["Wild_2"] != null)
                        {
                            m_MultiWild.Add(_nodeList[i].Attributes["Wild_2"].Value);

                        }
                        if (_nodeList[i].Attributes["Wild_3"] != null)
                        {
                            m_MultiWild.Add(_nodeList[i].Attributes["Wild_3"].Value);

                        }
                        if (_nodeList[i].Attributes["Wild_5"] != null)
                        {
                            m_MultiWild.Add(_nodeList[i].Attributes["Wild_5"].Value);

                        }
                        if (_nodeList[i].Attributes["Wild_7"] != null)
                        {
                            m_MultiWild.Add(_nodeList[i].Attributes["Wild_7"].Value);

                        }
                    }
                }
                else
                {
                    m_MultiWild.Clear();
                }
            }
            else
            {
                m_MultiWild.Clear();
            }


            // The multiHigh attribute of MultiHigh is stored in m_MutilHigh as a raw string, and
            // the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/MultiHigh");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_MutilHigh = _nodeList[i].Attributes["multiHigh"].Value;
                    }
                }
                else
                {
                    m_MutilHigh = string.Empty;
                }
            }
            else
            {
                m_MutilHigh = string.Empty;
            }

            // The bonus attribute of Bonus is stored into m_NoBonus unchanged, and the last node
            // wins.
            _nodeList = m_xmlDoc.SelectNodes("root/Bonus");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_NoBonus = _nodeList[i].Attributes["bonus"].Value;
                    }
                }
                else
                {
                    m_NoBonus = string.Empty;
                }
            }
            else
            {
                m_NoBonus = string.Empty;
            }

            // NewWildAnim stores its required newWildAnim string, defaulting to empty.
            _nodeList = m_xmlDoc.SelectNodes("root/NewWildAnim");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_NewWildAnim = _nodeList[i].Attributes["newWildAnim"].Value;
                    }
                }
                else
                {
                    m_NewWildAnim = string.Empty;
                }
            }
            else
            {
                m_NewWildAnim = string.Empty;
            }

            // BeforeBigWinEff uses -1, not 0, as its "absent" value. A configured 0 therefore
            // stays distinguishable from no configuration. The attribute must be an integer.
            _nodeList = m_xmlDoc.SelectNodes("root/BeforeBigWinEff");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_BeforeBigWinEff = int.Parse(_nodeList[i].Attributes["BeforeBigWinEff"].Value);
                    }
                }
                else
                {
                    m_BeforeBigWinEff = -1;
                }
            }
            else
            {
                m_BeforeBigWinEff = -1;
            }

            // Diamonds requires bar and point on every node; collectBonus is optional. All three
            // fields come from the last node.
            _nodeList = m_xmlDoc.SelectNodes("root/Diamonds");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_DiamondBarName = _nodeList[i].Attributes["bar"].Value;
                        m_DiamondPointName = _nodeList[i].Attributes["point"].Value;
                        // When the last Diamonds node has no collectBonus, the bonus name is
                        // emptied even if an earlier node set it.
                        if (_nodeList[i].Attributes["collectBonus"] != null)
                        {
                            m_DiamondBonusName = _nodeList[i].Attributes["collectBonus"].Value;
                        }
                        else
                        {
                            m_DiamondBonusName = string.Empty;
                        }
                    }
                }
                else
                {
                    m_DiamondBarName = string.Empty;
                    m_DiamondPointName = string.Empty;
                    m_DiamondBonusName = string.Empty;
                }
            }
            else
            {
                m_DiamondBarName = string.Empty;
                m_DiamondPointName = string.Empty;
                m_DiamondBonusName = string.Empty;
            }

            // TurntableType and WildScattar are plain string sections, each read from a same-named
            // attribute and defaulting to empty.
            _nodeList = m_xmlDoc.SelectNodes("root/TurntableType");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_TurntableType = _nodeList[i].Attributes["TurntableType"].Value;
                    }
                }
                else
                {
                    m_TurntableType = string.Empty;
                }
            }
            else
            {
                m_TurntableType = string.Empty;
            }


            _nodeList = m_xmlDoc.SelectNodes("root/WildScattar");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_WildScattar = _nodeList[i].Attributes["WildScattar"].Value;
                    }
                }
                else
                {
                    m_WildScattar = string.Empty;
                }
            }
            else
            {
                m_WildScattar = string.Empty;
            }

            // respin is required on each Respin node; respinLab is optional and follows the last
            // node.
            _nodeList = m_xmlDoc.SelectNodes("root/Respin");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_Respin = _nodeList[i].Attributes["respin"].Value;
                        if (_nodeList[i].Attributes["respinLab"] != null)
                        {
                            m_RespinLab = _nodeList[i].Attributes["respinLab"].Value;
                        }
                        else
                        {
                            m_RespinLab = string.Empty;
                        }
                    }
                }
                else
                {
                    m_Respin = string.Empty;
                    m_RespinLab = string.Empty;
                }
            }
            else
            {
                m_Respin = string.Empty;
                m_RespinLab = string.Empty;
            }

            // The newAnim attribute of NewAnim lands in m_New256, and the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/NewAnim");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_New256 = _nodeList[i].Attributes["newAnim"].Value;
                    }
                }
                else
                {
                    m_New256 = string.Empty;
                }
            }
            else
            {
                m_New256 = string.Empty;
            }

            // The required reveal attribute goes to m_Reveal.
            _nodeList = m_xmlDoc.SelectNodes("root/Reveal");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_Reveal = _nodeList[i].Attributes["reveal"].Value;
                    }
                }
                else
                {
                    m_Reveal = string.Empty;
                }
            }
            else
            {
                m_Reveal = string.Empty;
            }


            // CompassWild needs both compassWild and compassNorth on every node. The two fields
            // always come from the same, last node.
            _nodeList = m_xmlDoc.SelectNodes("root/CompassWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_CompassWild = _nodeList[i].Attributes["compassWild"].Value;
                        m_CompassWildNorth = _nodeList[i].Attributes["compassNorth"].Value;
                    }
                }
                else
                {
                    m_CompassWild = string.Empty;
                    m_CompassWildNorth = string.Empty;
                }
            }
            else
            {
                m_CompassWild = string.Empty;
                m_CompassWildNorth = string.Empty;
            }


            // FreeSpinEff carries two required integers plus two optional strings, all taken from
            // the last node.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinEff");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // Both freeSpinType and freeSpinEff must parse as integers. With no
                        // section, both numbers become 0.
                        m_FreeSpinSelectType = int.Parse(_nodeList[i].Attributes["freeSpinType"].Value);
                        m_FreeSpinSelectEffType = int.Parse(_nodeList[i].Attributes["freeSpinEff"].Value);
                        // pandaSpc and changeWild are optional, and each falls back to empty
                        // independently of the other.
                        if (_nodeList[i].Attributes["pandaSpc"] != null)
                        {
                            m_pandaSpcType = _nodeList[i].Attributes["pandaSpc"].Value;
                        }
                        else
                        {
                            m_pandaSpcType = string.Empty;
                        }
                        if (_nodeList[i].Attributes["changeWild"] != null)
                        {
                            m_FreeSpinChangeWild = _nodeList[i].Attributes["changeWild"].Value;
                        }
                        else
                        {
                            m_FreeSpinChangeWild = string.Empty;
                        }
                    }
                }
                else
                {
                    m_FreeSpinSelectType = 0;
                    m_FreeSpinSelectEffType = 0;
                    m_pandaSpcType = string.Empty;
                    m_FreeSpinChangeWild = string.Empty;
                    // Logs the just-cleared m_pandaSpcType with a "_88" suffix. The text is always
                    // "_88" here, because the field was set to empty on the line above.
                    Debuger.Log(m_pandaSpcType + "_88");
                }
            }
            else
            {
                m_FreeSpinSelectType = 0;
                m_FreeSpinSelectEffType = 0;
                m_pandaSpcType = string.Empty;
                m_FreeSpinChangeWild = string.Empty;
                Debuger.Log(m_pandaSpcType + "_88");
            }

            // NtoNWild copies its same-named attribute, and the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/NtoNWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_NtoNWild = _nodeList[i].Attributes["NtoNWild"].Value;
                    }
                }
                else
                {
                    m_NtoNWild = string.Empty;
                }
            }
            else
            {
                m_NtoNWild = string.Empty;
            }

            // LineMultiple is stored in m_LineMultipe, and each node's value is logged as it is
            // read.
            _nodeList = m_xmlDoc.SelectNodes("root/LineMultiple");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_LineMultipe = _nodeList[i].Attributes["LineMultiple"].Value;
                        Debuger.Log(m_LineMultipe + "lineM");
                    }
                }
                else
                {
                    m_LineMultipe = string.Empty;
                }
            }
            else
            {
                m_LineMultipe = string.Empty;
            }

            // MiddleBigIcon keeps both the last raw string and a flattened list of every
            // comma-separated name from all nodes.
            _nodeList = m_xmlDoc.SelectNodes("root/MiddleBigIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    // The list is cleared once, before the loop, so it accumulates across nodes.
                    // For example, nodes "a,b" and "c" give m_MiddleBigIconAnimList [a, b, c],
                    // while m_MiddleBigIcon ends as "c".
                    m_MiddleBigIconAnimList.Clear();
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_MiddleBigIcon = _nodeList[i].Attributes["middleBigIcon"].Value;
                        // No RemoveEmptyEntries here, so "a,,b" puts an empty string between "a"
                        // and "b".
                        string[] _cMiddleBigIcon = m_MiddleBigIcon.Split(',');
                        for (int j = 0; j < _cMiddleBigIcon.Length; j++)
                        {
                            m_MiddleBigIconAnimList.Add(_cMiddleBigIcon[j]);
                        }
                    }
                }
                else
                {
                    m_MiddleBigIcon = string.Empty;
                    m_MiddleBigIconAnimList.Clear();
                }
            }
            else
            {
                m_MiddleBigIcon = string.Empty;
                m_MiddleBigIconAnimList.Clear();
            }

            // The wildAnim attribute is required on each WildAnim node.
            _nodeList = m_xmlDoc.SelectNodes("root/WildAnim");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_WildAnim = _nodeList[i].Attributes["wildAnim"].Value;
                    }
                }
                else
                {
                    m_WildAnim = string.Empty;
                }
            }
            else
            {
                m_WildAnim = string.Empty;
            }

            // The JackPot element only supplies the bar name used for m_JackPotBarName.
            _nodeList = m_xmlDoc.SelectNodes("root/JackPot");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_JackPotBarName = _nodeList[i].Attributes["jackPot"].Value;
                    }
                }
                else
                {
                    m_JackPotBarName = string.Empty;
                }
            }
            else
            {
                m_JackPotBarName = string.Empty;
            }

            // BigIcon treats bigIconName as the switch for the whole node. FlyEffNum is read only
            // when bigIconName is present, and the effect number is kept as a string, defaulting
            // to "0".
            _nodeList = m_xmlDoc.SelectNodes("root/BigIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // For example, a last node with FlyEffNum="3" but no bigIconName gives an
                        // empty name and "0", because FlyEffNum is never looked at on that path.
                        if (_nodeList[i].Attributes["bigIconName"] != null)
                        {
                            m_BigIconFlyName = _nodeList[i].Attributes["bigIconName"].Value;
                            if (_nodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_BigIconFlyEffNum = _nodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                m_BigIconFlyEffNum = "0";
                            }
                        }
                        else
                        {
                            m_BigIconFlyName = string.Empty;
                            m_BigIconFlyEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_BigIconFlyName = string.Empty;
                    m_BigIconFlyEffNum = "0";
                }
            }
            else
            {
                m_BigIconFlyName = string.Empty;
                m_BigIconFlyEffNum = "0";
            }


            // Alight mirrors BigIcon's pattern, reusing the FlyEffNum attribute name. alight gates
            // the read of FlyEffNum, and both default to empty and "0".
            _nodeList = m_xmlDoc.SelectNodes("root/Alight");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["alight"] != null)
                        {
                            m_AlightName = _nodeList[i].Attributes["alight"].Value;
                            if (_nodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_AlightEffNum = _nodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                m_AlightEffNum = "0";
                            }
                        }
                        else
                        {
                            m_AlightName = string.Empty;
                            m_AlightEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_AlightName = string.Empty;
                    m_AlightEffNum = "0";
                }
            }
            else
            {
                m_AlightName = string.Empty;
                m_AlightEffNum = "0";
            }


            // JumpWild reads its name and its effect number independently. The jumpWildEffNum
            // check below always runs, so the 0 set in the missing-name branch is replaced
            // whenever the node carries jumpWildEffNum.
            _nodeList = m_xmlDoc.SelectNodes("root/JumpWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["jumpWild"] != null)
                        {
                            m_JumpWild = _nodeList[i].Attributes["jumpWild"].Value;
                        }
                        else
                        {
                            m_JumpWild = string.Empty;
                            m_JumpWildEffNum = 0;
                        }
                        // jumpWildEffNum must be an integer when present, and 0 otherwise.
                        if (_nodeList[i].Attributes["jumpWildEffNum"] != null)
                        {
                            m_JumpWildEffNum = int.Parse(_nodeList[i].Attributes["jumpWildEffNum"].Value);
                        }
                        else
                        {
                            m_JumpWildEffNum = 0;
                        }
                    }
                }
                else
                {
                    m_JumpWild = string.Empty;
                    m_JumpWildEffNum = 0;
                }
            }
            else
            {
                m_JumpWild = string.Empty;
                m_JumpWildEffNum = 0;
            }

            // flyWildRank is optional per node and parsed as an integer. A last node without it
            // resets the count to 0.
            _nodeList = m_xmlDoc.SelectNodes("root/FlyWildRank");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["flyWildRank"] != null)
                        {
                            m_FlyWildRankNum = int.Parse(_nodeList[i].Attributes["flyWildRank"].Value);
                        }
                        else
                        {
                            m_FlyWildRankNum = 0;
                        }
                    }
                }
                else
                {
                    m_FlyWildRankNum = 0;
                }
            }
            else
            {
                m_FlyWildRankNum = 0;
            }

            // ALLTopCollect sets a name and three effect numbers. Each field has its own rule for
            // a missing attribute.
            _nodeList = m_xmlDoc.SelectNodes("root/ALLTopCollect");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // With no allTopCollect attribute the name is left as it was: from an
                        // earlier node, or from before this call. It is cleared only when the
                        // section has no nodes.
                        if (_nodeList[i].Attributes["allTopCollect"] != null)
                        {
                            m_ALLTopCollectName = _nodeList[i].Attributes["allTopCollect"].Value;
                        }
                        // RespinJackPotEffNum and ChWildEffNum fall back to 0 per node.
                        if (_nodeList[i].Attributes["RespinJackPotEffNum"] != null)
                        {
                            JackPotEffNum = int.Parse(_nodeList[i].Attributes["RespinJackPotEffNum"].Value);
                        }
                        else
                        {
                            JackPotEffNum = 0;
                        }
                        // CollectEff has no default anywhere in this method. It changes only where
                        // a CollectEffNum attribute is present, and OnceJackPotBar and
                        // CollectChangeWild later write it too. For example, CollectEffNum="2"
                        // here and "5" on CollectChangeWild leave CollectEff at 5.
                        if (_nodeList[i].Attributes["CollectEffNum"] != null)
                        {
                            CollectEff = int.Parse(_nodeList[i].Attributes["CollectEffNum"].Value);
                        }
                        if (_nodeList[i].Attributes["ChWildEffNum"] != null)
                        {
                            ChWildEff = int.Parse(_nodeList[i].Attributes["ChWildEffNum"].Value);
                        }
                        else
                        {
                            ChWildEff = 0;
                        }
                    }
                }
                else
                {
                    m_ALLTopCollectName = string.Empty;
                    ChWildEff = 0;
                    JackPotEffNum = 0;
                }
            }
            else
            {
                m_ALLTopCollectName = string.Empty;
                ChWildEff = 0;
                JackPotEffNum = 0;
            }

            // ALLJackPot holds two optional strings, alljackPot and alljackPotType, each emptied
            // when absent from the last node.
            _nodeList = m_xmlDoc.SelectNodes("root/ALLJackPot");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["alljackPot"] != null)
                        {
                            m_AllJackPotNmae = _nodeList[i].Attributes["alljackPot"].Value;

                        }
                        else
                        {
                            m_AllJackPotNmae = string.Empty;
                        }
                        if (_nodeList[i].Attributes["alljackPotType"] != null)
                        {
                            m_AllJackPotBonusType = _nodeList[i].Attributes["alljackPotType"].Value;

                        }
                        else
                        {
                            m_AllJackPotBonusType = string.Empty;
                        }
                    }
                }
                else
                {
                    m_AllJackPotNmae = string.Empty;
                    m_AllJackPotBonusType = string.Empty;
                }
            }
            else
            {
                m_AllJackPotNmae = string.Empty;
                m_AllJackPotBonusType = string.Empty;
            }

            // OneJackPot requires oneJackPot. JackPotType, jackPotAnim and doubleJackPot are
            // optional.
            _nodeList = m_xmlDoc.SelectNodes("root/OneJackPot");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_OneJackPotName = _nodeList[i].Attributes["oneJackPot"].Value;
                        if (_nodeList[i].Attributes["JackPotType"] != null)
                        {
                            m_OneJackPotType = int.Parse(_nodeList[i].Attributes["JackPotType"].Value);
                        }
                        else
                        {
                            m_OneJackPotType = 0;
                        }

                        // Only the presence of jackPotAnim matters: any value, even an empty one,
                        // sets the flag to true.
                        if (_nodeList[i].Attributes["jackPotAnim"] != null)
                        {
                            m_OneJackPotAnim = true;
                        }
                        else
                        {
                            m_OneJackPotAnim = false;
                        }
                        // doubleJackPot replaces the icon list with its comma-separated integers.
                        // A later node without the attribute empties the list again, so the last
                        // node decides.
                        if (_nodeList[i].Attributes["doubleJackPot"] != null)
                        {
                            m_DoubleJackPotIconList.Clear();
                            // Empty items are kept here, so a value such as "1,,2" makes int.Parse
                            // throw on the empty item.
                            string[] _cIndex = _nodeList[i].Attributes["doubleJackPot"].Value.Split(new char[] { ',' });
                            for (int j = 0; j < _cIndex.Length; j++)
                            {
                                m_DoubleJackPotIconList.Add(int.Parse(_cIndex[j]));
                            }
                        }
                        else
                        {
                            m_DoubleJackPotIconList.Clear();
                        }
                    }
                }
                else
                {
                    m_OneJackPotAnim = false;
                    m_OneJackPotType = 0;
                    m_OneJackPotName = string.Empty;
                    m_DoubleJackPotIconList.Clear();
                }
            }
            else
            {
                m_OneJackPotAnim = false;
                m_OneJackPotType = 0;
                m_OneJackPotName = string.Empty;
                m_DoubleJackPotIconList.Clear();
            }

            // TimeBar stores its timeBar string.
            _nodeList = m_xmlDoc.SelectNodes("root/TimeBar");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_TimeBarPlay = _nodeList[i].Attributes["timeBar"].Value;
                    }
                }
                else
                {
                    m_TimeBarPlay = string.Empty ;
                }
            }
            else
            {
                m_TimeBarPlay = string.Empty;
            }

            // Dragons requires both dragons and dragonsAnim on every node.
            _nodeList = m_xmlDoc.SelectNodes("root/Dragons");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_DragonsBarName = _nodeList[i].Attributes["dragons"].Value;
                        m_DragonsAnimName = _nodeList[i].Attributes["dragonsAnim"].Value;
                    }
                }
                else
                {
                    m_DragonsBarName = string.Empty;
                    m_DragonsAnimName = string.Empty;
                }
            }
            else
            {
                m_DragonsBarName = string.Empty;
                m_DragonsAnimName = string.Empty;
            }

            // The remaining plain string sections, FreeSpinTurn, HotSymbol and PositionBonus, each
            // take a same-named attribute and default to empty.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinTurn");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_FreeSpinTurn = _nodeList[i].Attributes["freeSpinTurn"].Value;
                    }
                }
                else
                {
                    m_FreeSpinTurn = string.Empty;
                }
            }
            else
            {
                m_FreeSpinTurn = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/HotSymbol");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_HotSymbol = _nodeList[i].Attributes["hotSymbol"].Value;
                    }
                }
                else
                {
                    m_HotSymbol = string.Empty;
                }
            }
            else
            {
                m_HotSymbol = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/PositionBonus");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_PositionBonus = _nodeList[i].Attributes["positionBonus"].Value;
                    }
                }
                else
                {
                    m_PositionBonus = string.Empty;
                }
            }
            else
            {
                m_PositionBonus = string.Empty;
            }

            // ChangeWild writes the fields of m_ChangeWildInfo in place rather than building a new
            // object. Every ChangeWild node overwrites all of them, so the last node wins field by
            // field.
            _nodeList = m_xmlDoc.SelectNodes("root/ChangeWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        // id is required on every ChangeWild node and must be an integer. The
                        // other attributes are optional.
                        m_ChangeWildInfo.id = int.Parse(_nodeList[i].Attributes["id"].Value);
                        if (_nodeList[i].Attributes["active"] != null)
                        {
                            m_ChangeWildInfo.active = _nodeList[i].Attributes["active"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.active = string.Empty;
                        }

                        // shootOffset is read only together with shoot, and it is required
                        // whenever shoot is present. Both become empty when shoot is absent.
                        if (_nodeList[i].Attributes["shoot"] != null)
                        {
                            m_ChangeWildInfo.shoot = _nodeList[i].Attributes["shoot"].Value;
                            m_ChangeWildInfo.shootOffset = _nodeList[i].Attributes["shootOffset"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shoot = string.Empty;
                            m_ChangeWildInfo.shootOffset = string.Empty;
                        }

                        if (_nodeList[i].Attributes["shootBoom"] != null)
                        {
                            m_ChangeWildInfo.shootBoom = _nodeList[i].Attributes["shootBoom"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootBoom = string.Empty;
                        }
                        if (_nodeList[i].Attributes["shootThree"] != null)
                        {
                            m_ChangeWildInfo.shootThree = _nodeList[i].Attributes["shootThree"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootThree = string.Empty;
                        }
                        if (_nodeList[i].Attributes["wonderlandSpc"] != null)
                        {
                            m_ChangeWildInfo.WonderlandSpc = _nodeList[i].Attributes["wonderlandSpc"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.WonderlandSpc = string.Empty;
                        }
                        if (_nodeList[i].Attributes["freeSpinWild"] != null)
                        {
                            m_ChangeWildInfo.FreeSpinWild = _nodeList[i].Attributes["freeSpinWild"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FreeSpinWild = string.Empty;
                        }
                        if (_nodeList[i].Attributes["play"] != null)
                        {
                            m_ChangeWildInfo.Play = _nodeList[i].Attributes["play"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.Play = string.Empty;
                        }
                        if (_nodeList[i].Attributes["ChangeWildEffNum"] != null)
                        {
                            m_ChangeWildInfo.CollectEffNum = _nodeList[i].Attributes["ChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.CollectEffNum = string.Empty;
                        }
                        // The attribute is spelled FristChangeWildEffNum and stored unparsed as a
                        // string, as is ChangeWildEffNum above.
                        if (_nodeList[i].Attributes["FristChangeWildEffNum"] != null)
                        {
                            m_ChangeWildInfo.FristCollectEffNum = _nodeList[i].Attributes["FristChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                        }
                    }
                }
                else
                {
                    // With no ChangeWild nodes the id drops to 0 and every string field to empty.
                    // This matches what a node without optional attributes, apart from its id,
                    // would produce.
                    m_ChangeWildInfo.id = 0;
                    m_ChangeWildInfo.active = string.Empty;
                    m_ChangeWildInfo.shoot = string.Empty;
                    m_ChangeWildInfo.shootOffset = string.Empty;
                    m_ChangeWildInfo.shootBoom = string.Empty;

                    m_ChangeWildInfo.shootThree = string.Empty;


                    m_ChangeWildInfo.WonderlandSpc = string.Empty;

                    m_ChangeWildInfo.FreeSpinWild = string.Empty;

                    m_ChangeWildInfo.Play = string.Empty;
                    m_ChangeWildInfo.CollectEffNum = string.Empty;
                    m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                }
            }
            else
            {
                m_ChangeWildInfo.id = 0;
                m_ChangeWildInfo.active = string.Empty;
                m_ChangeWildInfo.shoot = string.Empty;
                m_ChangeWildInfo.shootOffset = string.Empty;
                m_ChangeWildInfo.shootBoom = string.Empty;

                m_ChangeWildInfo.shootThree = string.Empty;

                m_ChangeWildInfo.WonderlandSpc = string.Empty;

                m_ChangeWildInfo.FreeSpinWild = string.Empty;

                m_ChangeWildInfo.Play = string.Empty;
                m_ChangeWildInfo.CollectEffNum = string.Empty;
                m_ChangeWildInfo.FristCollectEffNum = string.Empty;
            }

            // RankWild fills m_ChangeWildInfo2. Here id is optional (default 0), and the two
            // integer settings use -1 as "not configured".
            _nodeList = m_xmlDoc.SelectNodes("root/RankWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if(_nodeList[i].Attributes["id"] != null)
                        {
                            m_ChangeWildInfo2.id = int.Parse(_nodeList[i].Attributes["id"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.id = 0;
                        }
                        if (_nodeList[i].Attributes["RankWildType"] != null)
                        {
                            m_ChangeWildInfo2.ChangeWildEff = int.Parse(_nodeList[i].Attributes["RankWildType"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildEff = -1;
                        }
                        if (_nodeList[i].Attributes["RankWildFree"] != null)
                        {
                            m_ChangeWildInfo2.ChangeWildFree = int.Parse(_nodeList[i].Attributes["RankWildFree"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildFree = -1;
                        }
                    }
                }
                else
                {
                    m_ChangeWildInfo2.id = 0;
                    m_ChangeWildInfo2.ChangeWildEff = -1;
                    m_ChangeWildInfo2.ChangeWildFree = -1;

                }
            }
            else
            {
                m_ChangeWildInfo2.id = 0;
                m_ChangeWildInfo2.ChangeWildEff = -1;
                m_ChangeWildInfo2.ChangeWildFree = -1;

            }


            // BigRankWild holds one required string attribute, and the last node wins.
            _nodeList = m_xmlDoc.SelectNodes("root/BigRankWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_BigRankWild = _nodeList[i].Attributes["BigRankWild"].Value;
                    }
                }
                else
                {
                    V_BigRankWild = string.Empty;
                }
            }
            else
            {
                V_BigRankWild = string.Empty;
            }

            // ShowSpec requires img and optionally takes a transparency value. Without one the
            // opacity is 1.
            _nodeList = m_xmlDoc.SelectNodes("root/ShowSpec");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_SpecShowImg = _nodeList[i].Attributes["img"].Value;
                        if (_nodeList[i].Attributes["transparent"] != null)
                        {
                            // InvariantCulture makes "0.5" parse as one half on every device
                            // locale. Under a comma-decimal culture it would otherwise fail or be
                            // misread.
                            V_SpecShowTransparent = float.Parse(_nodeList[i].Attributes["transparent"].Value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            V_SpecShowTransparent = 1;
                        }
                    }
                }
                else
                {
                    V_SpecShowImg = string.Empty;
                    V_SpecShowTransparent = 1;
                }
            }
            else
            {
                V_SpecShowImg = string.Empty;
                V_SpecShowTransparent = 1;
            }

            #region 免费游戏提示

            // FreeSpinAlert gives the background names and position strings for the free-spin
            // start and end panels. All of them are required except startPos3.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinAlert");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeSpinStartBg = _nodeList[i].Attributes["start"].Value;
                        V_FreeSpinStartPosNum = _nodeList[i].Attributes["startPos1"].Value;
                        V_FreeSpinStartPosButton = _nodeList[i].Attributes["startPos2"].Value;
                        // startPos3 falls back to empty when the last node lacks it.
                        if (_nodeList[i].Attributes["startPos3"] != null)
                        {
                            V_FreeSpinStartPosLab = _nodeList[i].Attributes["startPos3"].Value;
                        }
                        else
                        {
                            V_FreeSpinStartPosLab = string.Empty;
                        }

                        // The end-panel attributes end, endPos1, endPos2 and endPos3 must all be
                        // present on every node.
                        V_FreeSpinEndBg = _nodeList[i].Attributes["end"].Value;
                        V_FreeSpinEndPosNum = _nodeList[i].Attributes["endPos1"].Value;
                        V_FreeSpinEndPosCoin = _nodeList[i].Attributes["endPos2"].Value;
                        V_FreeSpinEndPosButton = _nodeList[i].Attributes["endPos3"].Value;
                    }
                }
                else
                {
                    V_FreeSpinStartBg = string.Empty;
                    V_FreeSpinStartPosNum = string.Empty;
                    V_FreeSpinStartPosButton = string.Empty;
                    V_FreeSpinStartPosLab = string.Empty;
                    V_FreeSpinEndBg = string.Empty;
                    V_FreeSpinEndPosNum = string.Empty;
                    V_FreeSpinEndPosCoin = string.Empty;
                    V_FreeSpinEndPosButton = string.Empty;
                }
            }
            else
            {
                V_FreeSpinStartBg = string.Empty;
                V_FreeSpinStartPosNum = string.Empty;
                V_FreeSpinStartPosButton = string.Empty;
                V_FreeSpinStartPosLab = string.Empty;
                V_FreeSpinEndBg = string.Empty;
                V_FreeSpinEndPosNum = string.Empty;
                V_FreeSpinEndPosCoin = string.Empty;
                V_FreeSpinEndPosButton = string.Empty;
            }

            #endregion


            // FreeSpinRetrigger reuses the start and startPos1 attribute names of FreeSpinAlert,
            // but fills its own retrigger fields.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinRetrigger");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeSpinRetrigger = _nodeList[i].Attributes["start"].Value;
                        V_FreeSpinRetriggerNum = _nodeList[i].Attributes["startPos1"].Value;
                    }
                }
                else
                {
                    V_FreeSpinRetrigger = string.Empty;
                    V_FreeSpinRetriggerNum = string.Empty;
                }
            }
            else
            {
                V_FreeSpinRetrigger = string.Empty;
                V_FreeSpinRetriggerNum = string.Empty;
            }

            // Comb2x2 and Comb3x3 both read an attribute named Anim. They fill the Same2x2 and
            // Same3x3 fields of m_CombAnimInfo respectively.
            _nodeList = m_xmlDoc.SelectNodes("root/Comb2x2");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_CombAnimInfo.Same2x2 = _nodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same2x2 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same2x2 = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/Comb3x3");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_CombAnimInfo.Same3x3 = _nodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same3x3 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same3x3 = string.Empty;
            }

            // The BigAdmin3_3 lists are cleared unconditionally, so an absent section leaves both
            // empty.
            _nodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3");
            m_BigIconAdminInfoKeys.Clear();
            m_BigIconAdminIndexKeys.Clear();
            if (_nodeList != null && _nodeList.Count > 0)
            {
                for (int i = 0; i < _nodeList.Count; i++)
                {
                    m_BigIconAdminInfoKeys.Add(int.Parse(_nodeList[i].Attributes["bigAdminId"].Value));
                    // bigEffId is optional while bigAdminId is required, so the two lists can
                    // differ in length and stop lining up by index. For example, three nodes where
                    // only the middle lacks bigEffId give InfoKeys [a, b, c] and IndexKeys [x, z].
                    if (_nodeList[i].Attributes["bigEffId"] != null)
                    {
                        m_BigIconAdminIndexKeys.Add(int.Parse(_nodeList[i].Attributes["bigEffId"].Value));
                    }
                }
            }

            // BigAdmin3_3Type stores its type string as is.
            _nodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3Type");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        m_BigIconAdminEffType = _nodeList[i].Attributes["bigAdmin3_3Type"].Value;
                    }
                }
                else
                {
                    m_BigIconAdminEffType = string.Empty;
                }
            }
            else
            {
                m_BigIconAdminEffType = string.Empty;
            }
            // CombMovie requires Movie, rim and Audio on every node.
            _nodeList = m_xmlDoc.SelectNodes("root/CombMovie");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_CombMovie = _nodeList[i].Attributes["Movie"].Value;
                        V_CombMovieRim = _nodeList[i].Attributes["rim"].Value;
                        V_AudioMovie = _nodeList[i].Attributes["Audio"].Value; ;
                    }
                }
                else
                {
                    V_CombMovie = string.Empty;
                    V_CombMovieRim = string.Empty;
                    V_AudioMovie = string.Empty; ;
                }
            }
            else
            {
                V_CombMovie = string.Empty;
                V_CombMovieRim = string.Empty;
                V_AudioMovie = string.Empty;
            }

            // The movie attribute of GameBack becomes V_SlotsBackMovie.
            _nodeList = m_xmlDoc.SelectNodes("root/GameBack");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_SlotsBackMovie = _nodeList[i].Attributes["movie"].Value;
                    }
                }
                else
                {
                    V_SlotsBackMovie = string.Empty;
                }
            }
            else
            {
                V_SlotsBackMovie = string.Empty;
            }

            // wildStyle is cast straight to EM_LockWildType without a range check. The fallback is
            // None.
            _nodeList = m_xmlDoc.SelectNodes("root/LockWild");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_LockWildType = (EM_LockWildType)int.Parse(_nodeList[i].Attributes["wildStyle"].Value);
                    }
                }
                else
                {
                    V_LockWildType = EM_LockWildType.None;
                }
            }
            else
            {
                V_LockWildType = EM_LockWildType.None;
            }

            // BGMusic needs both music and freeSpin, giving the normal and free-spin background
            // tracks.
            _nodeList = m_xmlDoc.SelectNodes("root/BGMusic");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_BGSound = _nodeList[i].Attributes["music"].Value;
                        V_BGFreeSound = _nodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_BGSound = string.Empty;
                    V_BGFreeSound = string.Empty;
                }
            }
            else
            {
                V_BGSound = string.Empty;
                V_BGFreeSound = string.Empty;
            }

            // The win attribute of WinMusic is stored in V_NoWin.
            _nodeList = m_xmlDoc.SelectNodes("root/WinMusic");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_NoWin = _nodeList[i].Attributes["win"].Value;
                    }
                }
                else
                {
                    V_NoWin = string.Empty;
                }
            }
            else
            {
                V_NoWin = string.Empty;
            }

            // FreeNotLongIcon is kept as a raw string.
            _nodeList = m_xmlDoc.SelectNodes("root/FreeNotLongIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeNotLongIcon = _nodeList[i].Attributes["freeNotLongIcon"].Value;
                    }
                }
                else
                {
                    V_FreeNotLongIcon = string.Empty;
                }
            }
            else
            {
                V_FreeNotLongIcon = string.Empty;
            }

            // spinbonus is required. The four optional SpinBonus fields are reset at the start of
            // every node.
            _nodeList = m_xmlDoc.SelectNodes("root/SpinBonus");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_SpinBonus = _nodeList[i].Attributes["spinbonus"].Value;
                        // Because of this per-node reset, an optional attribute set on an earlier
                        // node but absent from the last node ends up empty.
                        V_SpinBonus2 = string.Empty;
                        V_SpinBonusMain = string.Empty;
                        V_SpinBonusAnim = string.Empty;
                        V_SpinBonusBtn = string.Empty;

                        if (_nodeList[i].Attributes["spinbonusSound"] != null)
                        {
                            V_SpinBonus2 = _nodeList[i].Attributes["spinbonusSound"].Value;
                        }
                        if (_nodeList[i].Attributes["Main"] != null)
                        {
                            V_SpinBonusMain = _nodeList[i].Attributes["Main"].Value;
                        }
                        if (_nodeList[i].Attributes["Anim"] != null)
                        {
                            V_SpinBonusAnim = _nodeList[i].Attributes["Anim"].Value;
                        }
                        if (_nodeList[i].Attributes["Btn"] != null)
                        {
                            V_SpinBonusBtn = _nodeList[i].Attributes["Btn"].Value;
                        }
                    }
                }
                else
                {
                    V_SpinBonus = string.Empty;
                    V_SpinBonus2 = string.Empty;
                    V_SpinBonusMain = string.Empty;
                    V_SpinBonusAnim = string.Empty;
                    V_SpinBonusBtn = string.Empty;
                }
            }
            else
            {
                V_SpinBonus = string.Empty;
                V_SpinBonus2 = string.Empty;
                V_SpinBonusMain = string.Empty;
                V_SpinBonusAnim = string.Empty;
                V_SpinBonusBtn = string.Empty;
            }

            // The remaining plain string sections, EnterSound, MiniGameType, Mulitiply, Clone,
            // ChangeIcon, ScattarExtra, ChangeBG and ChangeBGEff, each copy one required
            // attribute. Each takes the last node's value or is empty when the section is absent.
            _nodeList = m_xmlDoc.SelectNodes("root/EnterSound");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_EnterSound = _nodeList[i].Attributes["enterSound"].Value;
                    }
                }
                else
                {
                    V_EnterSound = string.Empty;
                }
            }
            else
            {
                V_EnterSound = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/MiniGameType");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_MiniGameType = _nodeList[i].Attributes["MiniGameType"].Value;
                    }
                }
                else
                {
                    V_MiniGameType = string.Empty;
                }
            }
            else
            {
                V_MiniGameType = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/Mulitiply");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_Mulitiply = _nodeList[i].Attributes["mulitiply"].Value;
                    }
                }
                else
                {
                    V_Mulitiply = string.Empty;
                }
            }
            else
            {
                V_Mulitiply = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/Clone");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_Clone = _nodeList[i].Attributes["clone"].Value;
                    }
                }
                else
                {
                    V_Clone = string.Empty;
                }
            }
            else
            {
                V_Clone = string.Empty;
            }



            // The changeIcon attribute of ChangeIcon is stored in V_FreeSpinIconName.
            _nodeList = m_xmlDoc.SelectNodes("root/ChangeIcon");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeSpinIconName = _nodeList[i].Attributes["changeIcon"].Value;
                    }
                }
                else
                {
                    V_FreeSpinIconName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinIconName = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/ScattarExtra");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_ScattarExtra = _nodeList[i].Attributes["scattarExtra"].Value;
                    }
                }
                else
                {
                    V_ScattarExtra = string.Empty;
                }
            }
            else
            {
                V_ScattarExtra = string.Empty;
            }

            // The ChangeBG element supplies V_FreeSpinResName through its freeSpin attribute.
            _nodeList = m_xmlDoc.SelectNodes("root/ChangeBG");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeSpinResName = _nodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResName = string.Empty;
            }

            _nodeList = m_xmlDoc.SelectNodes("root/ChangeBGEff");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        V_FreeSpinResNameEff = _nodeList[i].Attributes["freeSpinEff"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResNameEff = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResNameEff = string.Empty;
            }

            // ChangeBGEffOnce has three optional attributes, each emptied independently when
            // missing from the last node.
            _nodeList = m_xmlDoc.SelectNodes("root/ChangeBGEffOnce");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["freeSpinEffOnce"] != null)
                        {
                            V_FreeSpinResNameEffOnce = _nodeList[i].Attributes["freeSpinEffOnce"].Value;
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnce = string.Empty;
                        }

                        if (_nodeList[i].Attributes["freeSpinEffOnceOld"] != null)
                        {
                            V_FreeSpinResNameEffOnceOld = _nodeList[i].Attributes["freeSpinEffOnceOld"].Value;
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnceOld =string.Empty;
                        }

                        if (_nodeList[i].Attributes["miniGameEffOnce"] != null)
                        {
                            V_MiniGameNameEffOnce = _nodeList[i].Attributes["miniGameEffOnce"].Value;
                        }
                        else
                        {
                            V_MiniGameNameEffOnce = string.Empty;
                        }

                    }
                }
                else
                {
                    V_FreeSpinResNameEffOnce = string.Empty;
                    V_MiniGameNameEffOnce = string.Empty;
                    V_FreeSpinResNameEffOnceOld = string.Empty;

                }
            }
            else
            {
                V_FreeSpinResNameEffOnce = string.Empty;
                V_MiniGameNameEffOnce = string.Empty;
                V_FreeSpinResNameEffOnceOld = string.Empty;
            }


            // BoxAnim reads an optional integer type, logging it when present, and an optional
            // string variant.
            _nodeList = m_xmlDoc.SelectNodes("root/BoxAnim");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["boxAnim"] != null)
                        {
                            // boxAnim must be an integer when present. 0 is the value used when it
                            // is absent.
                            V_BoxAnimType = int.Parse(_nodeList[i].Attributes["boxAnim"].Value);
                            Debuger.Log("V_BoxAnimType" + V_BoxAnimType);
                        }
                        else
                        {
                            V_BoxAnimType = 0;
                        }
                        if (_nodeList[i].Attributes["boxAnimNew"] != null)
                        {
                            V_BoxAnimTypeNew = _nodeList[i].Attributes["boxAnimNew"].Value;
                        }
                        else
                        {
                            V_BoxAnimTypeNew = string.Empty;
                        }
                    }
                }
                else
                {
                    V_BoxAnimType = 0;
                    V_BoxAnimTypeNew = string.Empty;
                }
            }
            else
            {
                V_BoxAnimType = 0;
                V_BoxAnimTypeNew = string.Empty;
            }


            // StandWildLock starts from false whenever the list is non-null, then each node with
            // the attribute overwrites it.
            _nodeList = m_xmlDoc.SelectNodes("root/StandWildLock");
            if (_nodeList != null)
            {
                V_StandWildLock = false;
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["standWildLock"] != null)
                        {
                            // The test is inverted: standWildLock="0" makes the flag true, and any
                            // other integer, such as "1", makes it false. A node without the
                            // attribute keeps the previous node's result.
                            V_StandWildLock = int.Parse(_nodeList[i].Attributes["standWildLock"].Value) == 0;
                        }
                    }
                }
            }
            else
            {
                V_StandWildLock = false;
            }

            // StandWild fills up to two sets of resource names, one per node. All eight fields are
            // emptied first, so an unused second set is never stale.
            _nodeList = m_xmlDoc.SelectNodes("root/StandWild");
            if (_nodeList != null)
            {
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;

                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;
                if (_nodeList.Count > 0)
                {
                    // With exactly one node only the first set is filled and the "1" set stays
                    // empty.
                    if (_nodeList.Count == 1)
                    {
                        V_ZeroResName = _nodeList[0].Attributes["active0"].Value;
                        V_OneResName = _nodeList[0].Attributes["active1"].Value;
                        V_TwoResName = _nodeList[0].Attributes["active2"].Value;
                        V_LoopResName = _nodeList[0].Attributes["loop"].Value;
                    }
                    else
                    {
                        V_ZeroResName = _nodeList[0].Attributes["active0"].Value;
                        V_OneResName = _nodeList[0].Attributes["active1"].Value;
                        V_TwoResName = _nodeList[0].Attributes["active2"].Value;
                        V_LoopResName = _nodeList[0].Attributes["loop"].Value;



                        // With two or more nodes, node 1 fills the second set and any further
                        // nodes are ignored. Every node used needs active0, active1, active2 and
                        // loop.
                        V_ZeroResName1 = _nodeList[1].Attributes["active0"].Value;
                        V_OneResName1 = _nodeList[1].Attributes["active1"].Value;
                        V_TwoResName1 = _nodeList[1].Attributes["active2"].Value;
                        V_LoopResName1 = _nodeList[1].Attributes["loop"].Value;
                    }
                }
                else
                {
                    V_ZeroResName = string.Empty;
                    V_OneResName = string.Empty;
                    V_TwoResName = string.Empty;
                    V_LoopResName = string.Empty;

                    V_ZeroResName1 = string.Empty;
                    V_OneResName1 = string.Empty;
                    V_TwoResName1 = string.Empty;
                    V_LoopResName1 = string.Empty;

                }
            }
            else
            {
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;

                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;
            }

            // Every section from here to the end of the method sits inside this SpeedUp non-null
            // branch. NoBonusSpeed, OnceJackPotBar, CollectChangeWild, FreeSpinChange, FreeSpinPos
            // and WildCircleAnim are read only when this list is non-null.
            _nodeList = m_xmlDoc.SelectNodes("root/SpeedUp");
            if (_nodeList != null)
            {
                if (_nodeList.Count > 0)
                {
                    for (int i = 0; i < _nodeList.Count; i++)
                    {
                        if (_nodeList[i].Attributes["speedUp"] != null)
                        {
                            V_SpeedUpAnimName = _nodeList[i].Attributes["speedUp"].Value;
                        }
                        else
                        {
                            V_SpeedUpAnimName = string.Empty;
                        }
                        if (_nodeList[i].Attributes["speedSound"] != null)
                        {
                            V_SpeedUpSoundName = _nodeList[i].Attributes["speedSound"].Value;
                        }
                        else
                        {
                            V_SpeedUpSoundName = string.Empty;
                        }
                        if (_nodeList[i].Attributes["speedFiveSound"] != null)
                        {
                            V_SpeedFiveSoundName = _nodeList[i].Attributes["speedFiveSound"].Value;
                        }
                        else
                        {
                            V_SpeedFiveSoundName = string.Empty;
                        }
                        if (_nodeList[i].Attributes["ScattarNum"] != null)
                        {
                            V_SpeedScattarNum = _nodeList[i].Attributes["ScattarNum"].Value;
                        }
                        else
                        {
                            // The scatter count is kept as a string, with "0" rather than an empty
                            // string as its absent value.
                            V_SpeedScattarNum = "0";
                        }
                        if (_nodeList[i].Attributes["speedUpType"] != null)
                        {
                            V_SpeedUpType = _nodeList[i].Attributes["speedUpType"].Value;
                        }
                        else
                        {
                            V_SpeedUpType = string.Empty;
                        }
                        if (_nodeList[i].Attributes["firstSpeedUp"] != null)
                        {
                            V_FirstSpeedUpAnimName = _nodeList[i].Attributes["firstSpeedUp"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName = string.Empty;
                        }
                        if (_nodeList[i].Attributes["firstSpeedUp2"] != null)
                        {
                            V_FirstSpeedUpAnimName2 = _nodeList[i].Attributes["firstSpeedUp2"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName2 = string.Empty;
                        }

                        if (_nodeList[i].Attributes["firstSpeedUpNew"] != null)
                        {
                            V_FirstSpeedUpAnimNameNew = _nodeList[i].Attributes["firstSpeedUpNew"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimNameNew = string.Empty;
                        }
                    }
                }
                else
                {
                    // A chained assignment sets all three names to empty in one statement. The one
                    // below does the same for the remaining four string fields.
                    V_SpeedUpAnimName =
                    V_SpeedUpSoundName =
                    V_SpeedFiveSoundName = string.Empty;
                    V_SpeedScattarNum = "0";
                    V_SpeedUpType =
                    V_FirstSpeedUpAnimName =
                    V_FirstSpeedUpAnimName2 =
                    V_FirstSpeedUpAnimNameNew = string.Empty;

                }

                // noBonusSpeed is optional per node. Unlike most sections here, there is no branch
                // for a null list, so the value from before this call stays on that path.
                _nodeList = m_xmlDoc.SelectNodes("root/NoBonusSpeed");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["noBonusSpeed"] != null)
                            {
                                V_NoBonusSpeed = _nodeList[i].Attributes["noBonusSpeed"].Value;
                            }
                            else
                            {
                                V_NoBonusSpeed = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        V_NoBonusSpeed = string.Empty;
                    }
                }



                // onceJackPotBar is an integer switch defaulting to 0. This node may also override
                // CollectEff, which ALLTopCollect may have set.
                _nodeList = m_xmlDoc.SelectNodes("root/OnceJackPotBar");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["onceJackPotBar"] != null)
                            {
                                OnceJackPotBarOpen = int.Parse(_nodeList[i].Attributes["onceJackPotBar"].Value);
                            }
                            else
                            {
                                OnceJackPotBarOpen = 0;
                            }

                            // With no CollectEffNum here, CollectEff keeps whatever ALLTopCollect
                            // or an earlier call left in it.
                            if (_nodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(_nodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        OnceJackPotBarOpen = 0;
                    }
                }
                else
                {
                    OnceJackPotBarOpen = 0;
                }

                // CollectTitleNum defaults to 0 per node. CollectEffNum, when present, makes this
                // the last writer of CollectEff in the method.
                _nodeList = m_xmlDoc.SelectNodes("root/CollectChangeWild");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["CollectTitleNum"] != null)
                            {
                                CollectTitle = int.Parse(_nodeList[i].Attributes["CollectTitleNum"].Value);
                            }
                            else
                            {
                                CollectTitle = 0;
                            }

                            if (_nodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(_nodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        CollectTitle = 0;
                    }
                }
                else
                {
                    CollectTitle = 0;
                }

                // FreeSpinChangeNum is an optional integer, defaulting to 0.
                _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinChange");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["FreeSpinChangeNum"] != null)
                            {
                                FreeSpinChangeTitle = int.Parse(_nodeList[i].Attributes["FreeSpinChangeNum"].Value);
                            }
                            else
                            {
                                FreeSpinChangeTitle = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinChangeTitle = 0;
                    }
                }
                else
                {
                    FreeSpinChangeTitle = 0;
                }

                // FreeSpinPosX and FreeSpinPosY are independent optional integers. A missing one
                // becomes 0 without affecting the other.
                _nodeList = m_xmlDoc.SelectNodes("root/FreeSpinPos");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["FreeSpinPosX"] != null)
                            {
                                FreeSpinPosX = int.Parse(_nodeList[i].Attributes["FreeSpinPosX"].Value);
                            }
                            else
                            {
                                FreeSpinPosX = 0;
                            }

                            if (_nodeList[i].Attributes["FreeSpinPosY"] != null)
                            {
                                FreeSpinPosY = int.Parse(_nodeList[i].Attributes["FreeSpinPosY"].Value);
                            }
                            else
                            {
                                FreeSpinPosY = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinPosX = 0;
                        FreeSpinPosY = 0;
                    }
                }
                else
                {
                    FreeSpinPosX = 0;
                    FreeSpinPosY = 0;
                }

                // CircleAnim is the last setting read. It is an optional integer defaulting to 0.
                _nodeList = m_xmlDoc.SelectNodes("root/WildCircleAnim");
                if (_nodeList != null)
                {
                    if (_nodeList.Count > 0)
                    {
                        for (int i = 0; i < _nodeList.Count; i++)
                        {
                            if (_nodeList[i].Attributes["CircleAnim"] != null)
                            {
                                CircleAnim = int.Parse(_nodeList[i].Attributes["CircleAnim"].Value);
                            }
                            else
                            {
                                CircleAnim = 0;
                            }
                        }
                    }
                    else
                    {
                        CircleAnim = 0;
                    }
                }
                else
                {
                    CircleAnim = 0;
                }

            }
        }
        else
        {
            // Runs only when the pack returned no SlotsSet text. m_CanShowLongIcon and
            // V_SpecShowImg were already cleared at the top of the method before this call.
            ResetSpecRuleVal();
        }
    }
}
