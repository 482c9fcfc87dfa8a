/*
 * Keeps a list of registered transforms; when this object is destroyed, each one still alive is
 * unparented and left at this object's position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Manager
{
	class AudioChannel : MonoBehaviour
	{
		List<Transform> ts = new List<Transform>();
		public void doInit(Transform channnel)
		{
			ts.Add(channnel);
		}

		void OnDestroy()
		{
			foreach(Transform t in ts)
			{
				if(t != null)
				{
					t.SetParent(null);
					//锁定位置
					t.position = transform.position;
				}
			}
		}
	}
}
