/*
 * Fills a respin icon's sprite and number, and shows its reward effect when asked.
 */
using UnityEngine;

//Respin中"20"号图标上的标签：显示图标类型和数值，结算时播放奖励动画
public class ReSpinIconLable_pre : ViewBase
{
    public UISprite IconType;
    public UILabel IconValue;
    public GameObject BonusAnim;

    //对Icon类型，Icon数值赋值(RespinNewInfo "位置-类型-数值")
    public void SetIconLable(string iconType, string value)
    {
        IconType.spriteName = iconType;
        long tempValue;
        // Numeric text gets the current culture's digit grouping, for example 1234567 as
        // 1,234,567. Any other text is shown as given.
        if (long.TryParse(value, out tempValue))
        {
            IconValue.text = tempValue.ToString("n0");
        }
        else
        {
            IconValue.text = value;
        }
    }

    //结算时逐个播放奖励动画(SlotsWinLineMgr)
    public void PlayBonusAnim()
    {
        BonusAnim.SetActive(true);
    }
}
