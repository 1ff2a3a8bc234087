/*
 * Translates text by exact match. A Chinese system gets the Chinese source text back, and every
 * other system language looks the text up in a fixed English table. Text missing from the table
 * comes back unchanged in either language, so callers can pass any string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言：中文显示原文，英文查表
/// </summary>
public class LanguageManager
{
    /// <summary>
    /// 0 中文，1 英文
    /// </summary>
    public static int LanguageID
    {
        get
        {
            // Only SystemLanguage.Chinese maps to 0; every other value gives 1.
            return Application.systemLanguage == SystemLanguage.Chinese ? 0 : 1;
        }
    }

    /// <summary>
    /// Keys must match the Chinese text character for character, including full-width punctuation
    /// and the line break. Entries with {0} keep the placeholder, so callers format after
    /// translating. Labels ending in ： map to English ending in a space for the value that follows.
    /// </summary>
    static Dictionary<string, string> English = new Dictionary<string, string>
    {
        { "使用中", "In use" },
        { "已拥有", "Owned" },
        { "未解锁", "Locked" },
        { "已收集\n{0}/{1}", "Collected\n{0}/{1}" },
        { "成就奖励", "Achievement" },
        { "赛事奖励", "Tournament" },
        { "新人礼包", "Starter pack" },
        { "解锁全部篮球皮肤+2000金币", "All balls + 2000 gold" },
        { "你想要花费20金币或者观看广告，保存当前进度么？", "Spend 20 gold or watch a video to save your progress?" },
        { "你想要花费20金币，保存当前进度么？", "Spend 20 gold to save your progress?" },
        { "使用{0}，过关更简单！", "With {0} the level is easier!" },
        { "每日首次进入比赛需要扣除{0}金币", "The first match of the day costs {0} gold" },
        { "金币不足,点击确认前往商店", "Not enough gold: confirm to visit the shop" },
        { "免费礼品", "Free gift" },
        { "赢得一只新球", "Win a new ball" },
        { "还剩{0}金币", "{0} gold left" },
        { "已完成", "Finished" },
        { "开始", "Start" },
        { "等级不足", "Level too low" },
        { "闯关成功", "Level passed" },
        { "闯关失败", "Level failed" },
        { "当前进度：", "Progress: " },
        { "选择", "Choose" },
        { "收集{0}颗篮球解锁", "Collect {0} balls to unlock" },
        { "新纪录！", "New record!" },
        { "火！", "Fire! " },
        { "游戏得分：", "Score: " },
        { "总投中数：", "Baskets: " },
        { "最高连中：", "Streak: " },
        { "擦板球：", "Bank shots: " },
        { "空心球：", "Swishes: " },
        { "高弧度球：", "High arcs: " },
        { "压哨球：", "Buzzer beaters: " },
        { "压哨球", "Buzzer beater" },
        { "擦板球", "Bank shot" },
        { "高弧度球", "High arc" },
        { "空心球", "Swish" },
        { "时间增加", "Extra time" },
        { "双倍积分", "Double score" },
        { "三倍积分", "Triple score" },
        { "继续战斗", "Revive" },
        { "地心引力", "Gravity" },
        { "球体变小", "Smaller ball" },
        { "双倍金币", "Double gold" },
        { "三倍金币", "Triple gold" },
    };

    public static string Translate(string text)
    {
        string english;
        if (LanguageID == 1 && English.TryGetValue(text, out english))
        {
            return english;
        }
        return text;
    }
}
