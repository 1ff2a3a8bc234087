/*
 * Runs the background picker: Awake adds one scroll item per background sprite, and Update
 * refreshes the choose button each frame for the page UISR shows. Choose either starts a free game
 * on the already selected background or selects an unlocked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSkinCtrl : SceneCtrl
{
    public UIScrollRect UISR;

    public Text TSceneName;

    public Text TSceneTip;

    public Text TChoose;

    public Sprite[] ShowImg;

    public Image Btn_choose;
    /// <summary>
    /// 滑动组件
    /// </summary>
    public Transform Content;
    /// <summary>
    /// 子元素
    /// </summary>
    public Transform ContentChild;

    string[] LanguageContent=new string[2];

    public int ChooseID
    {
        get
        {
            return UISR.ChoosePage;
        }
    }

    void Awake()
    {
        // One item is added per entry in BGsp, and the page index is used as the background id
        // throughout.
        for (int i = 0; i < GameManager.instance.BGsp.Length; i++)
        {
            Transform prefab_Item = Instantiate(ContentChild, Vector3.zero, Quaternion.identity);
            prefab_Item.parent = Content;
            prefab_Item.gameObject.SetActive(true);
        }

        LanguageContent[0] = LanguageManager.Translate("选择");
        LanguageContent[1] = LanguageManager.Translate("收集{0}颗篮球解锁");
    }

    void Update()
    {
        // The button has three states: the current background shows ShowImg[1] without text, an
        // unlocked one (with a "Scene" key) shows the choose label, and a locked one is greyed and
        // shows the unlock count. That count is five balls per page index, so page 3 asks for 15.
        if (GameManager.instance.CurrentSceneID == ChooseID)
        {
            Btn_choose.sprite = ShowImg[1];
            Btn_choose.color = Color.white;
            TChoose.text = string.Empty;
            TSceneTip.text = string.Empty;
        }
        else if(PlayerPrefs.HasKey("Scene" + ChooseID))
        {
            Btn_choose.sprite = ShowImg[0];
            Btn_choose.color = Color.white;
            TChoose.color = Color.white;
            TChoose.text = LanguageContent[0];
            TSceneTip.text = string.Empty;
        }
        else
        {
            Btn_choose.sprite = ShowImg[0];
            Btn_choose.color = new Color32(100, 100, 100, 255);
            TChoose.color = new Color32(100, 100, 100, 255);
            TChoose.text = LanguageContent[0];
            TSceneTip.text = string.Format(LanguageContent[1], ChooseID * 5);
        }

        TSceneName.text = GameDataManager.SceneName[ChooseID];
    }

    public void Home()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }

    public void Choose()
    {
        // Choosing the active background starts a non-match game; a locked page does nothing and
        // plays no sound.
        if (GameManager.instance.CurrentSceneID == ChooseID)
        {
            GameCtrl.bo_match = false;
            GameManager.instance.ChangeTo(GameManager.SceneName.Game);
        }
        else if (PlayerPrefs.HasKey("Scene" + ChooseID))
        {
            AudioManager.Play(14, false);
            GameManager.instance.CurrentSceneID = ChooseID;
        }
    }
}
