using System.Collections.Generic;

namespace UguiExtensions
{
    /// <summary>
    /// What a list view asks of its data: how many items, the view type of each, a new view for a
    /// position, and filling a (new or reused) view with a position's data.
    /// </summary>
    public interface IAdapter
    {
        int GetCount();
        int GetItemViewType(int position);
        IItemView GetView(int position, AbstractListView parent);
        void ProcessView(int position, IItemView convertView, AbstractListView parent);
        // Views made ahead of time, ready for reuse; null when there are none.
        List<IItemView> PreloadItem(AbstractListView parent);
    }
}
