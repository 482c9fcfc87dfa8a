/*
 * Keeps one map area's record of spawned Food objects by id and of food ids still loading, and
 * derives the area's world-space XZ rectangle from its transform. Foods leave through RemoveFood
 * or ClearFoods, which hand their objects back to FoodObjectPool. Loading ids act as a plain set
 * and are cleared through the same removal path as single ids. ExecuteInEditMode lets OnEnable
 * refresh the rectangle in the editor as well.
 */
using UnityEngine;
using System.Collections.Generic;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Utils;
using MELRAVO.Game.Base;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
    [ExecuteInEditMode]
    public class FoodZone : MonoBehaviour, System.IComparable
    {
        public int id = 1;
        /// <summary>
        /// Bounds on the XZ plane: Rect x and width hold world x, Rect y and height hold world z.
        /// The rectangle is recomputed only in OnEnable.
        /// </summary>
        public Rect rect;

        private Dictionary<int, Food> _foodDict = new Dictionary<int, Food>();
        /// <summary>
        /// Used as a set of food ids still loading; the key and the value are both the id.
        /// </summary>
        private Dictionary<int, int> _foodLoadingDict = new Dictionary<int, int>();

        public Dictionary<int, Food> foodDict
        {
            get
            {
                return _foodDict;
            }
        }

        public Dictionary<int, int> foodLoadingDict
        {
            get
            {
                return _foodLoadingDict;
            }
        }

        void OnEnable()
        {
            UpdateRect();
        }

        public void AddLoadindFood(int foodID)
        {
            // Adding an id that is already present does nothing, so repeated calls for the same
            // food are harmless.
            if (!_foodLoadingDict.ContainsKey(foodID))
            {
                _foodLoadingDict.Add(foodID, foodID);
            }
        }

        public void RemoveLoadingFood(int foodID)
        {
            if (!_foodLoadingDict.ContainsKey(foodID))
            {
                XLogger.Error("Can't find Loading Food, id: {0}", foodID);
                return;
            }

            _foodLoadingDict.Remove(foodID);
        }

        public void ClearLoadingFoods()
        {
            // Keys are copied out first because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            FoodZone._tmpIDList.Clear();
            var enerator = _foodLoadingDict.GetEnumerator();
            while(enerator.MoveNext())
            {
                FoodZone._tmpIDList.Add(enerator.Current.Key);
            }

            for (int i = 0; i < _tmpIDList.Count; i++)
            {
                RemoveLoadingFood(FoodZone._tmpIDList[i]);
            }
        }

        public void AddFood(Food food)
        {
            // Dictionary.Add throws ArgumentException if a food with the same id is already
            // registered.
            _foodDict.Add(food.id, food);
        }

        public void RemoveFood(int foodID)
        {
            if (!_foodDict.ContainsKey(foodID))
            {
                XLogger.Error("Can't find food, id: {0}", foodID);
                return;
            }

            Food food = _foodDict[foodID];
            // The object goes back to FoodObjectPool before the id entry is dropped.
            FoodObjectPool.Instance.RemoveRandomFood(food.gameObject);
            _foodDict.Remove(foodID);
        }

        public void ClearFoods()
        {
            foreach (var pair in _foodDict)
            {
                FoodObjectPool.Instance.RemoveRandomFood(pair.Value.gameObject);
            }

            // The dictionary is cleared after the loop because a foreach cannot remove entries
            // while it iterates.
            _foodDict.Clear();
        }

        /// <summary>
        /// Scratch buffer shared by every FoodZone instance; only ClearLoadingFoods uses it, and it
        /// empties the buffer first.
        /// </summary>
        private static List<int> _tmpIDList = new List<int>();

        #region Implementation of IComparable

        /// <summary>
        /// Orders zones by id, equal ids as equal. Passing an object that is not a FoodZone
        /// throws on the null cast result.
        /// </summary>
        public int CompareTo(object obj)
        {
            FoodZone foodZone = obj as FoodZone;

            if(id == foodZone.id)
            {
                return 0;
            }
            if(id < foodZone.id)
            {
                return -1;
            }

            return 1;
        }

        #endregion

        void UpdateRect()
        {
            // Maps the corners of a unit square in local XZ space to world space. Example:
            // position (10,0,20), scale (4,1,6) and no rotation give leftUp (8,0,17) and rightDown
            // (12,0,23), so the rect spans x 8..12 and z 17..23.
            Vector3 leftUp = transform.TransformPoint(new Vector3(-0.5f, 0, -0.5f));
            Vector3 rightUp = transform.TransformPoint(new Vector3(0.5f, 0, -0.5f));
            Vector3 leftDown = transform.TransformPoint(new Vector3(-0.5f, 0, 0.5f));
            Vector3 rightDown = transform.TransformPoint(new Vector3(0.5f, 0, 0.5f));
            rect = Rect.MinMaxRect(leftUp.x, leftUp.z, rightDown.x, rightDown.z);
        }

        void DrawRect()
        {
            // Outlines the rectangle at world height 0 with green lines shown in the Scene view.
            Vector3 p1 = new Vector3(rect.xMin, 0, rect.yMin);
            Vector3 p2 = new Vector3(rect.xMax, 0, rect.yMin);
            Vector3 p3 = new Vector3(rect.xMin, 0, rect.yMax);
            Vector3 p4 = new Vector3(rect.xMax, 0, rect.yMax);

            Debug.DrawLine(p1, p2, Color.green);
            Debug.DrawLine(p2, p4, Color.green);
            Debug.DrawLine(p4, p3, Color.green);
            Debug.DrawLine(p3, p1, Color.green);
        }
    }
}
