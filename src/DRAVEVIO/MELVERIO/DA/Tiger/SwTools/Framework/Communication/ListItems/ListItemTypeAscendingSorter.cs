/*
 * Orders list items with files before directories, and items of the same kind by name through
 * culture-sensitive string.Compare.
 */
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems
{
    public class ListItemTypeAscendingSorter : IComparer<IListItem>
    {
        public int Compare(IListItem x, IListItem y)
        {
            if (x is Directory && y is File)
            {
                return 1;
            }
            else if (x is File && y is Directory)
            {
                return -1;
            }
            else
            {
                // Also reached when either item is neither File nor Directory. A null item throws
                // here, because the is-checks treat null as a non-match.
                return string.Compare(x.Name, y.Name);
            }
        }
    }
}
