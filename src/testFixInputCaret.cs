/*
 * Finds an input field's caret child one frame after start, gives its renderer the default UI
 * material with a white texture, and while enabled nudges the caret sideways five times a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class testFixInputCaret : MonoBehaviour {
    public InputField inputfield;
    public Transform caretgo;
    int flag;

    IEnumerator Start()
    {
        yield return null;

        if (inputfield == null)
        {
            inputfield = GetComponent<InputField>();
        }

        if (inputfield != null)
        {
            // If no child has this name, caretgo stays null and tick does nothing.
            caretgo = inputfield.transform.FindChild(inputfield.transform.name + " Input Caret");
            if (caretgo == null)
            {
                yield return null;
            }
            else
            {
                caretgo.GetComponent<CanvasRenderer>().SetMaterial(Graphic.defaultGraphicMaterial, Texture2D.whiteTexture);
            }
        }
    }

    void tick()
    {
        if (caretgo == null)
        {
            return;
        }

        flag++;
        flag %= 3;
        // Offsets cycle 0, +0.5, -0.5 as flag goes 1, 2, 0, so the caret briefly shifts right and
        // returns every three ticks.
        caretgo.position = new Vector3(caretgo.position.x + 0.5f * (flag - 1), caretgo.position.y, caretgo.position.z);
    }

    public void OnDisable() {
        CancelInvoke("tick");
    }

    public void OnEnable() {
        // First tick after one second, then every 0.2 seconds.
        InvokeRepeating("tick", 1, 0.2f);
    }
}
