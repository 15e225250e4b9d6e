/*
 * Orders list items with directories before files, the reverse of the ascending sorter's kind
 * order.
 */
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems
{
    public class ListItemTypeDescendingSorter : IComparer<IListItem>
    {
        public int Compare(IListItem x, IListItem y)
        {
            if (x is Directory && y is File)
            {
                return -1;
            }
            else if (x is File && y is Directory)
            {
                return 1;
            }
            else
            {
                // Only the kind order flips. Two files named "b" and "a" still come out as "a",
                // "b".
                return string.Compare(x.Name, y.Name);
            }
        }
    }
}
