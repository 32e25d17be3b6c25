/*
 * Sorts an ObservableCollection in place by moving items into sorted order, so bound views see
 * Move notifications rather than a reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SyreRio.Extensions.Extensions
{
    public static class ObservableCollectionExtension
    {
        public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
        {
            var sortableList = new List<T>(collection);
            sortableList.Sort(comparison);

            for (int i = 0; i < sortableList.Count; i++)
            {
                // For [3,1,2]: moves 1 to index 0, then 2 to index 1.
                collection.Move(collection.Skip(i).ToList().IndexOf(sortableList[i]) + i, i);
            }
        }
    }
}
