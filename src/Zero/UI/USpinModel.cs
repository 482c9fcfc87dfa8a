/*
 * Rotates a model around its Y axis while the pointer drags it: the target when assigned,
 * otherwise this object's own transform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zero.UI{
	public class USpinModel :EventTrigger {
		public Transform target;
		public float speed = 1f;
		public Transform mTrans;
		
		void Start(){
			mTrans = transform;//用于没有指定旋转对象时，采用自身旋转
		}
		public override void OnDrag (PointerEventData eventData)
		{
			base.OnDrag (eventData);

			if(target!=null){
				// Each drag step turns by -0.5 × horizontal delta × speed degrees.
				target.localRotation = Quaternion.Euler (0, -0.5f * eventData.delta.x * speed, 0) * target.localRotation;
			}else{
				mTrans.localRotation = Quaternion.Euler(0, -0.5f * eventData.delta.x * speed, 0) * mTrans.localRotation;

			}
		}
	}
}
