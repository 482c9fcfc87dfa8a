/*
 * Moves the object every frame along one direction fixed at start from random values, scaled per
 * axis and offset by baseDir, with optional gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    private Vector3 dir;

    void Start()
    {
        // All three values are non-negative, so the normalized direction lies where x, y and z are
        // all zero or positive.
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        dir = dir.normalized;
        dir.Scale(this.axis);
        dir += this.baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
