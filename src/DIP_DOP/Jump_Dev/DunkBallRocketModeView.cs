/*
 * Marks a rocket pickup and stores the slot transform it occupies.
 */
using UnityEngine;

public class DunkBallRocketModeView : MonoBehaviour
{
    public Transform ballPosition;
}
