/*
 * Destroys its own GameObject once the current state on Animator layer 0 has played through once.
 */
using UnityEngine;

public class BGEditorMsgAni : MonoBehaviour
{
    private Animator m_ani;
    void Start()
    {
        m_ani = GetComponent<Animator>();
    }
    void Update()
    {
        if (m_ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            Destroy(gameObject);
        }
    }
}
