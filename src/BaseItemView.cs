/*
 * An item view for a list that finds child widgets by index through a WidgetMgr on the item's
 * RectTransform. It caches each component it finds by index and type. It also keeps a string-keyed
 * map of arbitrary UI objects. SetActive hides widgets by moving them far aside instead of
 * deactivating them, and restores the local positions recorded the first time widgetmgr is read.
 * ItemRectTransform must be set before any widget accessor is used.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;
using UguiExtensions;
public class BaseItemView : IItemView
{
	/// <summary>
	/// Backing store for AddUI and GetUI; AddUI overwrites the value for an existing key, and GetUI
	/// returns null for a missing key.
	/// </summary>
	protected Dictionary<string, Object> uiMap = new Dictionary<string, Object>();
	private Dictionary<string, Component> _widgetComDict = new Dictionary<string, Component>();
	/// <summary>
	/// Local position of each widget that was non-null, by index, captured once when WidgetMgr is
	/// first fetched.
	/// </summary>
	private Dictionary<int, Vector3> _widgetComLPos = new Dictionary<int, Vector3>();
	private Vector3 _visibleLPos = Vector3.zero;
	/// <summary>
	/// Far-off position that SetActive(false) moves a widget to, so it leaves the view while its
	/// GameObject stays active.
	/// </summary>
	private Vector3 _InvisibleLPos = new Vector3(100000, 0, 0);
	WidgetMgr m_widgetmgr;

	#region IItemView implementation

	public int ViewType {
		get { return 0; }
	}

	public RectTransform ItemRectTransform {
		get;
		set;
	}

	public int Position {
		get;
		set;
	}

	public void AddUI (string key, Object value)
	{
		if (!uiMap.ContainsKey (key)) {
			uiMap.Add (key, value);
		} else {
			uiMap [key] = value;
		}
	}

	public Object GetUI (string key)
	{
		if (uiMap.ContainsKey (key)) {
			return uiMap [key];
		}
		return null;
	}

	/// <summary>
	/// Fetches the WidgetMgr on first use only. Positions are recorded at that moment, so
	/// SetActive(true) returns a widget to where it was then, not to where it was later moved.
	/// </summary>
	protected WidgetMgr widgetmgr {
		get {
			if (m_widgetmgr == null) {
				m_widgetmgr = ItemRectTransform.GetComponent<WidgetMgr> ();
				for (int i = 0; i < m_widgetmgr.widgets.Count; i++) {
					if (m_widgetmgr.widgets [i] != null && !_widgetComLPos.ContainsKey (i)) {
						_widgetComLPos.Add (i, m_widgetmgr.widgets [i].transform.localPosition);
					}
				}
			}
			return m_widgetmgr;
		}
	}

	/// <summary>
	/// The key joins the index and the full type name, e.g. "2_UnityEngine.UI.Text", so one widget
	/// can cache several component types. A missing component is not cached, so each later call
	/// repeats the lookup, logs again and returns null.
	/// </summary>
	private T GetWidget<T>(int index) where T : Component
	{
		System.Type type = typeof(T);
		string key = string.Format ("{0}_{1}", index, type.FullName);
		if (_widgetComDict.ContainsKey (key)) {
			return _widgetComDict [key] as T;
		}
		T com = widgetmgr.widgets [index].GetComponent<T>();
		if (com != null) {
			_widgetComDict.Add (key, com);
			return com;
		}
		XLogger.Error("Can't find Component!!");
		return null;
	}

	public Button GetButton (int index)
	{
		return GetWidget<Button> (index);
	}

	public InputField GetInput (int index)
	{
		return GetWidget<InputField> (index);
	}

	public Text GetText (int index)
	{
		return GetWidget<Text> (index);
	}

	public NmText GetNmText(int index)
	{
		return GetWidget<NmText>(index);
	}

	/// <summary>
	/// The setters use the lookup result directly, so a widget without the component logs an error
	/// and then throws.
	/// </summary>
	public void SetText (int index, string content)
	{
		GetText (index).text = content;
	}

	public void SetNMText (int index, string content)
	{
		GetNmText (index).text = content;
	}

	public GameObject GetObject (int index)
	{
		if (widgetmgr != null) {
			return widgetmgr.widgets [index].gameObject;
		}
		return null;
	}

	public Image GetImage (int index)
	{
		return GetWidget<Image> (index);
	}

	public NmImage GetNmImage(int index)
	{
		return GetWidget<NmImage>(index);
	}

	public void SetImgSpr (int index, Sprite spr)
	{		
		GetWidget<Image> (index).sprite = spr;
	}

	public void SetNMImgSpr (int index, Sprite spr)
	{
		GetWidget<NmImage> (index).sprite = spr;
	}

    /// <summary>
    /// Showing restores the position recorded by widgetmgr and hiding moves the widget to
    /// _InvisibleLPos; the GameObject's active state never changes.
    /// </summary>
    public void SetActive(int index, bool isShow)
    {
        if (widgetmgr != null)
        {
            Transform trans = widgetmgr.widgets[index];
            if (trans != null)
            {
                if (isShow) { trans.localPosition = _widgetComLPos[index]; }
                else { trans.localPosition = _InvisibleLPos; }
            }
        }
    }

    #endregion
}
