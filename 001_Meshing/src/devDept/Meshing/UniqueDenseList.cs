/*
 * Keeps a dense1D list paired with a dictionary from each value to its index counted from begin().
 * insert and push_back append a value only when the dictionary lacks it. index, contains, find and
 * Intersects look values up through the dictionary, with uint.MaxValue meaning the value is
 * absent. ClearAll and CopyFrom reset both parts together. AssignSorted refills the list from a
 * set, sorts it and rebuilds the dictionary one entry at a time.
 */
namespace devDept.Meshing
{
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Collections.Generic;
    
    internal sealed class UniqueDenseList<T0> : devDept.Meshing.dense1D<T0>
        where T0 : new()
    {
        private System.Collections.Generic.Dictionary<T0, uint> indexByValue = new System.Collections.Generic.Dictionary<T0, uint>();

        public UniqueDenseList() : base()
        {
        }

        public UniqueDenseList(uint first, uint last, devDept.Meshing.UniqueDenseList<T0> source) : this()
        {
            var count = (uint)(last - first);
            reserve(count, 1);
            devDept.Meshing.EdgeSorter.copy<T0>(first, last, source, begin(), this);
        }

        /// <summary>
        /// Empties the list and the dictionary together so the two stay in step.
        /// </summary>
        public void ClearAll()
        {
            clear();
            indexByValue.Clear();
        }

        /// <summary>
        /// If the base copy fails, returns false with this list already cleared. Otherwise the
        /// dictionary becomes a new copy of source's, so later inserts here leave source unchanged.
        /// </summary>
        public bool CopyFrom(devDept.Meshing.UniqueDenseList<T0> source)
        {
            ClearAll();
            if (!base.copy(source))
            {
                return false;
            }

            indexByValue = new System.Collections.Generic.Dictionary<T0, uint>(source.indexByValue);
            return true;
        }

        /// <summary>
        /// An empty set gives an empty list and returns true. Since the input is a set, there are
        /// no duplicates to skip.
        /// </summary>
        public bool AssignSorted(System.Collections.Generic.HashSet<uint> values)
        {
            var count = System.Convert.ToUInt32(values.Count);
            ClearAll();
            if (!resize(count))
            {
                return false;
            }

            var position = begin();
            devDept.Meshing.EdgeSorter.copy<T0>(0, (uint)values.Count, values, position, this);
            devDept.Meshing.EdgeSorter.sort<T0>(position, position + count, this);
            var index = 0u;
            while (index < count)
            {
                var item = getAt(position);
                {
                    // A cached dynamic call site invokes a dictionary member named by a resource
                    // string, passing (item, index). The site is built once and kept in a static
                    // field, one per closed T0. item is bound by its runtime type, and the
                    // dictionary and index by their compile-time types.
                    if (UniqueDenseList<T0>.CallSiteCache.invokeSite == null)
                    {
                        UniqueDenseList<T0>.CallSiteCache.invokeSite = CallSite<System.Action<CallSite, System.Collections.Generic.Dictionary<T0, System.UInt32>, System.Object, System.UInt32>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920769492), null, typeof(UniqueDenseList<T0>), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }

                    UniqueDenseList<T0>.CallSiteCache.invokeSite.Target(UniqueDenseList<T0>.CallSiteCache.invokeSite, this.indexByValue, item, index);
                }
                index++;
                position++;
            }

            return true;
        }

        public void insert(T0 value)
        {
            // position is read before appending, so it is the index the value will get. With [a,
            // b], inserting c maps c to 2; inserting a again changes nothing.
            var position = size();
            var entry = new System.Tuple<T0, System.UInt32>(value, position);
            if (!indexByValue.ContainsKey(entry.Item1))
            {
                indexByValue.Add(entry.Item1, entry.Item2);
                base.push_back(value);
            }
        }

        /// <summary>
        /// Hides the base push_back so that appends go through insert. Calls made through a
        /// dense1D-typed reference still reach the base version and bypass the dictionary.
        /// </summary>
        public void push_back(T0 value)
        {
            insert(value);
        }

        public new uint index(T0 value)
        {
            if (indexByValue.ContainsKey(value))
            {
                System.UInt32 found;
                indexByValue.TryGetValue(value, out found);
                return found;
            }

            return uint.MaxValue;
        }

        public bool contains(T0 value)
        {
            return !(index(value) == uint.MaxValue);
        }

        /// <summary>
        /// Returns the position begin() + index, or end() when the value is absent.
        /// </summary>
        public new uint find(T0 value)
        {
            var position = index(value);
            if (position == uint.MaxValue)
            {
                return end();
            }

            return begin() + position;
        }

        /// <summary>
        /// Scans the smaller list and probes the larger one's dictionary, so the cost follows the
        /// smaller size. When the sizes are equal this list is scanned, and if either list is empty
        /// the result is false.
        /// </summary>
        public bool Intersects(devDept.Meshing.UniqueDenseList<T0> other)
        {
            var smaller = this;
            var larger = other;
            if (larger.size() < smaller.size())
            {
                var swap = smaller;
                smaller = larger;
                larger = swap;
            }

            for (uint position = smaller.begin(), last = smaller.end(); position < last; position++)
            {
                if (larger.contains(smaller.getAt(position)))
                {
                    return true;
                }
            }

            return false;
        }

        private static class CallSiteCache
        {
            public static CallSite<System.Action<CallSite, System.Collections.Generic.Dictionary<T0, System.UInt32>, System.Object, System.UInt32>> invokeSite;
        }
    }
}
