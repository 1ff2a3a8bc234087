/*
 * Holds fixed tables that other code reads by index, such as match, ball and title data, and the
 * Check event that GameManager raises when a shown value changes. A ball's skill comes from its
 * id, and the skill's text from its position in SkillText.
 */
using System;

/// <summary>
/// 游戏数据表，以及数据变化的通知
/// </summary>
public class GameDataManager
{
    public enum DataStyle
    {
        Score,
        Rate,
        Record,
        Mode,
        Gold,
        RewardGold,
        AchieveTitle,
    }

    /// <summary>
    /// Fired with the data that changed; UIData labels listen.
    /// </summary>
    public static Action<DataStyle> Check;

    /// <summary>
    /// 成就称号，每5颗球一级
    /// </summary>
    public static string[] Title = { "篮球新手", "业余球员", "校队主力", "街头高手", "职业新秀", "明星球员", "全明星", "篮球巨星", "篮球传奇" };

    /// <summary>
    /// 赛事名称，顺序同 MatchCtrl.Confirm
    /// </summary>
    public static string[] MatchName = { "CUBA联赛", "NBL联赛", "亚洲锦标赛", "欧洲锦标赛", "NBA联赛", "FIBA世界杯", "奥运会" };

    /// <summary>
    /// 每日首次参赛的门票
    /// </summary>
    public static int[] Ticket = { 10, 20, 30, 40, 50, 60, 80 };

    /// <summary>
    /// [赛事][关卡]：该关游戏类型的目标
    /// </summary>
    public static int[][] MatchTarget =
    {
        new int[] { 20, 8, 3, 2, 2, 2, 1 },
        new int[] { 30, 10, 4, 3, 3, 3, 2 },
        new int[] { 40, 12, 5, 4, 4, 4, 3 },
        new int[] { 50, 15, 6, 5, 5, 5, 4 },
        new int[] { 60, 18, 7, 6, 6, 6, 5 },
        new int[] { 80, 22, 8, 7, 7, 7, 6 },
        new int[] { 100, 25, 10, 8, 8, 8, 7 },
    };

    /// <summary>
    /// 39 names, one per ball id, matching the 39 ball sprites and the entries of BallOrder.
    /// GameManager.BallNum counts owned balls over the same range of ids.
    /// </summary>
    public static string[] BallName =
    {
        "篮球", "红蓝幕球", "路易威登球2", "保龄球", "蓝橙条球", "灰渐变球", "蓝喜糖球", "卡其色球", "亮采色球", "篮型球",
        "绿荧光球", "红喜糖球", "黄叶残球", "十字星球", "中高领", "后高领", "美高领", "鹰高领", "棒球", "面包球",
        "美股球", "民果球", "太阳球", "橄榄球", "绿糖果球", "太极球", "沙滩球", "京剧脸谱球", "斯伯丁球", "大师球",
        "NBA球", "足球", "红叶球", "排球", "欧洲杯球", "网球", "仙女球", "一号球", "F球",
    };

    /// <summary>
    /// 商店位置 → 篮球ID
    /// </summary>
    public static int[] BallOrder =
    {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19,
        20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38,
    };

    /// <summary>
    /// Five backgrounds, one per BGsp sprite, indexed by CurrentSceneID.
    /// </summary>
    public static string[] SceneName = { "城市", "海滩", "体育馆", "夜晚", "宇宙" };

    /// <summary>
    /// 技能文本，顺序同 GameManager.BallSkill
    /// </summary>
    static string[] SkillText = { "", "时间增加", "双倍积分", "三倍积分", "继续战斗", "地心引力", "球体变小", "双倍金币", "三倍金币" };

    /// <summary>
    /// 篮球的技能
    /// </summary>
    public static GameManager.BallSkill Skill(int id)
    {
        // Only ids 14 to 21 carry a skill, and every other id, out-of-range ones included, gives
        // None. The ids don't follow the enum order: 17 is Resurrection and 18 is AddTime.
        switch (id)
        {
            case 14:
                return GameManager.BallSkill.DoubleScore;
            case 15:
                return GameManager.BallSkill.TripleScore;
            case 16:
                return GameManager.BallSkill.DoubleGold;
            case 17:
                return GameManager.BallSkill.Resurrection;
            case 18:
                return GameManager.BallSkill.AddTime;
            case 19:
                return GameManager.BallSkill.Heavy;
            case 20:
                return GameManager.BallSkill.Smaller;
            case 21:
                return GameManager.BallSkill.TripleGold;
            default:
                return GameManager.BallSkill.None;
        }
    }

    /// <summary>
    /// 篮球技能的文本，无技能为空
    /// </summary>
    public static string BallSkill(int id)
    {
        // The enum value indexes SkillText, so the two orders must match. For id 18, AddTime is 1,
        // which gives 时间增加, shown as "Extra time" in English.
        return LanguageManager.Translate(SkillText[(int)Skill(id)]);
    }
}
