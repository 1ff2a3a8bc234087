using UnityEngine;

/// <summary>
/// 篮球：点击屏幕投篮，飞行交给物理引擎
/// </summary>
public class BallCtrl : MonoBehaviour
{
    public static bool bo_control;

    void Update()
    {
        if (bo_control && Input.GetMouseButtonDown(0))
        {
            GameCtrl.bo_readtime = true;
            Rigidbody rb = GetComponent<Rigidbody>();
            rb.mass = GMCtrl.Mass;
            rb.velocity = new Vector3(GMCtrl.ForceX * GameCtrl.instance.CurrentDirection, GMCtrl.ForceY, 0);
        }
    }
}
