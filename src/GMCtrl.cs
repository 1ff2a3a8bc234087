/*
 * Tuning panel for ball physics. Awake resets the static mass and force values and the shared
 * material's bounciness to defaults, OnEnable shows them in four input fields, and each field's
 * handler parses its text back into its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMCtrl : SceneCtrl
{
    public static float Mass = 35;
    public static float ForceX = 3.2f;
    public static float ForceY = 13;
    public PhysicMaterial PM;

    private void Awake()
    {
        PM.bounciness = 0.6f;
        Mass = 35;
        ForceX = 3.2f;
        ForceY = 13;
    }
    public InputField[] InputBtn;
    private void OnEnable()
    {
        InputBtn[0].text = Mass.ToString();
        InputBtn[1].text = ForceX.ToString();
        InputBtn[2].text = ForceY.ToString();
        InputBtn[3].text = PM.bounciness.ToString();
    }

    public void InputMass(string _s)
    {
        Mass = float.Parse(_s);
    }
    public void InputForceX(string _s)
    {
        ForceX = float.Parse(_s);
    }
    public void InputForceY(string _s)
    {
        ForceY = float.Parse(_s);
    }
    public void InputBounce(string _s)
    {
        // Clamps the entered bounciness into 0..1 (1.7 becomes 1), writes it back to the field,
        // then applies the field's text to the material.
        InputBtn[3].text = Mathf.Clamp(float.Parse(_s), 0, 1).ToString();
        PM.bounciness = float.Parse(InputBtn[3].text);
    }
}
