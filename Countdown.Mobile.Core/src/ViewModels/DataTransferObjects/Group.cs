/*
 * A titled, enumerable list of items, such as one section of a grouped list. Enumerating a group
 * walks its Items list.
 */
namespace Countdown.Mobile.Core.ViewModels.DataTransferObjects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class Group<T> : IEnumerable<T>
    {
        /// <summary>
        /// Title stays null here, and items can still be added through Items.
        /// </summary>
        public Group()
        {
            Items = new List<T>();
        }

        public Group(string name, IEnumerable<T> items)
        {
            Title = name;
            // The items are copied into a new list, so later changes to the source sequence do not
            // show up in the group.
            Items = new List<T>(items);
        }

        public string Title { get; }

        public IList<T> Items { get; }

        public bool HasItems => Items.Count > 0;

        /// <summary>
        /// Items are compared by reference, so two groups built from the same sequence are unequal,
        /// because each keeps its own list.
        /// </summary>
        protected bool Equals(Group<T> other) =>  string.Equals(Title, other.Title) && object.Equals(Items, other.Items);

        public override bool Equals(object obj)
        {
            var other = obj as Group<T>;

            if (other == null)
            {
                return false;
            }
            
            return Equals(other);
        }

        /// <summary>
        /// If Title is null its part of the hash is 0; Items is never null after either
        /// constructor.
        /// </summary>
        public override int GetHashCode() => ((Title?.GetHashCode() ?? 0) * 397) ^ (Items?.GetHashCode() ?? 0);

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }
}
