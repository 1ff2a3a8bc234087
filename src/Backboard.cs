/*
 * Shows or hides a backboard by switching its GameObject on or off.
 */
using UnityEngine;

/// <summary>
/// 篮板
/// </summary>
public class Backboard : MonoBehaviour
{
    public void Appear()
    {
        gameObject.SetActive(true);
    }

    public void Disappear()
    {
        gameObject.SetActive(false);
    }
}
