/*
 * Turns taps into throws and scores baskets. While bo_control is set, a tap gives the ball a fixed
 * velocity in GameCtrl's current direction, with mass and size set by the current ball skill.
 * Collisions and triggers are told apart by object name. Board and rim touches and a pass through
 * High are remembered until the next basket or floor hit, and they decide the shot kinds, match
 * progress and whether the streak survives.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 篮球：点击屏幕投篮，飞行交给物理引擎；进球和落地由这里计分
/// </summary>
public class BallCtrl : MonoBehaviour
{
    public static bool bo_control;

    /// <summary>
    /// 上次进球或落地后：碰到篮板、碰到篮筐、飞过高处
    /// </summary>
    bool board, rim, high;

    void Update()
    {
        if (bo_control && Input.GetMouseButtonDown(0))
        {
            GameManager.BallSkill skill = GameManager.CurrentSkill;
            // The throw that starts the clock begins a game or a revive.
            if (!GameCtrl.bo_readtime)
            {
                // Only the first throw of a run clears old marks and shows the Heavy or Smaller
                // skill. Later throws find bo_readtime already set.
                Clear();
                if (skill == GameManager.BallSkill.Heavy || skill == GameManager.BallSkill.Smaller)
                {
                    GameCtrl.instance.ShowSkill(skill);
                }
            }
            GameCtrl.bo_readtime = true;
            Rigidbody rb = GetComponent<Rigidbody>();
            // Mass and scale are set again on every throw. Heavy doubles GMCtrl.Mass, Smaller
            // shrinks the ball to 0.7, and any other ball goes back to 1.
            rb.mass = GMCtrl.Mass * (skill == GameManager.BallSkill.Heavy ? 2 : 1);
            transform.localScale = Vector3.one * (skill == GameManager.BallSkill.Smaller ? 0.7f : 1);
            // The velocity is replaced rather than added, so every throw starts the same whatever
            // the ball was doing. CurrentDirection multiplies the horizontal part.
            rb.velocity = new Vector3(GMCtrl.ForceX * GameCtrl.instance.CurrentDirection, GMCtrl.ForceY, 0);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        switch (collision.gameObject.name)
        {
            case "Board":
                board = true;
                break;
            case "Rim":
                rim = true;
                break;
            case "Floor":
                // 落地：连中结束
                GameManager.Rate = 0;
                Clear();
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "High")
        {
            high = true;
        }
        else if (other.name == "Hoop")
        {
            Goal();
        }
    }

    /// <summary>
    /// 进球
    /// </summary>
    void Goal()
    {
        GameCtrl game = GameCtrl.instance;
        GameManager.BallSkill skill = GameManager.CurrentSkill;
        // past is read before the score rises, so BreakRecord fires only on the basket that first
        // takes the score above StartRecord.
        bool past = GameManager.CurrentScore > GameCtrl.StartRecord;
        GameManager.Rate++;
        // The streak grows first and then scores: the third basket in a row is worth 3, or 9 with
        // TripleScore. Gold gains 1, 2 or 3 per basket whatever the streak.
        GameManager.CurrentScore += GameManager.Rate * (skill == GameManager.BallSkill.DoubleScore ? 2 : skill == GameManager.BallSkill.TripleScore ? 3 : 1);
        int gold = skill == GameManager.BallSkill.DoubleGold ? 2 : skill == GameManager.BallSkill.TripleGold ? 3 : 1;
        GameManager.RewardGold += gold;
        GameManager.Gold += gold;

        // The kinds of this basket, in the order their names take the tip.
        List<MatchCtrl.GameType> kinds = new List<MatchCtrl.GameType>();
        if (game.LeftTime <= 0)
        {
            kinds.Add(MatchCtrl.GameType.压哨球);
        }
        if (board)
        {
            kinds.Add(MatchCtrl.GameType.擦板球);
        }
        if (high)
        {
            kinds.Add(MatchCtrl.GameType.高弧度球);
        }
        // A swish needs no board or rim touch, so it never comes with a bank shot. A bank shot can
        // also be high or a buzzer beater, and the first kind listed takes the tip: board plus
        // high shows 擦板球.
        if (!board && !rim)
        {
            kinds.Add(MatchCtrl.GameType.空心球);
        }
        game.SetTip(kinds.Count > 0 ? LanguageManager.Translate(kinds[0].ToString()) : string.Empty);
        GameCtrl.GetScore();
        if (!past && GameManager.CurrentScore > GameCtrl.StartRecord)
        {
            game.BreakRecord();
        }
        // In Mode 0 while time remains, the clock resets to StartTime minus 0.04 s per point,
        // never below 3. Every 25 points cost one second.
        if (GameManager.Mode == 0 && game.LeftTime > 0)
        {
            game.LeftTime = Mathf.Max(3, GameCtrl.StartTime - GameManager.CurrentScore * 0.04f);
        }

        switch (skill)
        {
            // AddTime adds time only while LeftTime is above zero, but the skill is always shown.
            case GameManager.BallSkill.AddTime:
                if (game.LeftTime > 0)
                {
                    game.AddTime();
                }
                game.ShowSkill(skill);
                break;
            case GameManager.BallSkill.DoubleScore:
            case GameManager.BallSkill.TripleScore:
            case GameManager.BallSkill.DoubleGold:
            case GameManager.BallSkill.TripleGold:
                game.ShowSkill(skill);
                break;
        }

        // In a match, 游戏得分 tracks the score, 最高连中 the best streak and 总投中数 every basket. Each
        // shot-kind goal counts only baskets of that kind.
        if (GameCtrl.bo_match)
        {
            switch (MatchCtrl.GT)
            {
                case MatchCtrl.GameType.游戏得分:
                    GameCtrl.Progress = GameManager.CurrentScore;
                    break;
                case MatchCtrl.GameType.总投中数:
                    GameCtrl.Progress++;
                    break;
                case MatchCtrl.GameType.最高连中:
                    GameCtrl.Progress = Mathf.Max(GameCtrl.Progress, GameManager.Rate);
                    break;
                default:
                    if (kinds.Contains(MatchCtrl.GT))
                    {
                        GameCtrl.Progress++;
                    }
                    break;
            }
        }
        // Marks reset after a basket, so the next shot starts clean.
        Clear();
    }

    void Clear()
    {
        board = rim = high = false;
    }
}
