/*
 * Keeps a background Image in line with a level pack. On Start and on each "msg_level_on_load", it
 * picks the current pack, or for the Top type the pack of the top level. It loads that pack's
 * sprite only when the name changed. Two static helpers give the atlas and sprite names for a
 * pack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameBg : MonoBehaviour, INotificationObserver
{
    /// <summary>
    /// The name of the sprite now shown; it is compared on each update to skip reloading the same
    /// background.
    /// </summary>
    private string _bgName = string.Empty;
    public Image gameBg;
    public GameBgType gameBgType;
    // Use this for initialization
    void Start () 
    {
        NotificationMgr.Instance.RegisterObserver(this);
        
        UpdateGameBg();
    }

    void OnDestroy() {
        NotificationMgr.Instance.RemoveObserver(this);
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    private void UpdateGameBg() {
        DictPack pack = Singleton<LevelDataMgr>.Instance.CurDictPack;
        if (gameBgType == GameBgType.Top) {
            DictLevel level = DictLevelMgr.GetDictLeveByID(Singleton<LevelDataMgr>.Instance.TopLevelID);
            if (level != null) {
                pack = DictLevelMgr.GetDictPackByID(level.packId);
            }else{
                // When the top level ID matches no level, the first pack's background is used.
                pack = DictLevelMgr.GetDictPackByID(GameConst.PackID_FirstPack);
            }
        }
        string bgName = pack.bg;
        if (_bgName != bgName) {
            _bgName = bgName;
            gameBg.overrideSprite = Singleton<SpriteMgr>.Instance.loadGameBgSprite(_bgName);
            // Unused assets are released only after a real swap, so the previous background can be
            // freed.
            Resources.UnloadUnusedAssets();
        }
    }

    public IList<string> ListNotificationInterests() {
        IList<string> lstIntersets = new List<string>();
        lstIntersets.Add("msg_level_on_load");
        return lstIntersets;
    }

    public void handleNotification(Notification notification) {
        switch (notification.Name) {
            case "msg_level_on_load":
                UpdateGameBg();
                break;
            
        }
    }
    
    /// <summary>
    /// 获取收集界面的图片集收集相应包的名字
    /// </summary>
    public static string GetGameBgAtlasNameByPackId(int packId){
        // Every pack maps to the same atlas, and packId is not read.
        return "game_bg_set";
    }
    
   
    /// <summary>
    /// 获取收集界面的收集相应包的名字
    /// </summary>
    public static string GetGameBgSpriteNameByPackId(int packId){
        DictPack pack = DictLevelMgr.GetDictPackByID(packId);
        string bg = pack.bg;
        // A ".png" suffix is added when missing: "forest" becomes "forest.png", while "forest.png"
        // stays unchanged.
        if(!bg.EndsWith(".png")){
            bg = bg + ".png";
        }
        return bg;
    }

}
