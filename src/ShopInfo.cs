/*
 * Turns comma-separated config lines into plain data objects and serves them through the
 * Configuration singleton. Most Configuration getters load a text file through ResourceManager on
 * first use, build an array with one object per line and cache it in an instance or static field,
 * while a few reread and parse the file on every call. Within a line, fields are split on ',' and
 * lists inside a field on '|', and paired lists such as types and amounts match by position.
 * Exchange gifts and pop-gift levels are filled only by their explicit Load methods, which must
 * run before the lookups that read them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One shop or prop row of seven comma fields, mapped in order to the fields below, e.g.
/// "a,5,b,100,3,1,0" gives itemNumber 5, itemPrice 100 and shopPropType cast from 3.
/// </summary>
public class ShopItemInfo
{
    public string iconString;
    public int itemNumber;
    public string itemDesc;
    public int itemPrice;
    public SHOP_PROP_TYPE shopPropType;
    public int itemShow;
    public int extraNum; //表示是否是促销
    public ShopItemInfo(string content)
    {
        string[] items = content.Split(',');
        // Split returns at least one element even for an empty string, so this check passes for
        // any line, and a line with fewer than seven fields throws IndexOutOfRangeException below.
        if (items.Length > 0)
        {
            iconString = items[0];
            itemNumber = int.Parse(items[1]);
            itemDesc = items[2];
            itemPrice = int.Parse(items[3]);
            shopPropType = (SHOP_PROP_TYPE)int.Parse(items[4]);
            itemShow = int.Parse(items[5]);
            extraNum = int.Parse(items[6]);
        }
    }
}

/// <summary>
/// Login award row: index, icon, then '|' lists of prop types and amounts paired by position, e.g.
/// "2,icon,1|4,10|3" gives types 1 and 4 with numbers 10 and 3.
/// </summary>
public class LoginItemInfo
{
    public int itemIndex;
    public string iconString;
    public SHOP_PROP_TYPE[] itemTypes;
    public int[] itemNumbers;
    public LoginItemInfo(string content)
    {
        string[] items = content.Split(',');
        if (items.Length > 0)
        {
            itemIndex = int.Parse(items[0]);
            iconString = items[1];

            string[] typeStr = items[2].Split('|');
            itemTypes = new SHOP_PROP_TYPE[typeStr.Length];
            for (int i = 0; i < typeStr.Length; i++)
            {
                itemTypes[i] = (SHOP_PROP_TYPE)int.Parse(typeStr[i]);
            }
            string[] numberStr = items[3].Split('|');
            itemNumbers = new int[numberStr.Length];
            for (int i = 0; i < numberStr.Length; i++)
            {
                itemNumbers[i] = int.Parse(numberStr[i]);
            }
        }
    }
}
/// <summary>
/// Three text fields taken in order as icon, description and name; nothing is parsed.
/// </summary>
public class ExplainItemInfo
{
    public string iconString;
    public string descString;
    public string nameString;
    public ExplainItemInfo(string content)
    {
        string[] items = content.Split(',');
        if (items.Length > 0)
        {
            iconString = items[0];
            descString = items[1];
            nameString = items[2];
        }
    }
}
/// <summary>
/// Per-level extras from one line of eight fields; list fields may be empty and then leave their
/// arrays null.
/// </summary>
public class ExtraInfo
{
    public int barrIndex;
    public int tutorNum;
    public float[] tutorSpeed;
    public int groundIndex;
    public SHOP_PROP_TYPE[] commentProps;
    public string barrTarget; //关卡目标
    public int bossShootTime;
    public int bossShootNum;
    public ExtraInfo(string contens)
    {
        string[] strs = contens.Split(',');
        if (strs.Length > 0)
        {
            barrIndex = int.Parse(strs[0]);
            tutorNum = int.Parse(strs[1]);
            // An empty third field leaves tutorSpeed null rather than an empty array, so readers
            // must check for null.
            if (strs[2] != string.Empty)
            {
                string[] tutorStr = strs[2].Split('|');
                tutorSpeed = new float[tutorStr.Length];
                for (int i = 0; i < tutorStr.Length; i++)
                {
                    // Invariant culture makes "0.5" parse the same on devices whose locale uses a
                    // comma as decimal separator.
                    tutorSpeed[i] = float.Parse(tutorStr[i], CultureInfo.InvariantCulture);
                }
            }
            groundIndex = int.Parse(strs[3]);
            // A field of "0" is treated like an empty one, so commentProps stays null when no
            // props are listed.
            if (strs[4] != string.Empty && strs[4] != "0")
            {
                string[] typeStr = strs[4].Split('|');
                commentProps = new SHOP_PROP_TYPE[typeStr.Length];
                for (int i = 0; i < typeStr.Length; i++)
                {
                    commentProps[i] = (SHOP_PROP_TYPE)(int.Parse(typeStr[i]));
                }
            }
            barrTarget = strs[5];
            bossShootTime = int.Parse(strs[6]);
            bossShootNum = int.Parse(strs[7]);
        }
    }
}
/// <summary>
/// Gift row: prop type, then '|' lists of award types and award counts paired by position; needs at
/// least three fields.
/// </summary>
public class GiftInfo
{
    public SHOP_PROP_TYPE propType;
    public SHOP_PROP_TYPE[] awardTypes;
    public int[] awardNums;
    public int giftPrice;
    public GiftInfo(string content)
    {
        string[] items = content.Split(',');
        propType = (SHOP_PROP_TYPE)(int.Parse(items[0]));
        // An empty list field leaves the matching array null instead of throwing on int.Parse of
        // an empty entry.
        if (items[1] != string.Empty)
        {
            string[] awTypeStr = items[1].Split('|');
            awardTypes = new SHOP_PROP_TYPE[awTypeStr.Length];
            for (int i = 0; i < awTypeStr.Length; i++)
            {
                awardTypes[i] = (SHOP_PROP_TYPE)(int.Parse(awTypeStr[i]));
            }
        }
        if (items[2] != string.Empty)
        {
            string[] awNumStr = items[2].Split('|');
            awardNums = new int[awNumStr.Length];
            for (int i = 0; i < awNumStr.Length; i++)
            {
                awardNums[i] = int.Parse(awNumStr[i]);
            }
        }
    
        if (items.Length == 4)
        {
        }
    }
}
/// <summary>
/// Push rule row; Configuration picks rows by their position in the file, not by ruleIndex, which
/// stays private.
/// </summary>
public class PushBubbleRuleInfo
{
    int ruleIndex;
    public int chooseBubbleNum;
    public float[] eachPercents;
    public int ruleType;
    public int[] eachBubbleNums;
    public PushBubbleRuleInfo(string content)
    {
        string[] items = content.Split(',');
        ruleIndex = int.Parse(items[0]);
        chooseBubbleNum = int.Parse(items[1]);
        if (items[2] != string.Empty)
        {
            string[] perStr = items[2].Split('|');
            eachPercents = new float[perStr.Length];
            for (int i = 0; i < perStr.Length; i++)
            {
                // Percentages are parsed with invariant culture, so "0.25" reads the same under
                // any device locale.
                eachPercents[i] = float.Parse(perStr[i], CultureInfo.InvariantCulture);
            }
        }
        ruleType = int.Parse(items[3]);
        if (items[4] != string.Empty)
        {
            string[] bubstr = items[4].Split('|');
            eachBubbleNums = new int[bubstr.Length];
            for (int i = 0; i < bubstr.Length; i++)
            {
                eachBubbleNums[i] = int.Parse(bubstr[i]);
            }
        }
    }
}
/// <summary>
/// Star award cell: index, star count, '|' lists of icons, award numbers and award types, then a
/// star limit. No field is optional here, and an empty number or type list splits into one empty
/// entry, making int.Parse throw FormatException.
/// </summary>
public class StarCellInfo
{
    public int cellIndex;
    public int starNumber;
    public string[] iconStrs;
    public int[] awardNums;
    public SHOP_PROP_TYPE[] awardTypes;
    public int limitStarNum;
    public StarCellInfo(string itemStr)
    {
        string[] strArr = itemStr.Split(',');
        cellIndex = int.Parse(strArr[0]);
        starNumber = int.Parse(strArr[1]);
        iconStrs = strArr[2].Split('|');
        string[] numStrs = strArr[3].Split('|');
        awardNums = new int[numStrs.Length];
        for (int i = 0; i < numStrs.Length; i++)
        {
            awardNums[i] = int.Parse(numStrs[i]);
        }
        string[] typeStrs = strArr[4].Split('|');
        awardTypes = new SHOP_PROP_TYPE[typeStrs.Length];
        for (int i = 0; i < typeStrs.Length; i++)
        {
            awardTypes[i] = (SHOP_PROP_TYPE)int.Parse(typeStrs[i]);
        }
        limitStarNum = int.Parse(strArr[5]);
    }
}
/// <summary>
/// Star gift row of five fields; awardIndexArr holds a '|' list of ints, and ownStarNum is not
/// filled from the line.
/// </summary>
public class StarGiftInfo
{
    public int giftIndex;
    public int barrBefIndex;
    public int barrEndIndex;
    public int starAllNum;
    public int[] awardIndexArr;
    public int ownStarNum;
    public StarGiftInfo(string giftStr)
    {
        string[] giStrs = giftStr.Split(',');
        giftIndex = int.Parse(giStrs[0]);
        barrBefIndex = int.Parse(giStrs[1]);
        barrEndIndex = int.Parse(giStrs[2]);
        starAllNum = int.Parse(giStrs[3]);
        string[] awardIndStr = giStrs[4].Split('|');
        awardIndexArr = new int[awardIndStr.Length];
        for (int i = 0; i < awardIndStr.Length; i++)
        {
            awardIndexArr[i] = int.Parse(awardIndStr[i]);
        }
    }
}
/// <summary>
/// Role row with at least seven fields; fields eight to ten are optional and leave the matching
/// strings null when the line is shorter.
/// </summary>
public class RoleInfo
{
    public int roleIndex;
    public int[] roleActions;
    public float roleActionTime;
    public string roleName;
    public string roleDesc;
    public string roleSkillIcon;
    public int roleSkillID;
    public string roleOpenStr;
    public string stepSkillIcon;
    public string timeSkillIcon;
    public RoleInfo(string roleStr)
    {
        string[] roSplit = roleStr.Split(',');
        roleIndex = int.Parse(roSplit[0]);
        if (roSplit[1] != null)
        {
            string[] actions = roSplit[1].Split('|');
            roleActions = new int[actions.Length];
            for (int i = 0; i < roleActions.Length; i++)
            {
                roleActions[i] = int.Parse(actions[i]);
            }
        }
        // Invariant culture keeps "1.5" parsing as one and a half regardless of the device's
        // decimal separator.
        roleActionTime = float.Parse(roSplit[2], CultureInfo.InvariantCulture);
        roleName = roSplit[3];
        roleDesc = roSplit[4];
        roleSkillIcon = roSplit[5];
        roleSkillID = int.Parse(roSplit[6]);
        if (roSplit.Length > 7)
        {
            roleOpenStr = roSplit[7];
        }
        if (roSplit.Length > 8)
        {
            stepSkillIcon = roSplit[8];
        }
        if (roSplit.Length > 9)
        {
            timeSkillIcon = roSplit[9];
        }
    }
}
public class RoleOpenInfo
{
    public int roleOpenIndex;
    public int roleOpenBarr;
    public int roleOpenGold;
    public int roleOpenRmb;
    public RoleOpenInfo(string openInfo)
    {
        string[] reStr = openInfo.Split(',');
        roleOpenIndex = int.Parse(reStr[0]);
        roleOpenBarr = int.Parse(reStr[1]);
        roleOpenGold = int.Parse(reStr[2]);
        roleOpenRmb = int.Parse(reStr[3]);
    }
}
/// <summary>
/// Skill row: ID, then three '|' lists of ints; each array is sized from its own field, so the
/// lists may differ in length.
/// </summary>
public class SkillLevelInfo
{
    public int skillID;
    public int[] upGradeGolds;
    public int[] upGradeRmbs;
    public int[] skillDelays;
    public SkillLevelInfo(string openInfo)
    {
        string[] reStr = openInfo.Split(',');
        skillID = int.Parse(reStr[0]);
        if (reStr[1] != null)
        {
            string[] goldStrs = reStr[1].Split('|');
            upGradeGolds = new int[goldStrs.Length];
            for (int i = 0; i < upGradeGolds.Length; i++)
            {
                upGradeGolds[i] = int.Parse(goldStrs[i]);
            }
        }
        if (reStr[2] != null)
        {
            string[] rmbStrs = reStr[2].Split('|');
            upGradeRmbs = new int[rmbStrs.Length];
            for (int i = 0; i < upGradeRmbs.Length; i++)
            {
                upGradeRmbs[i] = int.Parse(rmbStrs[i]);
            }
        }
        if (reStr[3] != null)
        {
            string[] delayStrs = reStr[3].Split('|');
            skillDelays = new int[delayStrs.Length];
            for (int i = 0; i < skillDelays.Length; i++)
            {
                skillDelays[i] = int.Parse(delayStrs[i]);
            }
        }
    }
}
public class GroundInfo
{
    public int barrIndex;
    public string groundName;
    public string taiziName;
    public string topName;
    public string bottomName;
    public GroundInfo(string openInfo)
    {
        string[] reStr = openInfo.Split(',');
        barrIndex = int.Parse(reStr[0]);
        groundName = reStr[1];
        taiziName = reStr[2];
        topName = reStr[3];
        bottomName = reStr[4];
    }
}
/// <summary>
/// One level-unlock band; JudgeBarrIsVaild treats BarrLimitLowerIndex and BarrLimitTopIndex as
/// 1-based level numbers.
/// </summary>
public class BarrOpenInfo
{
    public int BarrLimitIndex;
    public int BarrLimitPosIndex;
    public int BarrLimitLowerIndex;
    public int BarrLimitTopIndex;
    public int BarrLimitStarNum;
    public int BarrPositionY;
    public BarrOpenInfo(string openStr)
    {
        string[] strs = openStr.Split(',');
        BarrLimitIndex = int.Parse(strs[0]);
        BarrLimitPosIndex = int.Parse(strs[1]);
        BarrLimitLowerIndex = int.Parse(strs[2]);
        BarrLimitTopIndex = int.Parse(strs[3]);
        BarrLimitStarNum = int.Parse(strs[4]);
        BarrPositionY = int.Parse(strs[5]);
    }
}
/// <summary>
/// Singleton that holds request constants and caches of parsed config files.
/// </summary>
public class Configuration
{
    #region  网络URL常量
    /// <summary>
    /// URL fragments and key names; only GiftExchageUrl is a complete URL, the rest are pieces.
    /// </summary>
    public const string httpString = "http://";

    public const string RequestIP = "203.0.113.10";

    public const string RequestRank_EndUrl = "/rank_info.php";

    public const string SubmitScore_EndUrl = "/rank_update.php";

    public const string RegisterUsr_EndUrl = "/user_register.php";

    public const string RequestMyRank_EndUrl = "/rank_query.php";

    public const string GiftExchageUrl = @"http://203.0.113.10/paopaolong/global/gift_exchange.php";

    public const string GameName = "/paopaolong";

    public const string AreaString = "/global";

    public const string usrNameKey = "usrname";

    public const string usrValidID = "valid";

    public const string usrUID = "uid";

    public const string rankCate = "total_score_rank";

    public const string barrGoal = "barrgoal";

    public const string allGoalString = "allGoal";

    public const string selfRankString = "selfRank";

    public const string limitBarrGoalKey = "limitBarrGoalKey";

    public const string tuitionIndexKey = "tuitionIndex";
    #endregion

    #region 静态配置情况
    /// <summary>
    /// Backing field for Instance; the caches below are partly per instance and partly static, and
    /// static ones are shared by every instance.
    /// </summary>
    static Configuration mConfigura = null;
    private ShopItemInfo[] shopPropInfos = null;

    private ShopItemInfo[] shopMoneyInfos = null;

    private ShopItemInfo[] frontPropInfos = null;

    /// <summary>
    /// Filled by InitShopPropMap; GetShopItemInfoByType reads it only once shopPropInfos is loaded.
    /// </summary>
    private Dictionary<SHOP_PROP_TYPE, ShopItemInfo> shopPropByType = new Dictionary<SHOP_PROP_TYPE, ShopItemInfo>();

    private LoginItemInfo[] loginAwardInfos = null;

    private ExplainItemInfo[] explainInfos = null;

    private PushBubbleRuleInfo[] ruleInfos = null;

    /// <summary>
    /// Gift type mapped to a list of ExchangeGiftContent, filled only by LoadExchangeGiftCfg.
    /// </summary>
    private static  Dictionary<int,ArrayList> exchangeGifts = new Dictionary<int, ArrayList>();

    /// <summary>
    /// Stays null until LoadPopGiftInfo runs, and NeedPopGiftByBarrIndex reads it directly, so that
    /// load must come first.
    /// </summary>
    private static HashSet<int> popGiftBarrIndexSet = null;

    /// <summary>
    /// Levels whose gift was already shown; held only in memory, so it starts empty on each launch.
    /// </summary>
    private static  HashSet<int> poppedGiftBarrIndexSet = new HashSet<int>();

    private static StarCellInfo[] cellGiftInfoList = null;
    private static RoleInfo[] roleInfos = null;
    private static RoleOpenInfo[] openInfos = null;
    private static SkillLevelInfo[] levelInfos = null;
    private static GroundInfo[] groundInfos = null;
    private static BarrOpenInfo[] barrOpenInfos = null;

    public static int lastBarrIndex = 0;

    public static Configuration Instance
    {
        get
        {
            // Creates the shared instance on first access and returns that same object afterwards.
            if (mConfigura == null)
            {
                mConfigura = new Configuration();
            }
            return mConfigura;
        }
    }
    #endregion

    #region 商店信息
    /// <summary>
    /// 根据索引获取道具配置信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ShopItemInfo GetShopPropInfoByIndex(int index)
    {
        // First access loads the prop file and builds the type map; later calls reuse both.
        if (shopPropInfos == null)
        {
            shopPropInfos = GetShopGoodsListFromFile("document/shoppropitem");
            InitShopPropMap(shopPropInfos);
        }
        // Indexes at or past the end give null, while a negative index passes this check and
        // throws IndexOutOfRangeException.
        if (shopPropInfos.Length > index)
        {
            return  shopPropInfos[index];
        }
        return null;
    }
    public ShopItemInfo GetShopMoneyInfoByIndex(int index)
    {
        if (shopMoneyInfos == null)
        {
            string resPath = "document/shopmoneyitem";
            // The flag is read only while the cache is empty, so the file chosen on the first call
            // stays in use even if the flag changes later.
            if (RechargeInstanse.IsShowEGameGoods)
            {
                resPath = "document/shopmoneyitem_dianxin";
            }
                  shopMoneyInfos = GetShopGoodsListFromFile(resPath);
        }
        if (shopMoneyInfos.Length > index)
        {
            return shopMoneyInfos[index];
        }
        return null;
    }

     //获取关卡道具信息
    public ShopItemInfo GetBarrFrontInfoByIndex(int index) {
        if (frontPropInfos == null) {
            frontPropInfos = GetShopGoodsListFromFile("document/frontpropitem");
        }
        if (frontPropInfos.Length > index) {
            return frontPropInfos[index];
        }
        return null;
    }
    public static ShopItemInfo[] GetShopGoodsListFromFile(string filePath)
    {
        // Parses every line in file order into a fresh array; nothing is cached here, so callers
        // store the result themselves.
        string[] propStr = ResourceManager.LoadTxtFile(filePath);
        ShopItemInfo[] shopItemInfos = new ShopItemInfo[propStr.Length];
        for (int i = 0; i < propStr.Length; i++)
        {
            ShopItemInfo shItem = new ShopItemInfo(propStr[i]);
            shopItemInfos[i] = shItem;
        }
        return shopItemInfos;
    }
    /// <summary>
    /// GetPriceGoodsByType 通过类型查询构成所需价格
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetPriceGoodsByType(SHOP_PROP_TYPE type)
    {
        // The three gift types take their price from the gift config; other types are searched in
        // shopMoneyInfos, which GetShopMoneyInfoByIndex must have loaded first. A type found
        // nowhere gives 0.
        if (type == SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE || type == SHOP_PROP_TYPE.SHOP_SMALL_GIFT_TYPE || type == SHOP_PROP_TYPE.SHOP_ONE_GIFT_TYPE)
        {
            GiftInfo gi = GetCorrectGiftInfo(type);
            return gi.giftPrice;
        }
        else
        {
            foreach (ShopItemInfo sinfo in shopMoneyInfos)
            {
                if (type == sinfo.shopPropType)
                {
                    return sinfo.itemPrice;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 从关卡前道具里查询道具
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ShopItemInfo GetCorrectPropInfo(SHOP_PROP_TYPE type)
    {
        // Expects shopPropInfos already loaded, and returns the first row whose type matches.
        for (int i = 0; i < shopPropInfos.Length; i++)
        {
            ShopItemInfo shInfo = shopPropInfos[i];
            if (shInfo.shopPropType == type)
            {
                return shInfo;
            }
        }
        return null;
    }
    /// <summary>
    ///     从总缓存中获取道具
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ShopItemInfo GetBottomPropInfo(SHOP_PROP_TYPE type)
    {
        if(shopPropInfos == null)
        {
            shopPropInfos = GetShopGoodsListFromFile("document/shoppropitem");
            InitShopPropMap(shopPropInfos);
        }
        foreach (ShopItemInfo shInfo in shopPropInfos)
        {
            if (shInfo.shopPropType == type)
            {
                return shInfo;
            }
        }
        return null;
    }
    public void InitShopPropMap(ShopItemInfo[] infoList)
    {
        // Rebuilds the map from the shopPropInfos field; Dictionary.Add throws ArgumentException
        // if two rows share a prop type.
        shopPropByType.Clear();
        foreach (ShopItemInfo info in shopPropInfos) 
        {
            shopPropByType.Add(info.shopPropType, info);
        }
    }
    /// <summary>
    ///     从全部缓存中获取道具
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ShopItemInfo GetShopItemInfoByType(SHOP_PROP_TYPE type)
    {
        if (shopPropInfos == null)
        {
            // Before anything is loaded, GetBottomPropInfo loads the file, builds the map and
            // scans linearly; later calls use the map.
            return GetBottomPropInfo(type);
        }
        if (shopPropByType.ContainsKey(type))
        {
            return shopPropByType[type];
        }
        return null;
    }
    public ShopItemInfo GetBeforePropInfo(SHOP_PROP_TYPE type)
    {
        if (frontPropInfos == null)
        {
            frontPropInfos = GetShopGoodsListFromFile("document/frontpropitem");
        }
        foreach (ShopItemInfo shInfo in frontPropInfos)
        {
            if (shInfo.shopPropType == type)
            {
                return shInfo;
            }
        }
        return null;
    }
    #endregion
    #region 关卡额外信息
    public static ExtraInfo GetExtraInfoByBarrIndex(int index)
    {
        // Rereads and splits the whole file on every call; the row number equals the level index.
        string[] extraStrs = ResourceManager.LoadTxtFile("document/extraconfigue");
        if (extraStrs.Length > index)
        {
            return new ExtraInfo(extraStrs[index]);
        }
        return null;
    }

    public static void LoadExchangeGiftCfg() {
        // Each line is "type,propTypes,nums" with '|' lists paired by position, e.g. "5,1|4,10|2"
        // stores under key 5 the contents type 1 with 10 and type 4 with 2.
        TextAsset textAsset = (TextAsset)Resources.Load("document/playerInfo/duihuan_JL", typeof(TextAsset));
        if (textAsset == null) {
            Debug.LogWarning("Read error Exchange Gift config file!");
        }
        string textContent = textAsset.text;
        Resources.UnloadAsset(textAsset);
        // Splitting on both '\n' and '\r' with RemoveEmptyEntries accepts either line ending and
        // drops blank lines.
        string[] lineArray = textContent.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);           
        foreach (string line in lineArray) { 
           // RemoveEmptyEntries drops empty fields, so "5,,3" yields only two segments and
           // segments[2] throws.
           string []segments = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		   string typeStr = segments[0];
           string typeArrayStr = segments[1];
		   string numArrayStr = segments[2];
		   string []typeArray = typeArrayStr.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
		   string []numArray = numArrayStr.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
		   int type = int.Parse(typeStr);
		   ArrayList contents = new ArrayList();
		   for(int i = 0; i < typeArray.Length; i++){
				int propType = int.Parse(typeArray[i]);
				// numArray needs at least as many entries as typeArray, or numArray[i] throws
				// IndexOutOfRangeException.
				int num = int.Parse(numArray[i]);
				contents.Add(new ExchangeGiftContent((SHOP_PROP_TYPE)propType, num));
		   }
		   // This method must run once: Add throws ArgumentException on any key already present,
		   // including a type repeated in the file or loaded by an earlier call.
		   exchangeGifts.Add(type, contents);
		}
	}

	public static ArrayList GetExchangeGift(int type) {
		if (exchangeGifts.ContainsKey(type)) {
			return exchangeGifts[type];
		}
		return null;
	}

    /// <summary>
    /// The set is replaced on each call, so reloading is allowed, and duplicate level numbers
    /// collapse into one entry.
    /// </summary>
    public static void LoadPopGiftInfo() {
		string[] barrIndexStrs = ResourceManager.LoadTxtFileSpiltByComma("document/OnegiftEject");
        popGiftBarrIndexSet = new HashSet<int>();
        foreach (string indexStr in barrIndexStrs) {
			int barrIndex = int.Parse(indexStr);
			popGiftBarrIndexSet.Add(barrIndex);
		}
	}

	/// <summary>
	/// True only for levels listed in the pop-gift file and not yet recorded; pairing it with
	/// RecordPopGiftByBarrIndex shows each gift at most once per launch.
	/// </summary>
	public static bool NeedPopGiftByBarrIndex(int index) {
		return !poppedGiftBarrIndexSet.Contains(index) && popGiftBarrIndexSet.Contains(index);
	}

	public static void RecordPopGiftByBarrIndex(int index) {
		poppedGiftBarrIndexSet.Add(index);
	}

    #endregion

    #region 登录奖励信息
    public LoginItemInfo GetLoginAwardInfoByIndex(int index)
    {
        if (loginAwardInfos == null)
        {
            string[] loginStrs = ResourceManager.LoadTxtFile("document/login");
            loginAwardInfos = new LoginItemInfo[loginStrs.Length];
            for (int i = 0; i < loginStrs.Length; i++)
            {
                loginAwardInfos[i] = new LoginItemInfo(loginStrs[i]);
            }
        }
        // There is no bounds check, so an index outside the file's lines throws.
        return loginAwardInfos[index];
    }

    public ExplainItemInfo GetExplainInfoByIndex(int index)
    {
        if (explainInfos == null)
        {
            string[] explainStrs = ResourceManager.LoadTxtFile("document/propspecification");
            explainInfos = new ExplainItemInfo[explainStrs.Length];
            for (int i = 0; i < explainStrs.Length; i++)
            {
                explainInfos[i] = new ExplainItemInfo(explainStrs[i]);
            }
        }
        return explainInfos[index];
    }
    #endregion
    #region 气泡推送规则
    void ReadPushBubbleInfo()
    {
        if (ruleInfos == null)
        {
            string[] pbStrs = ResourceManager.LoadTxtFile("document/pushrule");
            ruleInfos = new PushBubbleRuleInfo[pbStrs.Length];
            for (int i = 0; i < pbStrs.Length; i++)
            {
                ruleInfos[i] = new PushBubbleRuleInfo(pbStrs[i]);
            }
        }
    }
    public PushBubbleRuleInfo GetCorrectPushRuleInfo()
    {
        if (ruleInfos == null)
        {
            ReadPushBubbleInfo();
        }
        // The chosen level index doubles as the row index, e.g. level index 3 uses the fourth line
        // of the rule file; a level past the last row gives null.
        int index = UserInstanse.GetInstance().GetChooseBarrIndex();
        if (index < ruleInfos.Length)
        {
            return ruleInfos[index];
        }
        return null;
    }
    #endregion

    #region  取得我的格子对应的星级奖励
    public static StarGiftInfo GetCorrectGiftInfo(int index)
    {
        // Rereads the file on every call, and the index selects the line directly, throwing past
        // the end.
        string[] giftStrs = ResourceManager.LoadTxtFile("document/passbarrinfo");
        return new StarGiftInfo(giftStrs[index]);
    }
    #endregion
    #region 获取格子信息
    public static StarCellInfo GetCellGiftInfo(int index)
    {

        // Parsed once and cached statically; later calls only index the array.
        if (cellGiftInfoList == null)
        {
            string[] giftStrs = ResourceManager.LoadTxtFile("document/allawardcellinfo");
            cellGiftInfoList = new StarCellInfo[giftStrs.Length];
            for (int i = 0; i < giftStrs.Length; i++)
            {
                cellGiftInfoList[i] = new StarCellInfo(giftStrs[i]);
            }
        }
        return cellGiftInfoList[index];
    }
    #endregion
    #region 角色配置文件
    public static RoleInfo GetCorrectRoleInfo(int index)
    {
        if (roleInfos == null)
        {
            string[] roleStrs = ResourceManager.LoadTxtFile("document/playerinfo/kindroleinfo");
            if(roleStrs!=null)
            {
              roleInfos = new RoleInfo[roleStrs.Length];
                for (int i = 0; i < roleInfos.Length; i++)
                {
                    roleInfos[i] = new RoleInfo(roleStrs[i]);
                }
            }
        }
        return roleInfos[index];
    }
    /// <summary>
    /// 载入解锁文件
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static RoleOpenInfo GetCorrectOpenInfo(int index)
    {
        if (openInfos == null)
        {
            string[] openStrs = ResourceManager.LoadTxtFile("document/playerinfo/openroleinfo");
            if (openStrs != null)
            {
                openInfos = new RoleOpenInfo[openStrs.Length];
                for (int i = 0; i < openInfos.Length; i++)
                {
                    openInfos[i] = new RoleOpenInfo(openStrs[i]);
                }
            }
        }
        return openInfos[index];
    }
    /// <summary>
    /// 载入技能升级文件
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public static SkillLevelInfo GetCorrectLevelInfo(int skillID)
    {
        if (levelInfos == null)
        {
            string[] levelStrs = ResourceManager.LoadTxtFile("document/playerinfo/skillinfo");
            if (levelStrs != null)
            {
                levelInfos = new SkillLevelInfo[levelStrs.Length];
                for (int i = 0; i < levelInfos.Length; i++)
                {
                    levelInfos[i] = new SkillLevelInfo(levelStrs[i]);
                }
            }
        }
        // Searched by skillID rather than by position, so the order of lines in the file does not
        // matter.
        foreach(SkillLevelInfo levelInfo in levelInfos)
        {
            if(levelInfo.skillID==skillID)
            {
                return levelInfo;
            }
        }
        return null;
    }
    /// <summary>
    /// 根据关卡编号取地面资源
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static GroundInfo GetCorrectGroundInfo(int index)
    {
        if (groundInfos == null)
        {
            string[] groundStrs = ResourceManager.LoadTxtFile("document/playerinfo/Action_Map");
            if (groundStrs != null)
            {
                groundInfos = new GroundInfo[groundStrs.Length];
                for (int i = 0; i < groundInfos.Length; i++)
                {
                    groundInfos[i] = new GroundInfo(groundStrs[i]);
                }
            }
        }
        return groundInfos[index];
    }
    public static BarrOpenInfo GetCorrectOpenBarrInfo(int index)
    {
        if (barrOpenInfos == null)
        {
            string[] barrStrs = ResourceManager.LoadTxtFile("document/playerinfo/BarrOpenInfo");
            if (barrStrs != null)
            {
                barrOpenInfos = new BarrOpenInfo[barrStrs.Length];
                for (int i = 0; i < barrOpenInfos.Length; i++)
                {
                    barrOpenInfos[i] = new BarrOpenInfo(barrStrs[i]);
                }
            }
        }
        return barrOpenInfos[index];
    }
    public static int GetOpenBarrInfoLenght()
    {
        if (barrOpenInfos == null)
        {
            // Loading through GetCorrectOpenBarrInfo(0) fills the cache, so the length reflects
            // every line of the file.
            GetCorrectOpenBarrInfo(0);
        }
        return barrOpenInfos.Length;
    }
    /// <summary>
    /// 判断关卡是否开启
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool JudgeBarrIsVaild(int index)
    {
        // barrOpenInfos must already be loaded, for example through GetOpenBarrInfoLenght. Indexes
        // below the first band's lower bound are open.
        BarrOpenInfo info = barrOpenInfos[0];
        if(index< info.BarrLimitLowerIndex -1)
        {
            return true;
        }
        for (int i = 0; i < barrOpenInfos.Length;i++)
        {
            BarrOpenInfo tempInfo = barrOpenInfos[i];
            // index is 0-based while the bounds are 1-based: with lower 11 and top 21, indexes 10
            // to 19 fall in band i and are open only when PlayerPrefs key "BarrOpenKey"+i holds 1.
            // An index in no band is open.
            if (index >= tempInfo.BarrLimitLowerIndex - 1 && index < tempInfo.BarrLimitTopIndex - 1)
            {
                int unLock = PlayerPrefs.GetInt("BarrOpenKey" + i, 0);
                if (unLock == 1)
                {
                    return true;
				}
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 大礼包配置文件
	/// <summary>
	/// GetCorrectGiftInfo 根据道具的配置信息得到大礼包配置文件
	/// </summary>
	/// <param name="type">Type.</param>
	public static GiftInfo GetCorrectGiftInfo(SHOP_PROP_TYPE type)
    {
        string[] GiftStrs;
        // Reread on every call and parsed line by line until the first row with the type; the flag
        // picks the file afresh each time.
        if (RechargeInstanse.IsShowEGameGoods)
        {
            GiftStrs = ResourceManager.LoadTxtFile("document/giftdesc_dianxin");
        }
        else
        {
            GiftStrs = ResourceManager.LoadTxtFile("document/giftdesc");
        }
   
        for (int i = 0; i < GiftStrs.Length; i++)
        {
            GiftInfo giftInfo = new GiftInfo(GiftStrs[i]);
            if (giftInfo.propType == type)
            {
                return giftInfo;
            }
        }
        return null;
    }
    #endregion
    #region 关卡中道具的图片名字
    public static string GetKindPropSpriteName(SHOP_PROP_TYPE type)
    {
        // Unmapped types return the empty string, and AWARD_MONEY_TYPE and
        // SHOP_PROP_COLOR_BUBBLE_TYPE share one sprite name.
        string spriteName = string.Empty;
        switch(type)
        {
            case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
                spriteName = "shop_zhadan";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
                spriteName="shop_chuantou";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
                spriteName = "shop_miaozhun";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
                spriteName = "shop_bushu";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
                spriteName = "shop_shijian";
                break;
            case SHOP_PROP_TYPE.SHOP_POWER_TYPE:
                spriteName = "UI_tili";
                break;
            case SHOP_PROP_TYPE.AWARD_MONEY_TYPE:
                spriteName = "shop_jinbi2";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:
                spriteName = "shop_jinbi2";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
                spriteName = "hammer_icon";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
                spriteName = "lockline_icon";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
                spriteName = "brush_icon";
                break;
            case SHOP_PROP_TYPE.SHOP_IRON_MAN:
                spriteName = "gangtie_icon";
                break;
            default:
                break;
        }
        return spriteName;
    }
    #endregion
    #region 读取关卡位置数据信息

    public static Vector2 GetFocusVect2(int index)
    {
        // Field 0 of each line is skipped and fields 1 and 2 give x and y, e.g. "7,120.5,-40"
        // gives (120.5, -40); a missing or empty line gives Vector2.zero.
        string[] pos = ResourceManager.LoadTxtFile("document/barrPosition");
        if (pos.Length>index)
        {
            string eachPosStr = pos[index];
            if (eachPosStr != string.Empty)
            {
                string[] positStr = eachPosStr.Split(',');
                float x = float.Parse(positStr[1], CultureInfo.InvariantCulture);
                float y = float.Parse(positStr[2], CultureInfo.InvariantCulture);
                return new Vector2(x, y);
            }
        }
        return Vector2.zero;
    }
    #endregion
    public static Vector3[] GetMiddleMovePos(int index)
    {

        // Field 0 is skipped and each later field is an "x|y" integer pair, e.g. "7,10|20,30|40"
        // gives (10,20,0) and (30,40,0); a missing or empty line gives null.
        string[] pos = ResourceManager.LoadTxtFile("document/MiddleMovePos");
        if (pos.Length > index)
        {
            string eachPosStr = pos[index];
            if (eachPosStr != string.Empty)
            {
                string[] positStr = eachPosStr.Split(',');
                Vector3[] pos_arr = new Vector3[positStr.Length - 1];
                for (int i = 1; i < positStr.Length; i++)
                {
                    string[] eachp = positStr[i].Split('|');
                    pos_arr[i-1] = new Vector3(int.Parse(eachp[0]), int.Parse(eachp[1]), 0);
                }
                return pos_arr;
            }
        }
        return null;
    }
    #region 获取文字中想要的文字
    public static string GetValidString(string text)
    {
        // IndexOf gives -1 when there is no '#', so Substring(0) returns the whole text; otherwise
        // everything after the first '#' is kept, e.g. "ab#cd#e" gives "cd#e".
        int index = text.IndexOf('#') ;
        return text.Substring(index+1);
    }
    #endregion
}

/// <summary>
/// Read-only pair of prop type and amount, stored in the exchangeGifts lists.
/// </summary>
public class ExchangeGiftContent { 
	public readonly SHOP_PROP_TYPE type;
	public readonly int num;
	public ExchangeGiftContent(SHOP_PROP_TYPE type, int num){
		this.type = type;
		this.num = num;
	}
}
