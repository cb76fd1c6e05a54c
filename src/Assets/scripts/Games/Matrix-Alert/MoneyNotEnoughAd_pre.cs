/*
 * Runs a rewarded video offer in one of two modes, given as a numeric string to F_ShowAlert. Mode
 * 0 handles a shortage of coins and reads its settings from SettingDB; mode 1 is the collect offer
 * and reads from LvDB. Start copies rebate and ad-type values into the shared data, takes a
 * snapshot of the phone's app and internal file counts, and picks between server tip text and
 * default text. The phone helper then reports progress as MoneyNotEnoughAd events, and
 * HandleEventMsg switches panels by a code in Parameter1. OnClickCollect pays the coins and starts
 * a four-second countdown, after which Update closes the view with forgo.
 */
using UnityEngine;

public class MoneyNotEnoughAd_pre : ViewBase , AlertHandler , EventHandler {
    
    //界面大图标
    public GameObject WaitAdmin;
    public GameObject MoneyNotEnough;
    public GameObject MoneyNotEnoughMain;
    public GameObject MoneyNotEnoughMains;
    public GameObject MoneyNotEnoughNoOffer;
    public GameObject MoneyNotEnoughNoError;
    //成功
    public GameObject MoneyNotEnoughSuccess;
    public UILabel SuccessTitle;
    /// <summary>
    /// This is the mode, 0 or 1. Start branches on it, so F_ShowAlert must set it first; otherwise
    /// it stays at the default of 0. Any other value leaves Start and most event codes doing
    /// nothing.
    /// </summary>
    int m_Static;

    //金枕头大图标
    public GameObject CollectMoney;
    public GameObject CollectMoneyMain;
    public GameObject CollectNoOffer;
    public GameObject CollectNoError;
    public GameObject CollectSuccess;
    public UILabel CollectSuccessTitle;

    public GameObject StartFather;
    public UILabel StartFather1;
    public UILabel StartFather2;
    //金币不够默认文案路径
    public UILabel StartFather1NotE;
    public UILabel StartFather2NotE;
    //展现4S后关闭
    bool m_IfDelayDes;
    float m_DelayDesGo;
    /// <summary>
    /// Once OnClickCollect sets the flag, Update adds up deltaTime and closes the view when the
    /// total passes these 4 seconds.
    /// </summary>
    float m_DelayDesTime = 4f;

    public void F_ShowAlert( string Parameter ){
        // Clears canReLoad on the phone helper while this alert is shown.
        m_ControlMgr.m_PhoneHelper.canReLoad = false;

        safeUseDB();
        // A parameter that is not a number makes int.Parse throw.
        m_Static = int.Parse( Parameter );
        // Only mode 0 sets ClickAdType to "0". AdPlayStatic is true in mode 0 and false for every
        // other mode.
        if( m_Static == 0 ){
            m_ControlMgr.m_PhoneHelper.ClickAdType = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayStatic = true;
        }else{
            m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayStatic = false;
        }
    }

    void Start(){

       RegisterEventHandle( EM_GAMEEVENT.MoneyNotEnoughAd , this  );
       RegisterEventHandle( EM_GAMEEVENT.AdVideoEndAddCoin , this );
 
        if( m_Static == 0 ){
            //不够
             m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = string.Empty;
             // Mode 0 clears the scene rebate and copies SettingDB's rebate flag; mode 1 below
             // does the reverse from LvDB.
             m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate;
             m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 1;
             m_ControlMgr.m_DBMgr.m_BagDB.V_AdType = m_ControlMgr.m_DBMgr.m_SettingDB.V_AdType;
             // These snapshots are the baseline that event code 3 compares against: more apps or
             // more internal files afterwards counts as success.
             m_ControlMgr.m_PhoneHelper.AppNum = m_ControlMgr.m_PhoneHelper.GetAppNum();
             m_ControlMgr.m_PhoneHelper.AppFileNum = m_ControlMgr.m_PhoneHelper.F_GetInternalFiles();
             //金币不够 有不有文案

             if( m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle != string.Empty && m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent != string.Empty ){
               //金币不够 有文案
               m_ControlMgr.m_PhoneHelper.IfAdDownCoins = true ;
               m_ControlMgr.m_PhoneHelper.GetEventTrack( "vidoe_not_enough_Alert" , "AD" , "AD" , 1 );
             }else{
               //金币不够  没文案
               m_ControlMgr.m_PhoneHelper.IfAdDownCoins = false ; 
               m_ControlMgr.m_PhoneHelper.GetEventTrack( "vidoe_not_enough_Show" , "AD" , "AD" , 1 ); 
             }
             
             if( !m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
                //展现默认文案
                StartFather1NotE.text = m_ControlMgr.m_DBMgr.F_GetStrById( 10305 );
                // V_AdCoins is parsed as an int and formatted with "n0". For example, "25000"
                // becomes "25,000" under an en-US culture.
                StartFather2NotE.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10306 ) ,  int.Parse(  m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins ).ToString( "n0" )  );
             }else{
                //展现服务器文案
                StartFather1NotE.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle;
                StartFather2NotE.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent;
             }

             MoneyNotEnough.SetActive( true );
             //第一次全尝试请求
             m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest( true );
        }else if( m_Static == 1 ){
             //金枕头
             m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = string.Empty;
             m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = m_ControlMgr.m_DBMgr.m_LvDB.V_ifRebate;
             m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 0;
             m_ControlMgr.m_DBMgr.m_BagDB.V_AdType = m_ControlMgr.m_DBMgr.m_LvDB.V_AdType;
             m_ControlMgr.m_PhoneHelper.AppNum = m_ControlMgr.m_PhoneHelper.GetAppNum();
             m_ControlMgr.m_PhoneHelper.AppFileNum = m_ControlMgr.m_PhoneHelper.F_GetInternalFiles();
             // Mode 1 makes the same tip-text choice, but it reads LvDB's title and content.
             if( m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty && m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent != string.Empty ){
                 m_ControlMgr.m_PhoneHelper.IfAdDownCoins = true ;
                 m_ControlMgr.m_PhoneHelper.GetEventTrack( "vidoe_Alert" , "AD" , "AD" , 1 );
             }else{
                 m_ControlMgr.m_PhoneHelper.IfAdDownCoins = false ;
                 m_ControlMgr.m_PhoneHelper.GetEventTrack( "vidoe_Show" , "AD" , "AD" , 1 );
             } 
             WaitAdmin.SetActive( false );
             CollectMoney.SetActive( true );
             CollectMoneyMain.SetActive( true );
             // With no server text there is no prompt; OnClickGetFreeCoinsCollect runs at once,
             // shows the waiting panel and requests a video.
             if( !m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
                 //直接加钱
                OnClickGetFreeCoinsCollect();
             }else{
                 //展现服务器文案
                 StartFather.SetActive( true );
                 StartFather1.text = m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle;
                 StartFather2.text = m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent;
             }
        }
   }

    void Update(){
        if( m_IfDelayDes ){
           m_DelayDesGo += Time.deltaTime;
           if( m_DelayDesGo > m_DelayDesTime ){
               m_IfDelayDes = false;
               OnClickClose();
           }
        }
   }

     /// <summary>
     /// Only MoneyNotEnoughAd is acted on; AdVideoEndAddCoin is registered but does nothing. Codes
     /// are matched as strings, so 1.ToString() matches "1".
     /// </summary>
     public void HandleEventMsg( EM_GAMEEVENT EventId , string Parameter1 , string Parameter2 ){
           if( EventId == EM_GAMEEVENT.MoneyNotEnoughAd ){
               // Code 1 only hides the waiting panel in either mode.
               if( Parameter1 == 1.ToString() ){
                   //加载视频
                   if( m_Static == 0 ){
                      //金币不够
                      WaitAdmin.SetActive( false );
                   }else if( m_Static == 1 ){
                     //金枕头
                      WaitAdmin.SetActive( false );
                   }
               }else if( Parameter1 == 2.ToString() ){
                   //没网络
                   if( m_Static == 0 ){
                      //金币不够
                      WaitAdmin.SetActive( false );
                      // Code 2 swaps the waiting panel for the error panel of the current mode.
                      MoneyNotEnoughNoError.SetActive( true );
                   }else if( m_Static == 1 ){
                      //金枕头
                      WaitAdmin.SetActive( false );
                      CollectNoError.SetActive( true );
                   }
               }else if( Parameter1 == 3.ToString() ){
                   //播放成功
                   if( m_Static == 0 ){
                      //不够

                      if( m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
                        //金币不够 有
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
                        // The saved snapshot fields are cleared before the counts are compared.
                        // For example, a snapshot of 40 apps and a current count of 41 shows the
                        // success panel.
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
                        if( m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum() || m_ControlMgr.m_PhoneHelper.AppFileNum < m_ControlMgr.m_PhoneHelper.F_GetInternalFiles() ){
                            //成功
                            MoneyNotEnoughSuccess.SetActive( true );
                            SuccessTitle.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10131 ) ,  int.Parse(  m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins ).ToString( "n0" )  );
                        }else{
                            // If the counts have not grown, coins are granted through
                            // F_GetADCoins2 only while IfADBag is still set. Clearing the flag
                            // first means a repeated code 3 cannot reach this grant again. Mode 0
                            // passes true as the last argument, and mode 1 passes false.
                            if( m_ControlMgr.m_PhoneHelper.IfADBag ){
                               m_ControlMgr.m_PhoneHelper.IfADBag = false;
                               Debuger.Log( "F_GetADCoins2_True_NotEnough" );
                               m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2( true , string.Empty , true );
                               OnClickClose();
                            }
                        }
                      }else{
                        //金币不够 没
                         m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                         // Without tip text, success needs no app check: V_NoAlertCoins returns to
                         // "0" and the success panel shows at once.
                         MoneyNotEnoughSuccess.SetActive( true );
                         SuccessTitle.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10131 ) ,  int.Parse(  m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins ).ToString( "n0" ) );
                      }
                      
                   }else if( m_Static == 1 ){
                     //金枕头
                     if( m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
                         m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
                         m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
                         if( m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum() || m_ControlMgr.m_PhoneHelper.AppFileNum < m_ControlMgr.m_PhoneHelper.F_GetInternalFiles() ){
                            //成功
                            CollectSuccess.SetActive( true );
                            // Collect mode formats its amount from LvDB.V_AdCoins rather than
                            // SettingDB.
                            CollectSuccessTitle.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10131 ) ,  int.Parse(  m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins ).ToString( "n0" ) );
                         }else{
                            //直接加钱
                            if( m_ControlMgr.m_PhoneHelper.IfADBag ){
                               m_ControlMgr.m_PhoneHelper.IfADBag = false;
                               Debuger.Log( "F_GetADCoins2_True_NotEnough" );
                               m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(  true , string.Empty , false );
                               OnClickClose();
                            }
                         }
                     }else{
                           m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                           CollectSuccess.SetActive( true );
                           CollectSuccessTitle.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10131 ) ,  int.Parse(  m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins ).ToString( "n0" ) );
                     }
                   }
               }else if( Parameter1 == 4.ToString() ){
                     //视频没准备好
                     if( m_Static == 0 ){
                        //金币不够
                       MoneyNotEnoughNoOffer.SetActive( true );
                     }else if( m_Static == 1 ){
                        //金枕头
                       CollectNoOffer.SetActive( true );
                     }
               }else if( Parameter1 == "40" ){
                  //有一个完全准备好
                  OnClickClose();
               }else if( Parameter1 == 7.ToString() ){
                   //给个取消
                   if( m_Static == 0 ){
                       //金币不够
                      WaitAdmin.SetActive( false );
                      // Code 7 cancels only in mode 0, reporting Cancel to the alert manager after
                      // unregistering; mode 1 ignores it, as it ignores code 6.
                      UnregisterObjEvent( this );
                      m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.Cancel , string.Empty , string.Empty);
                   }else if( m_Static == 1 ){
                   }
               }else if( Parameter1 == 6.ToString() ){
                   //超时
                   if( m_Static == 0 ){
                      //金币不够
                      WaitAdmin.SetActive( false );
                      //展现商店界面
                      MoneyNotEnoughMain.SetActive( true );
                   }else if( m_Static == 1 ){
                   }
               }
           }else if( EventId == EM_GAMEEVENT.AdVideoEndAddCoin ){
           }
   }

    void OnClickClose(){
       //关闭广告
       UnregisterObjEvent( this );
       // Closing through here reports forgo, while the buy-coins handlers report Cancel.
       m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.forgo , string.Empty , string.Empty);
   }

   void OnClickCollect(){
       // The grant through F_GetADCoins runs only if a video click set IfADBag. The player points
       // below are added and announced with OnlyAddCoinAdmin either way.
       m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha( 0.2f );
      //领取奖励
      if( m_ControlMgr.m_PhoneHelper.IfADBag ){
        
          if( m_Static == 0 ){
             //金币不够
             m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins( true );
          }else if( m_Static == 1 ){
             //金枕头
             m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins( false );
          }
          m_ControlMgr.m_PhoneHelper.IfADBag = false;
      }
          //执行演出 四秒后关闭
          m_IfDelayDes = true;
          if( m_Static == 0 ){
              //金币不够
             MoneyNotEnoughSuccess.SetActive( false );
          }else if( m_Static == 1 ){
             //金枕头
             CollectSuccess.SetActive( false );
          }
          if( m_Static == 0 ){
             // long.Parse throws if V_AdCoins is not a number. Mode 0 adds SettingDB's amount, and
             // mode 1 adds LvDB's amount.
             m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly( long.Parse( m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins ) );
             m_ControlMgr.m_EventMgr.SendEvent( EM_GAMEEVENT.OnlyAddCoinAdmin , m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins , "true" );
          }else if( m_Static == 1 ){
             m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly( long.Parse( m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins ) );
             m_ControlMgr.m_EventMgr.SendEvent( EM_GAMEEVENT.OnlyAddCoinAdmin , m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins , "true" );
          }
   }

   void OnClickBuyCoins(){

       UnregisterObjEvent( this );
       m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.Cancel , string.Empty , string.Empty);
   }

   void OnClickBuyCoinsCollect(){
       //关闭广告
       UnregisterObjEvent( this );
       // The result is set to Cancel before the ShopNew2 alert opens with parameter "1".
       m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.Cancel , string.Empty , string.Empty);

       //关闭弹窗 自动弹出Shop2
       m_ControlMgr.m_AlertMgr.F_ShowAlert( EM_AlertStyle.ShopNew2 , "1" ,  null , string.Empty , true );
   }

    void OnClickGetFreeCoins(){
       // This marks a grant as pending; event code 3 or OnClickCollect uses it and clears it.
       m_ControlMgr.m_PhoneHelper.IfADBag = true;
       //视频请求成功执行

       if( !m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
         //金币不够 没
           m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
           m_ControlMgr.m_PhoneHelper.GetEventTrack( "click_vidoe_not_enough_None" , "AD" , "AD" , 1 );
       }else{
         //金币不够 有
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = m_ControlMgr.m_PhoneHelper.AppNum;
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = m_ControlMgr.m_PhoneHelper.AppFileNum;
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType = m_ControlMgr.m_DBMgr.m_SettingDB.V_AdType;
           m_ControlMgr.m_PhoneHelper.GetEventTrack( "click_vidoe_not_enough_Alert" , "AD" , "AD" , 1 );
       }


       // The main, no-offer and error panels are hidden together, so a retry from any of them
       // leaves only the waiting panel visible.
       WaitAdmin.SetActive( true );
       MoneyNotEnoughMain.SetActive( false );
       MoneyNotEnoughNoOffer.SetActive( false );
       MoneyNotEnoughNoError.SetActive( false );
       //开始请求
       m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
   }

    void OnClickGetFreeCoinsCollect(){
      // Collect mode also clears LvDB.V_IFAd before requesting, and it reuses the same video
      // request call as mode 0.
      m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd = false;
      m_ControlMgr.m_PhoneHelper.IfADBag = true;

      if( !m_ControlMgr.m_PhoneHelper.IfAdDownCoins ){
         m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
         m_ControlMgr.m_PhoneHelper.GetEventTrack( "click_vidoe_Scence_None"  , "AD" , "AD" , 1 );
      }else{
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = m_ControlMgr.m_PhoneHelper.AppNum;
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = m_ControlMgr.m_PhoneHelper.AppFileNum;
           m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType = m_ControlMgr.m_DBMgr.m_LvDB.V_AdType;
           m_ControlMgr.m_PhoneHelper.GetEventTrack( "click_vidoe_Scence_Alert"  , "AD" , "AD" , 1 );
      }


      WaitAdmin.SetActive( true );
      CollectMoneyMain.SetActive( false );
      CollectNoOffer.SetActive( false );
      CollectNoError.SetActive( false );
      //开始请求
      m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
   }

}
