/*
 * Lazily created singleton that hands out food objects cloned from one template and reuses parked
 * objects when it can. The template is built on first use from the preloaded food resource, with
 * Food, collision and tween components, and is parked high above the map at a local y of 400.
 * AddRandomFood pops a parked object or clones the template, then passes it with its request to
 * OnLoaded, which FoodMgr sets to do the placement. RemoveRandomFood parks an object back on the
 * stack, and AddPreInitRandomFood fills the stack ahead of time. Init must run before either of
 * these, because it creates the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zero.UI;
using MELRAVO.Game.Utils;

namespace MELRAVO.Game.Map
{
    public class FoodObjectPool
    {
        // 始终都使用同一个食物模板，设定食物的坐标，这样省掉创建上面的渲染组件和脚本组件的开销

        private Transform _preInitFoodsRoot = null;

        /// <summary>
        /// Number of objects AddPreInitRandomFood creates between yields.
        /// </summary>
        private readonly int _loadRandomFoodCountInFrame = 20;

        private GameObject m_FoodTemplate = null;
        private Stack m_useFoodsObjectsStack = null;
        private Stack m_nonuseFoodsObjectsStack = null;
        private static readonly float _FoodPosY = 400f;

        public delegate void OnLoadedHandler(GameObject obj, AddFoodParams addFoodParams);

        public OnLoadedHandler OnLoaded = null;

        public static FoodObjectPool Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FoodObjectPool();
                }
                return instance;
            }
        }

        private static FoodObjectPool instance = null;

        public void Init()
        {
            _preInitFoodsRoot = new GameObject("PreInitFoodsRoot").transform;
            GameObject.DontDestroyOnLoad(_preInitFoodsRoot);
            // Needs a scene object named preInitObjectRoot; otherwise Find returns null and
            // reading its transform fails.
            _preInitFoodsRoot.SetParent(GameObject.Find("preInitObjectRoot").transform, false);
            m_nonuseFoodsObjectsStack = new Stack();
        }

        /// <summary>
        /// 创建一个新的对象
        /// </summary>
        private void OnInitOneFood(GameObject foodGO, AddFoodParams addFoodParams)
        {
            // The parameter is only a local, so the new object reaches callers only through
            // OnLoaded; AddRandomFood clones the template itself to return it.
            foodGO = GameObject.Instantiate(GetFoodGOTemplate()) as GameObject;
            if (null != OnLoaded)
            {
                OnLoaded(foodGO, addFoodParams);
            }
        }
        /// <summary>
        /// Passes the object straight through, and the OnLoaded handler positions and activates it.
        /// </summary>
        private void OnResetOneFood(GameObject foodGO, AddFoodParams addFoodParams)
        {
            if (null != OnLoaded)
            {
                OnLoaded(foodGO, addFoodParams);
            }
        }

        /// <summary>
        /// 获取(若第一次读取就是加载)食物模板
        /// </summary>
        private GameObject GetFoodGOTemplate()
        {
            // Built once and cached; the template itself stays parked under the pre-init root and
            // is only ever cloned.
            if (m_FoodTemplate == null)
            {
                var fgo = PreloadReses.Instance.GetRes(PreloadResType.Food);
                GameObject go = GameObject.Instantiate(fgo) as GameObject;
                go.name = "[FoodGOTemplate]";
                go.transform.localPosition = new Vector3(0, _FoodPosY, 0);
                Food f = go.AddComponent<Food>();
                var cr = go.AddComponent(Global.assembly.GetType("MELRAVO.Game.Base.CollisionRange")) as MELRAVO.Game.Base.CollisionRange;
                cr.rangeObj = go.transform;
                f.collisionRange = cr;
                var tp = go.AddComponent(Global.assembly.GetType("TweenPosition")) as TweenPosition;
                tp.duration = 0.1f;
                f.tweenPosCom = tp;
                f.AddTweenPosCallback();
                go.transform.SetParent(_preInitFoodsRoot, false);
                m_FoodTemplate = go;
            }
            return m_FoodTemplate;
        }

        /// <summary>
        /// 获取对象(如果buffer里有对象则从对象池里取)
        /// </summary>
        /// <returns>对象数据</returns>
        public GameObject AddRandomFood(AddFoodParams addFoodParams)
        {
            // Objects parked by RemoveRandomFood still have their tween disabled and keep their
            // previous Food id until OnLoaded overwrites them.
            if (m_nonuseFoodsObjectsStack.Count > 0)
            {
                GameObject go = m_nonuseFoodsObjectsStack.Pop() as GameObject;
                OnResetOneFood(go, addFoodParams);
                return go;
            }
            else
            {
                GameObject go = GameObject.Instantiate(GetFoodGOTemplate()) as GameObject;
                OnResetOneFood(go, addFoodParams);
                return go;
            }
        }

        /// <summary>
        /// 删除对象(场景中的对象被ai或用户吃掉后产生删除对象)
        /// </summary>
        /// <param name="obj">要删除的对象</param>
        public void RemoveRandomFood(GameObject obj)
        {
            // Parking disables the tween and moves the object to a local y of 400, but it stays
            // active and keeps its parent.
            obj.transform.GetComponent<TweenPosition>().enabled = false;
            obj.gameObject.transform.localPosition = new Vector3(0, _FoodPosY, 0);
            m_nonuseFoodsObjectsStack.Push(obj);
        }

        public IEnumerator AddPreInitRandomFood(int InitRandomFoodsCount)
        {
            for (int i = 0; i < InitRandomFoodsCount; ++i)
            {
                var go = GameObject.Instantiate(GetFoodGOTemplate()) as GameObject;
                go.transform.SetParent(_preInitFoodsRoot, false);
                m_nonuseFoodsObjectsStack.Push(go);

                // i % 20 == 0 holds at i = 0, 20, 40 and so on, so a frame is yielded after the
                // first object and then after every 20th; for example, 45 objects yield 3 times.
                if (i % _loadRandomFoodCountInFrame == 0)
                {
                    yield return null;
                }
            }
        }
    }
}
