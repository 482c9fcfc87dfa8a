/*
 * Keeps this object on the target's position each frame, and once Bang is called destroys it about
 * half a second later.
 */
using UnityEngine;
using System.Collections;

public class CFx_FollowEffect : MonoBehaviour {

    public bool OnlyDeactivate;
    public GameObject target;
    void OnEnable()
    {
    }

    public void Bang()
    {
        this.StartCoroutine("CheckIfAlive");
    }

    public void Update()
    {
        if (target!=null)
        {
            gameObject.transform.position = target.transform.position;  
        }
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // Destroying the object also stops this coroutine, so the loop body runs once.
            GameObject.Destroy(this.gameObject);
            
        }
    }
}
