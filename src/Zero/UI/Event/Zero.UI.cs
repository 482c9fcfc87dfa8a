/*
 * Two uGUI components: UEventListener turns EventSystem pointer callbacks into optional delegates,
 * each given the listener's own GameObject instead of the event data. UMultiImageBehavior wraps a
 * UMultiImageText built on its GameObject, forwarding alignment, alpha, message, link-callback and
 * per-frame calls and copying its preferred size into a LayoutElement. Init must run before any
 * forwarding call.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zero.UI.Event
{
	public class UEventListener : EventTrigger
	{
		public delegate void VoidDelegate(GameObject go);

		public UEventListener.VoidDelegate onClick;

		public UEventListener.VoidDelegate onDown;

		public UEventListener.VoidDelegate onEnter;

		public UEventListener.VoidDelegate onExit;

		public UEventListener.VoidDelegate onUp;

		public UEventListener.VoidDelegate onSelect;

		/// <summary>
		/// Returns the listener already on the GameObject or adds one, so repeated calls share one
		/// component; assigning a delegate with = replaces handlers set by other callers.
		/// </summary>
		public static UEventListener Get(GameObject go)
		{
			UEventListener uEventListener = go.GetComponent<UEventListener>();
			if (uEventListener == null)
			{
				uEventListener = go.AddComponent<UEventListener>();
			}
			return uEventListener;
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			// With no handler attached the click is ignored.
			if (this.onClick != null)
			{
				this.onClick(base.gameObject);
			}
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (this.onDown != null)
			{
				this.onDown(base.gameObject);
			}
		}

		public override void OnPointerEnter(PointerEventData eventData)
		{
			if (this.onEnter != null)
			{
				this.onEnter(base.gameObject);
			}
		}

		public override void OnPointerExit(PointerEventData eventData)
		{
			if (this.onExit != null)
			{
				this.onExit(base.gameObject);
			}
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			if (this.onUp != null)
			{
				this.onUp(base.gameObject);
			}
		}
	}
}

namespace Zero.UI
{
	public class UMultiImageBehavior : MonoBehaviour
	{
		private UMultiImageText imageText;

		private Text text;

		private LayoutElement layoutElement;

		public RectTransform rectTrans;

		/// <summary>
		/// Reads 0 until Init creates imageText, so sizing done before Init gives zero.
		/// </summary>
		public float preferredHeight
		{
			get
			{
				float result = 0f;
				if (this.imageText != null)
				{
					result = this.imageText.preferredHeight;
				}
				return result;
			}
		}

		public float preferredWidth
		{
			get
			{
				float result = 0f;
				if (this.imageText != null)
				{
					result = this.imageText.preferredWidth;
				}
				return result;
			}
		}

		/// <summary>
		/// Must run before setAlignment, setAlpha, setMsg, AddLinkCallback or Update, which use
		/// imageText without a null check.
		/// </summary>
		public void Init()
		{
			this.text = base.gameObject.GetComponent<Text>();
			this.rectTrans = base.gameObject.GetComponent<RectTransform>();
			this.layoutElement = base.gameObject.GetComponent<LayoutElement>();
			this.imageText = new UMultiImageText(base.gameObject);
		}

		public void setAlignment(TextAnchor alignment)
		{
			this.imageText.setAlignment(alignment);
		}

		public void setAlpha(float alpha)
		{
			this.imageText.setAlpha(alpha);
		}

		public void setMsg(string msg, params object[] args)
		{
			this.imageText.setMsg(msg, args);
		}

		private void setWidthHight()
		{
			this.rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.preferredWidth);
			this.rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.preferredHeight);
		}

		public void setLayoutElement()
		{
			// The LayoutElement is looked up once in Init, so one added afterwards is never
			// updated here.
			if (this.layoutElement != null)
			{
				this.layoutElement.preferredWidth = this.preferredWidth;
				this.layoutElement.preferredHeight = this.preferredHeight;
			}
		}

		public void AddLinkCallback(UMultiImageText.VoidDelegate cb)
		{
			// Delegate.Combine appends to existing handlers, so registering the same callback
			// twice makes it run twice.
			this.imageText.onClickLink = (UMultiImageText.VoidDelegate)Delegate.Combine(this.imageText.onClickLink, cb);
		}

		/// <summary>
		/// Unity calls this each frame, so it throws until Init has run.
		/// </summary>
		public void Update()
		{
			this.imageText.Update();
		}
	}
}
