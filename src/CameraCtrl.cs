/*
 * Gives the screen width in pixels as a float.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public static float ScreenWidth
    {
        get
        {
            return Screen.width;
        }
    }
}
