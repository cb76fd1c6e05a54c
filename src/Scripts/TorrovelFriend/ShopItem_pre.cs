/*
 * One shop option: a buy click sends its index to ParObj via OnSelItem, and F_SetCheckIndex shows
 * the checkmark only when the selected index matches this one.
 */
using UnityEngine;

public class ShopItem_pre : ViewBase {
    public UISprite CheckImg;
    public GameObject ParObj;
    public int index = 1;

	void Start () {
        safeUseDB();
	}

    private void ShowItem()
    {

    }
    private void OnClickBuy()
    {
        ParObj.SendMessage("OnSelItem", index);
    }

    public void F_SetCheckIndex(int SelIndex)
    {
        if (index == SelIndex)
        {
            CheckImg.enabled = true;
        }
        else
        {
            CheckImg.enabled = false;
        }
    }
}
