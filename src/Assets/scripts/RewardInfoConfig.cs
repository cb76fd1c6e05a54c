/*
 * Computes screen positions for reward icons laid out in groups along x around a fixed centre at
 * (2, 57). F_InitIconPos picks a layout by type and fills in the spacing and the icon count of
 * each group. From these it derives each group's starting point, and InitIconPos then expands
 * those starts into a flat list that F_GetPosByIconIndex reads by index. F_InitIconPos must run
 * before any lookup. Otherwise the list is empty and every index takes the error path, which
 * returns the origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

    public class RewardInfoConfig : ConfigBase
    {
        /// <summary>
        /// 中心X轴坐标
        /// </summary>
        private int m_MiddleX = 2;
        /// <summary>
        /// 中心Y轴坐标
        /// </summary>
        private int m_MiddleY = 57;
        /// <summary>
        /// 间距 - 行
        /// </summary>
        private int m_RowPexL;
        /// <summary>
        /// 间距 - 列
        /// </summary>
        private int m_RowPexW;

        /// <summary>
        /// 横有几个
        /// </summary>
        private int m_RowNum;

        private List<Vector3> m_IconPosStart = new List<Vector3>();
        private List<int> m_EachRowCount = new List<int>();

        /// <summary>
        /// 图标坐标列表
        /// </summary>
        private List<Vector3> m_IconPos = new List<Vector3>();

        public RewardInfoConfig() : base()
        { 
            
        }
        public override void F_LoadConfig()
        {

            return;
        }

        /// <summary>
        /// 根据序号得到图标坐标
        /// </summary>
        public Vector3 F_GetPosByIconIndex(int index)
        {
            // Indices run group by group. With type 0 (three icons per group), index 4 is the
            // second icon of the second group.
            if (index < m_IconPos.Count)
            {
                return m_IconPos[index];
            }
            else
            {
                Debug.LogError("没有找到指定序号的位置，序号为：" + index);
                return new Vector3(0, 0, 0);
            }
        }

        /// <summary>
        /// 初始化图标位置  -- 遵循数学坐标方位
        /// </summary>
        public void F_InitIconPos(int type)
        {
            m_IconPosStart.Clear();
            m_EachRowCount.Clear();
            // Only types 0 to 4 define a layout, and types 0 and 4 produce identical grids.
            if (type == 0)
            {
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 184;

                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
            }
            else if (type == 1)
            {
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 138;

                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
            }
            else if (type == 2)
            {
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 110;

                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
            }
            else if (type == 3)
            {
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 110;

                m_EachRowCount.Add(3);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(3);
            }
            else if (type == 4)
            {
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 184;

                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
            }

            for (int i = 0; i < m_RowNum; i++)
            {
                // Worked example for type 0. Group x positions are 2 - 184*2 + 184*i, giving -366,
                // -182, 2, 186 and 370. With three icons the start y is 57 - 184*1 = -127, so the
                // icons sit at -127, 57 and 241, centred on 57. The 2f keeps the division in
                // float, so even counts centre between icons: four icons at spacing 138 start at
                // 57 - 207 = -150.
                m_IconPosStart.Add(new Vector3(m_MiddleX - m_RowPexL * ((m_RowNum - 1) / 2f) + m_RowPexL * i, m_MiddleY - m_RowPexW * ((m_EachRowCount[i] - 1) / 2f), -1));
            }
            InitIconPos();
        }

        private void InitIconPos()
        {
            m_IconPos.Clear();
            for (int i = 0; i < m_RowNum; i++)
            {
                for (int j = 0; j < m_EachRowCount[i]; j++)
                {
                    // Each icon is one spacing step higher in y than the last, so each group fills
                    // upward before the next group along x begins.
                    m_IconPos.Add(new Vector3(m_IconPosStart[i].x, m_IconPosStart[i].y + m_RowPexW * j, -1));
                }
            }
        }
    }
