/*
 * An activity pop-up with two modes, chosen by m_ActiveIndex. F_ShowAlert parses m_ActiveIndex
 * from the alert parameter, and Start reads it. The value -1 shows a first-purchase offer whose
 * product id comes from the Config/FirstPay text. Any other value loads that activity record from
 * SettingDB. ShowActiveInfo either turns on a built-in FirstPay layout or fetches three images
 * named by an MD5 hash of their URLs; DownFinsh_CallBack counts completions and applies the
 * images. OnClickGoto sends each activity type to a purchase, store page, Facebook action, URL or
 * other alert. Purchases raise a loading overlay, which DisableLoading hides on PayOver or after
 * 30 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ActiveInfoBox_pre : ViewBase, AlertHandler, EventHandler
{
	public class FirstBuuyInfo
	{
		public string gold;

		public string productId;
	}

	public GameObject loading;

	public UILabel TimeCoins;

	public UILabel TimePrice;

	public BoxCollider BtnBox;

	public BoxCollider CloseBox;

	public UISprite BtnImg;

	public UISprite CloseImg;

	public UISprite backImg;

	public GameObject loadingAnim;

	public UILabel CloseTime;

	public GameObject FirstPay30000;

	public GameObject FirstPay60000;

	public GameObject FirstPay90000;

	/// <summary>
	/// Activity record for m_ActiveIndex. It stays null in first-purchase mode or when the lookup
	/// finds nothing, and Update and OnClickClose check for that.
	/// </summary>
	private SettingDB.ActivityInfo m_activeInfo;

	/// <summary>
	/// -1 selects first-purchase mode. It is assigned only in F_ShowAlert, so if that is not called
	/// it keeps its default of 0.
	/// </summary>
	private int m_ActiveIndex;

	/// <summary>
	/// "active/" plus the MD5 hash of the image URL. It serves both as the resource file name and
	/// as the atlas sprite name.
	/// </summary>
	private string m_BackImg = string.Empty;

	private string m_GoToImg = string.Empty;

	private string m_CloseImg = string.Empty;

	/// <summary>
	/// Count of finished image downloads. DownFinsh_CallBack applies the images once the count
	/// reaches 3.
	/// </summary>
	private int m_FinshNum;

	public GameObject FirstBuyObj;

	public GameObject OtherObj;

	public GameObject NotEnoughObj;

	/// <summary>
	/// Product ids split from Config/FirstPay, indexed by GetFirstBackGround.
	/// </summary>
	private List<string> m_ItemPid = new List<string>();

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		base.RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		base.RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
		ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();
		if (this.m_ActiveIndex == -1)
		{
			this.ShowActiveInfo();
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex("0");
			// The config text is split on commas, one product id per piece. For a text "a,b,c",
			// index 1 picks "b". GetFirstBackGround must stay below the number of pieces.
			TextAsset textAsset = (TextAsset)Resources.Load("Config/FirstPay", typeof(TextAsset));
			string[] array = textAsset.text.Split(new char[]
			{
				','
			});
			this.m_ItemPid.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				this.m_ItemPid.Add(array[i]);
			}
			ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(this.m_ItemPid[ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()]);
		}
		else
		{
			this.m_activeInfo = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(this.m_ActiveIndex);
			if (this.m_activeInfo != null)
			{
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex(this.m_activeInfo.Id);
				// When the first ActType entry is 7, a ShopNew2 alert opens as well as this panel.
				if (this.m_activeInfo.ActType.Count > 0 && this.m_activeInfo.ActType[0] == 7)
				{
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
				}
				this.ShowActiveInfo();
				// Prepares the store item from info for types 3, 8 and 9. BtnType 1 also prepares
				// Pid, so one activity can prepare two items.
				if (this.m_activeInfo.type == 3 || this.m_activeInfo.type == 8 || this.m_activeInfo.type == 9)
				{
					ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(this.m_activeInfo.info);
				}
				if (this.m_activeInfo.BtnType == 1)
				{
					ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(this.m_activeInfo.Pid);
				}
				// Shows the timed-offer labels only for type 3 when both strings are non-empty.
				// "n0" groups digits by the current culture, so 1500000 shows as "1,500,000" in
				// English.
				if (this.m_activeInfo.type == 3 && this.m_activeInfo.TimeCoins != string.Empty && this.m_activeInfo.TimePrice != string.Empty)
				{
					this.TimeCoins.enabled = true;
					this.TimePrice.enabled = true;
					this.TimeCoins.text = long.Parse(this.m_activeInfo.TimeCoins).ToString("n0");
					this.TimePrice.text = "$ " + this.m_activeInfo.TimePrice;
				}
			}
		}
		// Hides the overlay whichever branch ran.
		this.DisableLoading();
	}

	private void Update()
	{
		// (99999, 99999) in TimePos marks an activity without a countdown. CountTime is in
		// seconds, and days fold into hours: 90061 s is 1 day 1 h 1 m 1 s, shown as "25:01:01".
		if (this.m_ActiveIndex != -1 && this.m_activeInfo != null)
		{
			if (this.m_activeInfo.TimePos != new Vector2(99999f, 99999f))
			{
				TimeSpan timeSpan = new TimeSpan(0, 0, this.m_activeInfo.CountTime);
				if (timeSpan.Days > 0)
				{
					this.CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				}
				else
				{
					this.CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				}
			}
		}
	}

	/// <summary>
	/// CheckPay always closes the panel. Esc closes it only while the loading overlay is hidden, so
	/// a pending purchase cannot be dismissed. ActiveOk reloads the activity record in activity
	/// mode, and PayOver hides the overlay.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId != EM_GAMEEVENT.CheckPay)
		{
			if (EventId != EM_GAMEEVENT.EscCloseAlert)
			{
				if (EventId != EM_GAMEEVENT.ActiveOk)
				{
					if (EventId != EM_GAMEEVENT.PayOver)
					{
						return;
					}
					this.DisableLoading();
				}
				else if (this.m_ActiveIndex != -1)
				{
					this.m_activeInfo = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(this.m_ActiveIndex);
				}
			}
			else if (!this.loading.activeSelf)
			{
				this.OnClickClose();
			}
		}
		else
		{
			this.OnClickClose();
		}
	}

	public void F_ShowAlert(string Parameter)
	{
		// Throws if Parameter is not an integer.
		this.m_ActiveIndex = int.Parse(Parameter);
	}

	public void F_ClosedAlert()
	{
		this.safeUseDB();
		this.OnClickClose();
	}

	/// <summary>
	/// Releases everything loaded under the "active" tag, including images swapped in by
	/// DownFinsh_CallBack. Type 2 activities also start a like check on close.
	/// </summary>
	private void OnClickClose()
	{
		this.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
		if (this.m_ActiveIndex != -1 && this.m_activeInfo != null)
		{
			if (this.m_activeInfo.type == 2)
			{
				ViewBase.m_ControlMgr.m_FbHelper.F_CheckIsLike();
			}
		}
	}

	/// <summary>
	/// Records the click, then acts on the mode and, in activity mode, on the activity type. Types
	/// with no case, such as 6, do nothing beyond tracking.
	/// </summary>
	private void OnClickGoto()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickNum();
		if (this.m_ActiveIndex == -1)
		{
			// The overlay is skipped in the editors. Cancelling the pending timer before re-arming
			// it makes repeated clicks restart the 30-second fallback instead of stacking calls.
			if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
			{
				this.loading.SetActive(true);
				this.loadingAnim.SetActive(true);
				base.CancelInvoke("DisableLoading");
				base.Invoke("DisableLoading", 30f);
			}
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex("0");
			ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_ItemPid[ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
		}
		else
		{
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex(this.m_activeInfo.Id);
			switch (this.m_activeInfo.type)
			{
			case 0:
				// Type 0 with BtnType 1 buys Pid. Otherwise it closes and opens the Google Play
				// payment.
				if (this.m_activeInfo.BtnType == 1)
				{
					if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
					{
						this.loading.SetActive(true);
						this.loadingAnim.SetActive(true);
						base.CancelInvoke("DisableLoading");
						base.Invoke("DisableLoading", 30f);
					}
					ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_activeInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));
				}
				else
				{
					this.OnClickClose();
					ViewBase.m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
				}
				break;
			case 1:
				this.OnClickClose();
				ViewBase.m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
				break;
			case 2:
				// Without a Facebook login, the click starts the login and the panel stays open.
				if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
				{
					ViewBase.m_ControlMgr.m_PhoneHelper.F_LikeUs();
				}
				else
				{
					ViewBase.m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
				}
				break;
			case 3:
				if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
				{
					this.loading.SetActive(true);
					this.loadingAnim.SetActive(true);
					base.CancelInvoke("DisableLoading");
					base.Invoke("DisableLoading", 30f);
				}
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
				// Type 3 buys the product named by effect string 3, not by info.
				ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(3), 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));
				break;
			case 4:
				if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
				{
					this.OnClickClose();
					ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
				}
				else
				{
					ViewBase.m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
				}
				break;
			case 5:
				this.OnClickClose();
				Application.OpenURL(this.m_activeInfo.GotoUrl);
				break;
			case 7:
				this.OnClickClose();
				ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty, true);
				break;
			case 8:
				if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
				{
					this.loading.SetActive(true);
					this.loadingAnim.SetActive(true);
					base.CancelInvoke("DisableLoading");
					base.Invoke("DisableLoading", 30f);
				}
				ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_activeInfo.info, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
				break;
			case 9:
				if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
				{
					this.loading.SetActive(true);
					this.loadingAnim.SetActive(true);
					base.CancelInvoke("DisableLoading");
					base.Invoke("DisableLoading", 30f);
				}
				// Unlike types 3 and 8, which pass the activity Id, this passes 7 as the last
				// argument.
				ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_activeInfo.info, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 7);
				ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
				break;
			case 10:
			{
				// Effect string 20 is "first,second". For "5,200" the purchase goes through only
				// when V_GetNowDaim is at least 200, and then calls F_GetPropPurchase(5).
				// Otherwise the panel swaps to NotEnoughObj and stays open.
				string[] array = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(20).Split(new char[]
				{
					','
				});
				int num = int.Parse(array[0]);
				int num2 = int.Parse(array[1]);
				if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= num2)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetPropPurchase(num);
					ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
					this.OnClickClose();
				}
				else
				{
					this.OtherObj.SetActive(false);
					this.NotEnoughObj.SetActive(true);
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Cancels any pending timed call, so an earlier Invoke cannot fire later. loadingAnim is left
	/// as it is.
	/// </summary>
	private void DisableLoading()
	{
		base.CancelInvoke("DisableLoading");
		this.loading.SetActive(false);
	}

	private void OnclickBuyDiam()
	{
		this.OnClickClose();
	}

	private void ShowActiveInfo()
	{
		if (this.m_ActiveIndex == -1)
		{
			this.OtherObj.SetActive(false);
			this.FirstBuyObj.SetActive(true);
			// Only values 0, 1 and 2 turn on a layout; any other value shows none.
			if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 0)
			{
				this.FirstPay30000.SetActive(true);
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 1)
			{
				this.FirstPay60000.SetActive(true);
			}
			else if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 2)
			{
				this.FirstPay90000.SetActive(true);
			}
			if (this.loadingAnim != null)
			{
				this.loadingAnim.SetActive(false);
			}
			return;
		}
		// Any BtnType other than -1 uses the built-in layouts and loads no images.
		if (this.m_activeInfo.BtnType != -1)
		{
			this.OtherObj.SetActive(false);
			this.FirstBuyObj.SetActive(true);
			if (this.m_activeInfo.BtnType == 0)
			{
				// Random.Range on integers excludes the upper bound, so num is 1, 2 or 3.
				int num = UnityEngine.Random.Range(1, 4);
				if (num == 1)
				{
					this.FirstPay30000.SetActive(true);
				}
				else if (num == 2)
				{
					this.FirstPay60000.SetActive(true);
				}
				else if (num == 3)
				{
					this.FirstPay90000.SetActive(true);
				}
			}
			else if (this.m_activeInfo.BtnType == 1)
			{
				// "45000" shares the 60000 layout, and any other Gold value shows no layout.
				if (this.m_activeInfo.Gold == "30000")
				{
					this.FirstPay30000.SetActive(true);
				}
				else if (this.m_activeInfo.Gold == "45000" || this.m_activeInfo.Gold == "60000")
				{
					this.FirstPay60000.SetActive(true);
				}
				else if (this.m_activeInfo.Gold == "90000")
				{
					this.FirstPay90000.SetActive(true);
				}
			}
			if (this.m_activeInfo.TimePos != new Vector2(99999f, 99999f))
			{
				this.CloseTime.enabled = true;
			}
			this.m_FinshNum = 3;
			if (this.loadingAnim != null)
			{
				this.loadingAnim.SetActive(false);
			}
		}
		else
		{
			// Hashing the URL gives a stable cache name, so a file fetched once is found again on
			// later runs.
			this.m_BackImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(this.m_activeInfo.ActiveImgAdd);
			this.m_GoToImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(this.m_activeInfo.GotoImgAdd);
			this.m_CloseImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(this.m_activeInfo.CloseImgAdd);
			// Only the back and close files are checked. When both exist, the count is set to 3,
			// and the direct call lifts it to 4, which passes the check. Otherwise each of the
			// three downloads calls back, and the third completion lifts the count to 3.
			if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(this.m_BackImg) && ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(this.m_CloseImg))
			{
				this.m_FinshNum = 3;
				this.DownFinsh_CallBack(string.Empty);
			}
			else
			{
				ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(this.m_activeInfo.ActiveImgAdd, this.m_BackImg, new NetManager.RequestCallbackStringTable(this.DownFinsh_CallBack));
				ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(this.m_activeInfo.GotoImgAdd, this.m_GoToImg, new NetManager.RequestCallbackStringTable(this.DownFinsh_CallBack));
				ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(this.m_activeInfo.CloseImgAdd, this.m_CloseImg, new NetManager.RequestCallbackStringTable(this.DownFinsh_CallBack));
				this.OnClickClose();
			}
			// GotoInfo and CloseInfo pack x and y as position and z and w as width and height. The
			// z depths -1 and -2 place the close box in front of the goto box.
			this.BtnBox.size = new Vector3(this.m_activeInfo.GotoInfo.z, this.m_activeInfo.GotoInfo.w, 1f);
			this.BtnBox.transform.localPosition = new Vector3(this.m_activeInfo.GotoInfo.x, this.m_activeInfo.GotoInfo.y, -1f);
			this.CloseBox.size = new Vector3(this.m_activeInfo.CloseInfo.z, this.m_activeInfo.CloseInfo.w, 1f);
			this.CloseBox.transform.localPosition = new Vector3(this.m_activeInfo.CloseInfo.x, this.m_activeInfo.CloseInfo.y, -2f);
			if (this.m_activeInfo.TimePos != new Vector2(99999f, 99999f))
			{
				this.CloseTime.transform.localPosition = new Vector3(this.m_activeInfo.TimePos.x, this.m_activeInfo.TimePos.y, -2f);
			}
		}
	}

	private void DownFinsh_CallBack(string xml)
	{
		this.m_FinshNum++;
		if (this.m_FinshNum >= 3)
		{
			Texture2D finshTex = null;
			// Each image is loaded from its cached file and swapped into the "active" atlas, which
			// OnClickClose later frees.
			finshTex = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(this.m_BackImg);
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.backImg, this.m_BackImg, finshTex, "AllPngWH", "active");
			finshTex = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(this.m_GoToImg);
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.BtnImg, this.m_GoToImg, finshTex, "AllPngWH", "active");
			finshTex = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(this.m_CloseImg);
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.CloseImg, this.m_CloseImg, finshTex, "AllPngWH", "active");
			// If loadingAnim is unset or destroyed, the sprites stay hidden.
			if (this.loadingAnim != null)
			{
				this.loadingAnim.SetActive(false);
			}
			else
			{
				return;
			}
			this.backImg.enabled = true;
			this.CloseImg.enabled = true;
			this.BtnImg.enabled = true;
			if (this.m_activeInfo.TimePos != new Vector2(99999f, 99999f))
			{
				this.CloseTime.enabled = true;
			}
		}
	}
}
