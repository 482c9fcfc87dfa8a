using UnityEngine;

namespace Base.Utils
{
	/// <summary>
	///  Bounds 帮助函数
	/// </summary>
	public class BoundsHelper
	{
		/// <summary>
		///  判断网格对象是否在碰撞盒中
		/// </summary>
		/// <param name="box">碰撞盒</param>
		/// <param name="obj">渲染对象</param>
		/// <returns></returns>
		public static bool MeshObjInBox(Bounds box, GameObject obj)
		{
			// Only a MeshRenderer on obj itself counts; without one the result is false. The test
			// uses world-space renderer bounds.
			MeshRenderer render = obj.GetComponent<MeshRenderer>();
			if(render == null)
			{
				return false;
			}
			return render.bounds.Intersects(box);
		}
	}
}
