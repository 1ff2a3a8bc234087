/*
 * Keeps itself as the shared instance. At each game over while it is enabled, it replaces
 * screenShot with a new texture the size of the screen.
 */
using UnityEngine;

/// <summary>
/// 分享：游戏结束时截屏
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager instance;
    public Texture2D screenShot;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        GameManager.GameOverEvent += TakeShot;
    }

    void OnDisable()
    {
        GameManager.GameOverEvent -= TakeShot;
    }

    void TakeShot()
    {
        screenShot = new Texture2D(Screen.width, Screen.height);
    }
}
