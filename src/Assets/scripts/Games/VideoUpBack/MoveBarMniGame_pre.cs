/*
 * Runs a pick game in which each tapped icon reveals the next multiplier from
 * slotsDB.TopCollectMinigame, in tap order. Each of x2, x3 and x5 has a title row with children
 * named "1" to "3". The first type to fill its row ends the game: GameEnd reveals the unopened
 * tiles, plays the scale tween backwards and destroys the view after 2.2 seconds. Destruction
 * triggers OnDestroy, which sends AddCoin with RewardCoins and opens the MoveBarWinStep alert.
 */
using UnityEngine;

public class MoveBarMniGame_pre : ViewBase , AlertHandler , EventHandler {

    public GameObject[] Main;
    public GameObject[] Title;
    public GameObject[] Multiple;
    public UISprite BG;
    public UISprite x5bgBG;
    public UISprite x3bgBG;
    public UISprite x2bgBG;
    public UILabel WinNumLab;

    /// <summary>
    /// Num counts taps and is the index of the next value in TopCollectMinigame. HasOpen holds
    /// zero-based tile indices.
    /// </summary>
    int Num = 0;
    System.Collections.Generic.List<int> HasOpen = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Each counter names the next title child to show; when one reaches 4, three of that
    /// multiplier have been found.
    /// </summary>
    int red = 1;
    int green = 1;
    int bule = 1;

    void Start(){
        safeUseDB();
        InitBG();
        for( int i=0 ; i<Multiple.Length ; i++ ){
            Multiple[ i ].GetComponent<UISprite>().name = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[ i ];
        }
        // The label shows OnlyRewardCoins, but OnDestroy sends RewardCoins.
        WinNumLab.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.OnlyRewardCoins.ToString( "n0" );
    }

    void InitBG(){
        string _misstionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string _resName = "MiniGamebg";
        // Textures are loaded by fixed names from the current mission's pack; the MiniGameIcon
        // texture goes onto every Main icon.
        Texture2D _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _resName );
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( BG , _resName , _NeedTexture , "AllPngWH" , string.Empty );
        BG.MakePixelPerfect();

        string _resName1 = "x2bg";
        _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _resName1 );
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( x2bgBG , _resName1 , _NeedTexture , "AllPngWH" , string.Empty );

        string _resName2 = "x3bg";
        _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _resName2 );
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( x3bgBG , _resName2 , _NeedTexture , "AllPngWH" , string.Empty );

        string _resName3 = "x5bg";
        _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _resName3 );
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( x5bgBG , _resName3 , _NeedTexture , "AllPngWH" , string.Empty );

        string _resName4 = "MiniGameIcon";
        _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _resName4 );
        for( int i=0 ; i<Main.Length ; i++ ){
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( Main[ i ].GetComponent<UISprite>() , _resName4 , _NeedTexture , "AllPngWH" , string.Empty );
            Main[ i ].GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    public void HandleEventMsg( EM_GAMEEVENT EventId , string Parameter1 , string Parameter2 ){


    }

    public void F_ShowAlert( string Parameter ){


    }

	void Update () {

        // Every frame this finds the object named MoveBarObj and hides all its SpriteCollects.
        MoveBar_pre SF = GameObject.Find( "MoveBarObj" ).GetComponent<MoveBar_pre>();
        for( int i=0 ; i<SF.SpriteCollects.Length ; i++ ){
            SF.SpriteCollects[ i ].SetActive( false );
        }
	}

    void OnClickGoto( GameObject indexObj ){

        // Turning off the collider stops the same icon from being counted twice.
        indexObj.GetComponent<BoxCollider>().enabled = false;

        // Icons are named "Icon" plus a position that starts at 1, so "Icon3" becomes index 2 for
        // Multiple and HasOpen.
        int _Index = int.Parse( indexObj.name.Replace( "Icon" , string.Empty ) );
        HasOpen.Add( _Index - 1 );
        // The value depends on tap order, not on the tile. For example, the third tap reads entry
        // 2 whichever icon was tapped.
        string _MultipleType = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[ Num ];
        string _misstionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _MultipleType );
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( Multiple[ _Index - 1 ].GetComponent<UISprite>() , _MultipleType , _NeedTexture , "AllPngWH" , string.Empty );
        Multiple[ _Index - 1 ].GetComponent<UISprite>().MakePixelPerfect();
        Multiple[ _Index - 1 ].SetActive( true );
        indexObj.GetComponent<TweenAlpha>().enabled = true;
        // Values other than 2, 3 and 5 are revealed but move no title row.
        switch( _MultipleType ){
          case "x2":
            Title[ 0 ].transform.FindChild( bule.ToString() ).gameObject.SetActive( true );
               bule ++;
               // For example, the third x2 found shows child "3", moves bule to 4 and ends the
               // game.
               if( bule == 4 ){
                   GameEnd();
               }
            break;
          case "x3":
             Title[ 1 ].transform.FindChild( green.ToString() ).gameObject.SetActive( true );
               green ++;
               if( green == 4 ){
                   GameEnd();
               }
            break;
          case "x5":
             Title[ 2 ].transform.FindChild( red.ToString() ).gameObject.SetActive( true );
               red ++;
               if( red == 4 ){
                   GameEnd();
               }
            break;
        }
        // Num is still the index of the final tap while GameEnd runs, because it grows only after
        // that call.
        Num++;
    }

    void GameEnd(){

        string _misstionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string _MultipleType = string.Empty;
        // The unopened tiles take the following entries in tile order. If the game ends on the
        // seventh tap (Num 6), they receive entries 7, 8 and so on.
        int _Next = Num + 1;
        for( int i=0 ; i<Multiple.Length ; i++ ){
            if( !HasOpen.Contains( i ) ){
                _MultipleType = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[ _Next++ ];
                Texture2D _NeedTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _misstionName , _MultipleType );
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack( Multiple[ i ].GetComponent<UISprite>() , _MultipleType , _NeedTexture , "AllPngWH" , string.Empty );
                Multiple[ i ].GetComponent<UISprite>().MakePixelPerfect();
                Main[ i ].GetComponent<BoxCollider>().enabled = false;
                Main[ i ].GetComponent<TweenAlpha>().enabled = true;
                Multiple[ i ].SetActive( true );
            }
        }
        HasOpen.Clear();


        // The scale tween plays in reverse, and the 2.2-second delayed destroy leads to OnDestroy.
        GetComponent<TweenScale>().Play( false );
        GameObject.Destroy( this.gameObject , 2.2f );


    }

    void OnDestroy(){
        // The coins are sent and the alert result is set to Cancel before the follow-up win alert
        // opens with parameter "5".
        m_ControlMgr.m_EventMgr.SendEvent( EM_GAMEEVENT.AddCoin , m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), null );
        UnregisterObjEvent( this );
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal( EM_AlertRetVal.Cancel , string.Empty , string.Empty);
        m_ControlMgr.m_AlertMgr.F_ShowAlert( EM_AlertStyle.MoveBarWinStep , "5" , null , string.Empty , true );
    }
}
