/*
 * Runs callbacks after a delay in seconds, counted down by frame time in a MonoBehaviour that
 * delayFunc creates on first use. Pending entries live in one list that Update walks each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class DelayTool : MonoBehaviour
{

    public static DelayTool instance;
    public delegate void delayCallBack();
    public struct delayUnit
    {
        public delayCallBack callback;
        public float time;
    }

    private List<delayUnit> _callList = new List<delayUnit>();

    public static void delayFunc(float time, delayCallBack callback)
    {
        if (instance == null)
        {
            GameObject o = new GameObject("mono");
            instance = o.AddComponent<DelayTool>();
        }
        instance.delay(time, callback);
    }

    public void delay(float time, delayCallBack callback)
    {
        delayUnit du = new delayUnit();
        du.callback = callback;
        du.time = time;
        _callList.Add(du);
    }

    private void Update()
    {
        int size = _callList.Count;
        // Walking backwards lets RemoveAt drop entries without skipping any. Entries a callback
        // adds land above i, so they wait for the next frame.
        for (int i = size - 1; i >= 0; i--)
        {
            delayUnit du = _callList[i];
            // delayUnit is a struct, so du is a copy and the reduced time only persists through
            // the write-back below.
            du.time = du.time - Time.deltaTime;
            if (du.time <= 0)
            {
                _callList.RemoveAt(i);
                try
                {
                    du.callback();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            else
            {
                _callList[i]=du;
            }
        }
    }

    

}
