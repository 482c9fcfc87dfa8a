/*
 * Once Bang is called, waits until the attached particle system and all its children have
 * finished, then deactivates or destroys this game object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
    }

    public void Bang()
    {
        this.StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        do
        {
            yield return new WaitForSeconds(0.5f);
        } while (GetComponent<ParticleSystem>().IsAlive(true));
        // When set, the object is only switched off and stays in the scene.
        if (OnlyDeactivate)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
