/*
 * Fills one entry in a friend list. Start fetches the sorted friend at the index set by
 * F_CreatFriendBox and shows the level, name and VIP mark. The head picture comes from the atlas
 * cache, or from a Facebook Graph picture request when it is not cached.
 */
using UnityEngine;
using Facebook;

public class FriendListBox_pre : ViewBase {

	public UISprite VipImg;
	public UISprite HeadImg;
	public UILabel LevelStr;
	public UILabel NameStr;
	private int m_Index;
	private LevelDB.FBFriendSort m_info;
	
	public void F_CreatFriendBox(int index){
		m_Index = index;
	}

	void Start () {
		safeUseDB ();
		
		m_info = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(m_Index);
		// When there is no entry at that index, the box keeps its prefab contents.
		if(m_info != null){
			ShowInfo();
		}
	}
	
	private void ShowInfo() {
		string LevelStrNum = "[f4f627]" + m_info.LV + "[-]";
		string TempStr = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById(10022), LevelStrNum);
		LevelStr.text = TempStr;
		NameStr.text = m_info.nick;
		
		if(m_info.vipLv > 0){
			VipImg.enabled = true;
		}else{
			VipImg.enabled = false;
		}

		if(m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBID, "AllPngWH")) {
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas (HeadImg, m_info.FBID, "AllPngWH", string.Empty);
		} else {
			FB.API (FaceBookHelper.GetPictureURL (m_info.FBID, 64, 64, null), Facebook.HttpMethod.GET, Picture_Callback, null);
		}
	}
	
	private void Picture_Callback (FBResult result) {
		if(result.Error != null) {
			Debug.LogError ("头像获取失败，错误信息为：" + result.Error);
			return;
		}
		
		// Stores the picture under the same FBID and AllPngWH names that ShowInfo checks before it
		// sends a request.
		m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadImg, result.Texture, m_info.FBID, "AllPngWH", "FBHead");
		Debug.Log ("头像加载完成");
		HeadImg.transform.localScale = new Vector3 (80, 80, 1);
	}
}
