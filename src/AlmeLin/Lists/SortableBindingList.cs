/*
 * Gives a BindingList in-place sorting, so a bound grid can sort on a column. ApplySortCore
 * reorders the underlying list by the values a PropertyDescriptor reads, then records the sort
 * state that the Core properties report back to the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlmeLin.Lists
{
    /// <summary>
    /// A BindingList that a bound grid can sort by any property of T.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_isSorted;
        private ListSortDirection m_sortDirection;
        private PropertyDescriptor m_sortProperty;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return m_isSorted; } }
        protected override ListSortDirection SortDirectionCore { get { return m_sortDirection; } }
        protected override PropertyDescriptor SortPropertyCore { get { return m_sortProperty; } }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // The class declares no constructor, so the base builds its own List<T> and this cast
            // holds.
            List<T> items = (List<T>)Items;
            // Values are compared through Comparer<object>.Default, so they need IComparable;
            // descending order just swaps the arguments.
            Comparison<T> ascending = (a, b) => Comparer<object>.Default.Compare(property.GetValue(a), property.GetValue(b));
            items.Sort(direction == ListSortDirection.Ascending ? ascending : (a, b) => ascending(b, a));
            m_sortProperty = property;
            m_sortDirection = direction;
            m_isSorted = true;
            // A Reset tells bound controls to reread the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the sort state is forgotten; the items keep their current order.
            m_isSorted = false;
            m_sortProperty = null;
        }
    }
}
