/*
 * A list-view adapter whose behaviour comes entirely from delegate properties, so callers supply
 * the count, view types and views without subclassing. Each IAdapter method calls its delegate
 * when set and turns object results into int. Otherwise it falls back to a default: 0 items, view
 * type 0, one view type or no view. The refresh methods forward to Owner, which must be assigned
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace UguiExtensions
{
	public class BaseAdapter : IAdapter
	{
		public AbstractListView Owner{ get; set; }

		// GetCount回调
		public GetIntegerAction getCountAction{ get; set; }
		// GetViewTypeCount回调
		public GetIntegerAction getViewTypeCountAction{ get; set; }
		// GetItemViewType回调
		public GetItemViewTypeAction getItemViewTypeAction{ get; set; }
		// ProcessView回调
		public ProcessViewAction processViewAction{ get; set; }
		// GetView回调
		public GetViewAction getViewAction{ get; set; }

		public int GetCount()
		{
			if (getCountAction != null) {
				return ConvertToInt (getCountAction ());
			}
			return 0;
		}

		public void ProcessView(int position, IItemView convertView, AbstractListView parent)
		{
			if (processViewAction != null) {
				processViewAction (position, convertView, parent);
			}
		}

		public int GetItemViewType(int position)
		{
			if (getItemViewTypeAction != null) {
				return ConvertToInt (getItemViewTypeAction (position));
			}
			return 0;
		}

		public int GetViewTypeCount()
		{
			if (getViewTypeCountAction != null) {
				return ConvertToInt (getViewTypeCountAction ());
			}
			// With no delegate one view type is reported, since a list always has at least one
			// kind of item view.
			return 1;
		}

		public IItemView GetView(int position, AbstractListView parent)
		{
			if (getViewAction != null) {
				return getViewAction (position, parent);
			}
			return null;
		}

		public bool IsEmpty()
		{
			return GetCount () == 0;
		}
	
		/// <summary>
		/// Convert.ToInt32 accepts any numeric type or numeric string and returns 0 for null.
		/// Doubles round to the nearest even number, so 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		public static int ConvertToInt(object obj)
		{
			return Convert.ToInt32 (obj);
		}

		/// <summary>
		/// 手动刷新所有视图
		/// </summary>
		public void RefreshAllItem()
		{
			Owner.RefreshAllItem ();
		}

		/// <summary>
		/// 手动刷新正在显示的视图
		/// </summary>
		public void RefreshCurrentItem()
		{
			Owner.RefreshCurrentItem ();
		}

		/// <summary>
		/// Always returns null, so the list gets no preloaded items from this adapter.
		/// </summary>
		public List<IItemView> PreloadItem(AbstractListView parent)
		{
			return null;
		}

		#region delegates
		// 数值获取
		public delegate object GetIntegerAction();
		// GetItemViewType
		public delegate object GetItemViewTypeAction(int position);
		// GetView
		public delegate IItemView GetViewAction(int position, AbstractListView parent);
		// ProcessView
		public delegate void ProcessViewAction(int position, IItemView convertView, AbstractListView parent);
		#endregion 
	}
}
