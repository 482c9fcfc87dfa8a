/*
 * Lazy singleton that hands out grass GameObjects, reusing released ones from a LIFO stack before
 * it clones a template. The template is built once from a preloaded resource and gets CCMotion,
 * Grass, both collision detectors and a TweenScale added, so every clone carries the full setup.
 * Whether an object is reused or new, it is passed with its parameters to OnLoaded, which GrassMgr
 * installs to configure and register it. Init must run first, because it creates the stack and the
 * parent for pre-created objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MELRAVO.Game.Role;

namespace MELRAVO.Game.Map
{
public class GrassObjectPool {

    /// <summary>
    /// Local height at which the template and released grasses are parked.
    /// </summary>
    private static readonly float _GrassPosY = 800;
    private Transform _preInitGrasssRoot;
    public delegate void OnLoadedHandler(GameObject obj, AddGrassParams addGrassParams);

    public OnLoadedHandler OnLoaded;

    private static GrassObjectPool instance = null;

    private GameObject m_GrassTemplate;
    
    /// <summary>
    /// Holds released or pre-created grass objects; Pop returns the most recently pushed one.
    /// </summary>
    private Stack m_GrasssObjectsStack;

    public static GrassObjectPool Instance
    {
        get
        {
            if (instance == null) { instance = new GrassObjectPool(); }
            return instance;
        }
    }

    public void Init()
    {
        _preInitGrasssRoot = new GameObject("PreInitGrasssRoot").transform;
        GameObject.DontDestroyOnLoad(_preInitGrasssRoot);
        _preInitGrasssRoot.SetParent(GameObject.Find("preInitObjectRoot").transform, false);
        m_GrasssObjectsStack = new Stack();
    }

    private void OnInitOneGrass(GameObject grassGO, AddGrassParams addGrassParams)
    {
        grassGO = GameObject.Instantiate(GetGrassGOTemplate()) as GameObject;

        if (OnLoaded != null)
        {
            OnLoaded(grassGO, addGrassParams);
        }
    }

    private void OnResetOneGrass(GameObject grassGO, AddGrassParams addGrassParams)
    {
        if (OnLoaded != null)
        {
            OnLoaded(grassGO, addGrassParams);
        }
    }
    private GameObject GetGrassGOTemplate()
    {
            if (m_GrassTemplate == null)
            {
                Object resObj = PreloadReses.Instance.GetRes(PreloadResType.Grass);
                m_GrassTemplate = Object.Instantiate(resObj) as GameObject;
                m_GrassTemplate.name = "[GrassGOTemplate]";
                #region juju
                m_GrassTemplate.transform.localPosition = new Vector3(0, _GrassPosY, 0);
                // CCMotion is added before Grass because Grass.Awake, which Unity runs as soon as
                // the component is added to an active object, subscribes to the CCMotion's OnStop
                // event. The type is resolved by its name at runtime.
                CCMotion ccMotion = m_GrassTemplate.AddComponent(Global.assembly.GetType("MELRAVO.Game.Role.CCMotion")) as CCMotion;
                ccMotion.enabled = false;

                Grass grass = m_GrassTemplate.AddComponent<Grass>();
                ccMotion.SetRangeObj(grass);

                // These layers were filled by Grass.Awake from the Collision, BubbleCollision and
                // Model children.
                Transform collP = grass.collisionLayer;
                Transform bubbleCollP = grass.bubbleCollisionLayer;
                Transform modelP = grass.modelLayer;

                GrassCollisionDetection gcd = collP.gameObject.AddComponent<GrassCollisionDetection>();
                gcd.grass = grass;

                GrassBubbleCollisionDetection gcd2 = bubbleCollP.gameObject.AddComponent<GrassBubbleCollisionDetection>();
                gcd2.grass = grass;

                TweenScale ts = modelP.gameObject.AddComponent<TweenScale>();
                ts.endTime = 1.0f;
                #endregion

                m_GrassTemplate.transform.SetParent(_preInitGrasssRoot, false);
            }
            return m_GrassTemplate;
    }
    /// <summary>
    /// 获取Grass
    /// </summary>
    public GameObject AddGrass(AddGrassParams addGrassParams)
    {
        if (m_GrasssObjectsStack.Count > 0)
        {
            GameObject grassGO = m_GrasssObjectsStack.Pop() as GameObject;
            OnResetOneGrass(grassGO, addGrassParams);
            return grassGO;
        }
        else
        {
            GameObject foodGO = GameObject.Instantiate(GetGrassGOTemplate()) as GameObject;
            // The new object is returned to the caller and also passed to the OnLoaded
            // callback.
            OnResetOneGrass(foodGO, addGrassParams);
            return foodGO;
        }
    }

   
    /// <summary>
    /// 释放Grass
    /// </summary>
    public void RemoveGrass(GameObject obj)
    {
        // The object is not deactivated here; GrassMgr and GrassZone call SetActive(false) before
        // they release it.
        obj.gameObject.transform.localPosition = new Vector3(0, _GrassPosY, 0);
        m_GrasssObjectsStack.Push(obj);
    }

    public void AddPreInitGrass(int InitGrassCount)
    {
        // Warms the pool: each clone is parked under the pre-init root and pushed onto the stack,
        // so the next InitGrassCount AddGrass calls reuse objects instead of cloning.
        for (int i = 0; i < InitGrassCount; i++)
        {
            GameObject grassGO = GameObject.Instantiate(GetGrassGOTemplate()) as GameObject;
            grassGO.transform.SetParent(_preInitGrasssRoot, false);
            m_GrasssObjectsStack.Push(grassGO);
        }
    }
}
}
