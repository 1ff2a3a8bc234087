/*
 * Creates the whole main scene through code: a GameManager root with one child screen per
 * SceneName, each holding its controller. Every empty public field of an engine type is then
 * filled by reflection with a new child or asset named after the field. After that pass, Build
 * rewires certain objects by hand: it reparents children, adds the colliders whose names BallCtrl
 * matches, and creates page lists, data labels and the shop tabs. The root stays inactive until
 * every field is in place, so each Awake and OnEnable sees filled references.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the main scene in code, as the engine would load it: GameManager with one screen per
/// SceneName, their fields filled with child objects, the labels, the ball, audio, share and SDK.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Array fields, at the sizes the scripts index.
    /// </summary>
    static Dictionary<string, int> Sizes = new Dictionary<string, int>
    {
        { "GameCtrl.Backboard", 2 }, { "GameCtrl.MatchText", 2 }, { "HomeCtrl.BtnGift", 1 },
        { "MatchCtrl.ArrowImg", 2 }, { "MatchCtrl.Btn", 2 }, { "MatchCtrl.Tips", 2 }, { "MatchCtrl.LvGroup", 8 },
        { "Reward2Ctrl.Reward", 2 }, { "SceneSkinCtrl.ShowImg", 2 }, { "ShopCtrl.BallBtnSp", 4 },
        { "ShopCtrl.Page", 4 }, { "ShopCtrl.BtnGift", 3 }, { "ShopCtrl.noAdGo", 3 }, { "ShopCtrl.UIToggle", 4 },
        { "GMCtrl.InputBtn", 4 }, { "GameManager.BallSp", 39 }, { "GameManager.BGsp", 5 }, { "AudioManager.Clips", 19 },
    };

    /// <summary>
    /// Controller type per screen, indexed by SceneName value, so the order must follow that enum:
    /// entry i becomes GameManager.Scenes[i]. BallSkin (9) and BuyBall (14) get the plain SceneCtrl
    /// base. Every entry must derive from SceneCtrl, or the cast in Build throws.
    /// </summary>
    static Type[] Screens =
    {
        typeof(HomeCtrl), typeof(GameCtrl), typeof(PauseCtrl), typeof(FinishCtrl), typeof(RewardCtrl),
        typeof(Reward2Ctrl), typeof(ResurrectionCtrl), typeof(MatchCtrl), typeof(MatchFinish), typeof(SceneCtrl),
        typeof(SceneSkinCtrl), typeof(AchievementCtrl), typeof(DataCtrl), typeof(ShopCtrl), typeof(SceneCtrl),
        typeof(TeachCtrl),
    };

    /// <summary>
    /// A fresh world holding the main scene, awake; its Start runs on the first frame.
    /// </summary>
    public static GameManager Build()
    {
        Engine.Reset();
        GameObject root = new GameObject("GameManager");
        // Components added to an inactive object wait for activation before their Awake runs.
        // GameManager.Awake indexes BallSp and sets BallImg, so the root stays off until every
        // field is filled.
        root.SetActive(false);
        GameManager gm = root.AddComponent<GameManager>();
        gm.Scenes = new SceneCtrl[Screens.Length];
        for (int i = 0; i < Screens.Length; i++)
        {
            GameObject screen = Child(root, ((GameManager.SceneName)i).ToString());
            screen.SetActive(false);
            screen.AddComponent<CanvasGroup>();
            gm.Scenes[i] = (SceneCtrl)screen.AddComponent(Screens[i]);
        }
        // Scenes is already set, so Fill skips it. It creates adObj, NoAdTip, both images, 39 ball
        // sprites and 5 backgrounds, the last two sized by Sizes.
        Fill(gm);
        gm.adObj.SetActive(false);
        gm.NoAdTip.SetActive(false);

        HomeCtrl home = (HomeCtrl)gm.Scenes[(int)GameManager.SceneName.Home];
        Fill(home);
        home.Tips.AddComponent<Animation>();
        Label(home.gameObject, GameDataManager.DataStyle.Gold, GameDataManager.DataStyle.Record, GameDataManager.DataStyle.Mode, GameDataManager.DataStyle.AchieveTitle);

        GameCtrl game = (GameCtrl)gm.Scenes[(int)GameManager.SceneName.Game];
        Fill(game);
        game.Mode1Time.AddComponent<Animation>();
        game.BallObj.AddComponent<Rigidbody>();
        game.BallObj.AddComponent<BallCtrl>();
        game.MainCamera.position = new Vector3(0, 0, -10);
        game.TimeImg.transform.parent = game.Mode1Time.transform;
        game.Ttime.transform.parent = game.Mode2Time.transform;
        game.MatchText[0].transform.parent = game.MatchObj.transform;
        game.MatchText[1].transform.parent = game.MatchObj.transform;
        // 30 degrees per second while RotationCtrl.bo_rotation is set, so one full turn takes 12
        // seconds.
        Child(game.gameObject, "Rotation").AddComponent<RotationCtrl>().Speed = 30;
        // Fill gave Backboard two entries. Each gets solid Board and Rim colliders and a Hoop
        // trigger; BallCtrl matches these names to note bank shots and rim touches and to score
        // baskets.
        foreach (Backboard board in game.Backboard)
        {
            Child(board.gameObject, "Board").AddComponent<Collider>();
            Child(board.gameObject, "Rim").AddComponent<Collider>();
            Child(board.gameObject, "Hoop").AddComponent<Collider>().isTrigger = true;
        }
        Child(game.gameObject, "High").AddComponent<Collider>().isTrigger = true;
        Child(game.gameObject, "Floor").AddComponent<Collider>();
        Label(game.ScoreObj, GameDataManager.DataStyle.Score, GameDataManager.DataStyle.Rate);
        Label(gm.Scenes[(int)GameManager.SceneName.Finish].gameObject, GameDataManager.DataStyle.Score, GameDataManager.DataStyle.RewardGold);
        Label(gm.Scenes[(int)GameManager.SceneName.Achievement].gameObject, GameDataManager.DataStyle.AchieveTitle);
        Label(gm.Scenes[(int)GameManager.SceneName.Data].gameObject, GameDataManager.DataStyle.Record);

        RewardCtrl reward = (RewardCtrl)gm.Scenes[(int)GameManager.SceneName.Reward];
        Fill(reward);
        reward.RewardObj.AddComponent<Animation>();

        SceneSkinCtrl sceneSkin = (SceneSkinCtrl)gm.Scenes[(int)GameManager.SceneName.SceneSkin];
        // UISR is set before the general Fill pass below, which skips fields that are not null.
        // The screen therefore keeps this page list instead of a bare one.
        sceneSkin.UISR = List(sceneSkin.gameObject);
        sceneSkin.Content = sceneSkin.UISR.Content;
        sceneSkin.ContentChild = Child(sceneSkin.gameObject, "ContentChild").transform;
        sceneSkin.ContentChild.gameObject.SetActive(false);

        ShopCtrl shop = (ShopCtrl)gm.Scenes[(int)GameManager.SceneName.Shop];
        shop.UISR = List(shop.gameObject);
        shop.SceneContent = shop.UISR.Content;
        shop.PrefShopBall = Ball(shop.gameObject, false).transform;
        shop.PrefShopBall.gameObject.SetActive(false);
        Fill(shop);
        shop.PrefShopScene.gameObject.SetActive(false);
        shop.UISR.transform.parent = shop.Page[3].transform;
        shop.BallContent.parent = shop.Page[1].transform;
        ToggleGroup group = shop.gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < shop.UIToggle.Length; i++)
        {
            // The lambda captures this per-pass copy; capturing i itself would give 4 on every
            // toggle.
            int tag = i;
            shop.UIToggle[i].group = group;
            // isOn is set before onValueChanged is assigned, so the first tab starts on without
            // calling shop.Tag. Later changes call Tag only for the toggle that turns on.
            shop.UIToggle[i].isOn = i == 0;
            shop.UIToggle[i].onValueChanged = on =>
            {
                if (on)
                {
                    shop.Tag(tag);
                }
            };
            shop.Page[i].SetActive(i == 0);
        }

        List(gm.Scenes[(int)GameManager.SceneName.BallSkin].gameObject);
        // Second pass over all screens. Screens filled above keep their fields, because Fill skips
        // values that are not null; the rest are filled now.
        foreach (SceneCtrl screen in gm.Scenes)
        {
            Fill(screen);
        }
        Reward2Ctrl reward2 = (Reward2Ctrl)gm.Scenes[(int)GameManager.SceneName.Reward2];
        reward2.Reward[0].SetActive(false);
        reward2.Reward[1].SetActive(false);
        reward2.BallImg.transform.parent = reward2.Reward[0].transform;
        reward2.GoldText.transform.parent = reward2.Reward[1].transform;
        MatchCtrl match = (MatchCtrl)gm.Scenes[(int)GameManager.SceneName.Match];
        match.TipBoardCG.gameObject.SetActive(false);
        match.TipSaveCG.gameObject.SetActive(false);
        match.TipMatchCG.gameObject.SetActive(false);
        match.Tips[0].transform.parent = match.TipBoardCG.transform;
        match.Tips[1].transform.parent = match.TipBoardCG.transform;
        match.SaveTips.transform.parent = match.TipSaveCG.transform;
        match.BtnSaveAdv.transform.parent = match.TipSaveCG.transform;
        AchievementCtrl achievement = (AchievementCtrl)gm.Scenes[(int)GameManager.SceneName.Achievement];
        achievement.RedDot.transform.parent = home.transform;

        GameObject panel = Child(root, "GM");
        panel.SetActive(false);
        panel.AddComponent<CanvasGroup>();
        Fill(panel.AddComponent<GMCtrl>());

        // AudioManager.Awake mutes Effect and Music, so both sources and the 19 clips must exist
        // before the root is activated.
        Fill(Child(root, "Audio").AddComponent<AudioManager>());
        Child(root, "Share").AddComponent<ShareManager>();
        GameObject widget = Child(root, "Tjmini");
        widget.AddComponent<TjminiCon>();
        // The shop holds the purchase lock (ShopCtrl.bo_buy) that other screens use, so it is open
        // at load, and awake, until the first ChangeTo closes it.
        shop.gameObject.SetActive(true);
        // Activating the root runs Awake and OnEnable for the root and its active children:
        // GameManager, the shop, audio, share and the widget. The other screens stay inactive.
        root.SetActive(true);
        // The widget is switched off only after the root is active, so its Awake has already run
        // once before it hides.
        widget.SetActive(false);
        Ball(shop.Page[1], true);
        new GameObject("TJSDK").AddComponent<TJSDK>();
        return gm;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Labels that show the given data.
    /// </summary>
    static void Label(GameObject parent, params GameDataManager.DataStyle[] data)
    {
        foreach (GameDataManager.DataStyle ds in data)
        {
            GameObject go = Child(parent, ds.ToString());
            go.AddComponent<Text>();
            go.AddComponent<UIData>().ShowData = ds;
        }
    }

    /// <summary>
    /// A page list: a ScrollRect whose content is laid out one page width apart.
    /// </summary>
    static UIScrollRect List(GameObject parent)
    {
        GameObject go = Child(parent, "UISR");
        ScrollRect sr = go.AddComponent<ScrollRect>();
        GameObject content = Child(go, "Content");
        // Children sit 720 apart. UIScrollRect.Content points to the same RectTransform, and
        // callers use it as the list content.
        content.AddComponent<HorizontalLayoutGroup>().spacing = 720;
        sr.content = (RectTransform)content.transform;
        UIScrollRect list = go.AddComponent<UIScrollRect>();
        list.Content = sr.content;
        return list;
    }

    /// <summary>
    /// A shop ball with its children; the show one is the big view of the chosen ball.
    /// </summary>
    static GameObject Ball(GameObject parent, bool show)
    {
        GameObject go = Child(parent, show ? "ShowBall" : "ShopBall");
        go.AddComponent<ShopBallSkin>().boShow = show;
        Fill(go.GetComponent<ShopBallSkin>());
        return go;
    }

    /// <summary>
    /// Gives each empty public field of an engine type a new child object (or asset) of that type.
    /// </summary>
    static void Fill(Component c)
    {
        // Only public instance fields are looked at. A single field gets one object named after
        // the field; an array field gets elements named field plus index, such as "Backboard0".
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Skipped: fields already set (a whole array counts once it is assigned), fields
            // marked HideInInspector, and fields of non-engine types such as numbers or strings.
            if (f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector)) || !typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                // The length comes from Sizes under "Type.Field", so "GameCtrl.Backboard" gives 2.
                // An array field with no entry makes the Dictionary indexer throw
                // KeyNotFoundException.
                Array a = Array.CreateInstance(t, Sizes[c.GetType().Name + "." + f.Name]);
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Make(t, c.gameObject, f.Name + i), i);
                }
                f.SetValue(c, a);
            }
            else
            {
                f.SetValue(c, Make(t, c.gameObject, f.Name));
            }
        }
    }

    static object Make(Type t, GameObject parent, string name)
    {
        // Engine objects that are neither GameObject nor Component, such as Sprite or AudioClip,
        // are made with their parameterless constructor and get no child object.
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
        {
            return Activator.CreateInstance(t);
        }
        GameObject go = Child(parent, name);
        if (t == typeof(GameObject))
        {
            return go;
        }
        // Transform fields get the child's own transform, since every GameObject already has one.
        // Any other Component type is added to the child.
        return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
    }
}
