/*
 * While isRoll is true, spins rollGameObject about its local x-axis at rollSpeed degrees per
 * second.
 */
using UnityEngine;

public class Roll : MonoBehaviour
{
    public GameObject rollGameObject;
    public float rollSpeed = 300f;
    public bool isRoll = true;
    void Update()
    {
        if(isRoll)
            rollGameObject.transform.Rotate(Vector3.right * Time.deltaTime * rollSpeed);
    }
}
