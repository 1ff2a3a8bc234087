/*
 * Sets one axis of a Transform's local scale or position. Each method builds a new Vector3,
 * because these properties return copies that can't be changed in place.
 */
using UnityEngine;

/// <summary>
/// 单独设置 Transform 的一个坐标
/// </summary>
public class DateSetting
{
    public static void SetLocalScaleX(Transform t, float x)
    {
        t.localScale = new Vector3(x, t.localScale.y, t.localScale.z);
    }

    public static void SetLocalPositionX(Transform t, float x)
    {
        t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPositionY(Transform t, float y)
    {
        t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
    }
}
