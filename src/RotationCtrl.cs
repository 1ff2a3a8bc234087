/*
 * Spins its object about z at Speed degrees per second of scaled game time while bo_rotation is
 * set.
 */
using UnityEngine;

/// <summary>
/// 计时中绕z轴旋转
/// </summary>
public class RotationCtrl : MonoBehaviour
{
    public static bool bo_rotation;
    public float Speed;

    void Update()
    {
        if (bo_rotation)
        {
            transform.Rotate(0, 0, Speed * Time.deltaTime);
        }
    }
}
