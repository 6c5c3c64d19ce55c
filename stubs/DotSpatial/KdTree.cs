// Stand-in for DotSpatial's k-d tree: keys with their values, exact search and the n nearest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DotSpatial.Topology.KDTree
{
    public class KdTree
    {
        private readonly int dimensions;
        private readonly List<double[]> keys = new List<double[]>();
        private readonly List<object> values = new List<object>();
        private readonly Dictionary<double[], object> exact = new Dictionary<double[], object>(new KeyComparer());
        private int[] order = new int[0];

        public KdTree(int dimensions)
        {
            this.dimensions = dimensions;
        }

        /// <summary>
        /// Stores a copy of key, so the caller may reuse its array. A key already present throws.
        /// </summary>
        public void Insert(double[] key, object value)
        {
            // For a key already present this stub throws ArgumentException and never checks the
            // key's length; DotSpatial throws its KeyDuplicateException and KeySizeException.
            var copy = (double[])key.Clone();
            if (exact.ContainsKey(copy)) throw new ArgumentException("Key already in the tree.");
            exact.Add(copy, value);
            keys.Add(copy);
            values.Add(value);
        }

        public object Search(double[] key)
        {
            object value;
            return exact.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// The n stored values nearest to key, nearest first.
        /// </summary>
        public object[] Nearest(double[] key, int n)
        {
            if (order.Length != keys.Count)
            {
                order = Enumerable.Range(0, keys.Count).ToArray();
                Build(0, order.Length, 0);
            }
            var best = new Heap(Math.Min(n, keys.Count));
            Search(key, 0, order.Length, 0, best);
            Array.Sort(best.Distances, best.Indices, 0, best.Count);
            return best.Indices.Take(best.Count).Select(i => values[i]).ToArray();
        }

        // A balanced tree held in order: each range's median splits it on axis depth % dimensions.
        private void Build(int lo, int hi, int depth)
        {
            if (hi - lo < 2) return;
            int axis = depth % dimensions;
            Array.Sort(order, lo, hi - lo, Comparer<int>.Create((a, b) => keys[a][axis].CompareTo(keys[b][axis])));
            int mid = (lo + hi) / 2;
            Build(lo, mid, depth + 1);
            Build(mid + 1, hi, depth + 1);
        }

        private void Search(double[] key, int lo, int hi, int depth, Heap best)
        {
            if (lo >= hi || best.Capacity == 0) return;
            int mid = (lo + hi) / 2;
            double[] split = keys[order[mid]];
            double distance = 0;
            for (int d = 0; d < dimensions; d++) distance += (key[d] - split[d]) * (key[d] - split[d]);
            best.Offer(distance, order[mid]);
            double diff = key[depth % dimensions] - split[depth % dimensions];
            if (diff < 0) Search(key, lo, mid, depth + 1, best);
            else Search(key, mid + 1, hi, depth + 1, best);
            if (best.Count < best.Capacity || diff * diff < best.Distances[0])
            {
                if (diff < 0) Search(key, mid + 1, hi, depth + 1, best);
                else Search(key, lo, mid, depth + 1, best);
            }
        }

        // The nearest found so far, farthest on top.
        private class Heap
        {
            public readonly double[] Distances;
            public readonly int[] Indices;
            public readonly int Capacity;
            public int Count;

            public Heap(int capacity)
            {
                Capacity = capacity;
                Distances = new double[capacity];
                Indices = new int[capacity];
            }

            public void Offer(double distance, int index)
            {
                int i;
                if (Count < Capacity)
                {
                    for (i = Count++; i > 0 && Distances[(i - 1) / 2] < distance; i = (i - 1) / 2) Set(i, (i - 1) / 2);
                }
                else if (distance < Distances[0])
                {
                    i = 0;
                    while (true)
                    {
                        int child = 2 * i + 1;
                        if (child >= Count) break;
                        if (child + 1 < Count && Distances[child + 1] > Distances[child]) child++;
                        if (Distances[child] <= distance) break;
                        Set(i, child);
                        i = child;
                    }
                }
                else return;
                Distances[i] = distance;
                Indices[i] = index;
            }

            private void Set(int to, int from)
            {
                Distances[to] = Distances[from];
                Indices[to] = Indices[from];
            }
        }

        private class KeyComparer : IEqualityComparer<double[]>
        {
            public bool Equals(double[] a, double[] b)
            {
                return a.SequenceEqual(b);
            }

            public int GetHashCode(double[] key)
            {
                return key.Aggregate(17, (hash, v) => hash * 31 + v.GetHashCode());
            }
        }
    }
}
