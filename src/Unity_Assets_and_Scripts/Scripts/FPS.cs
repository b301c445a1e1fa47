/*
 * Every 0.2 seconds writes the frame rate, 1 / Time.deltaTime rounded up, into FPS_Text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour
{
    public Text FPS_Text;

    void Start()
    {
        InvokeRepeating("ShowFPS", 0f, 0.2f);
    }

    void ShowFPS()
    {
        FPS_Text.text = Mathf.CeilToInt(1 / Time.deltaTime).ToString();
    }
}
