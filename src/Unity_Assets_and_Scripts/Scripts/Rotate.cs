/*
 * Each frame turns the object by speed × deltaTime degrees about every ticked local axis, e.g. 180
 * at 60 fps gives 3 degrees per frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public float speed = 180;
    public bool xAxis;
    public bool yAxis;
    public bool zAxis;

    float amount;

    void Update()
    {
        amount = speed * Time.deltaTime;
        transform.Rotate(xAxis ? amount : 0f, yAxis ? amount : 0f, zAxis ? amount : 0f);
    }
}
