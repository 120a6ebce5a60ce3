using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{

    /// <summary>
    /// Tools for working with shape dimensions. A shape is an integer vector that defines sizes of all dimensions of a Variable or Constraint.
    /// Index tuple is a vector indicating index along all dimension of a given variable. For each index tuple *idx* and shape *shp* we have =len(idx)==len(shp)= and =0&lt;=idx[i]&lt;shp[i]= for all 0&lt;=i&lt;len(idx).
    /// </summary>
    public class Set
    {
        public Set()
        {
        }

        /// <summary>
        /// Get the size of specified.
        /// </summary>
        /// <param name="shape">Shape defining the set.</param>
        /// <returns>Size of the set.</returns>
        public static Int64 Size(Int32[] shape)
        {
            // Computed in Int64 so large shapes do not overflow. The empty scalar shape gives 1.
            Int64 size = 1;
            for (int i = 0, n = shape.Length; i < n; ++i)
            {
                size *= shape[i];
            }

            return size;
        }

        /// <summary>
        /// Tests if a two sets are the same. Two numeric sets are “the same” if they contain exactly the same elements.
        /// </summary>
        /// <param name="s1">First set.</param>
        /// <param name="s2">Another set.</param>
        /// <returns>Whether the sets are equal.</returns>
        public static bool Match(Int32[] s1, Int32[] s2)
        {
            // Compares shapes element by element in order, not as unordered sets; [2,3] and [3,2]
            // do not match.
            if (s1.Length != s2.Length)
            {
                return false;
            }

            for (Int32 i = 0, n = s1.Length; i < n; ++i)
            {
                if (s1[i] != s2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// For a given set shape, computes the linear index from a given index tuple.
        /// </summary>
        /// <param name="shape">Shape of the set.</param>
        /// <param name="key">The index tuple to conver.</param>
        /// <returns>Linear index.</returns>
        public static Int64 Linearidx(Int32[] shape, Int32[] key)
        {
            // This is a row-major index: key[0] is the most significant digit, and shape[0] is
            // never used. For shape [2,3,4] and key [1,2,3], the index is (1*3+2)*4+3 = 23.
            Int64 idx = key[0];
            for (int i = 1, n = key.Length; i < n; ++i)
            {
                idx = idx * shape[i] + key[i];
            }

            return idx;
        }

        /// <summary>
        /// For a given set shape, converts a linear index to an index tuple.
        /// </summary>
        /// <param name="shape">Shape of the set.</param>
        /// <param name="idx">The linear index to convert.</param>
        /// <returns>Index tuple.</returns>
        public static Int32[] Idxtokey(Int32[] shape, Int64 idx)
        {
            Int32[] key = new Int32[shape.Length];
            Idxtokey(shape, idx, key);
            return key;
        }

        /// <summary>
        /// For a given set shape, converts a linear index to an index tuple.
        /// </summary>
        /// <param name="shape">Shape of the set.</param>
        /// <param name="idx">The linear index to convert.</param>
        /// <param name="dest">Array to write the index into</param>
        public static void Idxtokey(Int32[] shape, Int64 idx, Int32[] dest)
        {
            // For a scalar shape nothing is written to dest.
            int nd = shape.Length;
            if (nd > 0)
            {
                Int64 x = idx;
                for (int i = 0, n = nd - 1; i < n; ++i)
                {
                    // Peels off digits from the last dimension inward. The remainder goes into
                    // dest[0] unbounded, so idx is not range-checked. For shape [2,3,4] and idx
                    // 23, the key is [1,2,3].
                    dest[nd - i - 1] = (Int32)(x % shape[nd - i - 1]);
                    x /= shape[nd - i - 1];
                }
                dest[0] = (Int32)x;
            }
        }

        /// <summary>
        /// Get textual representation of the given linear index.
        /// </summary>
        /// <param name="shape">Shape of the given set.</param>
        /// <param name="key">Linear index of an element in the set.</param>
        /// <returns>A comma-separated string containing all indexes.</returns>
        public static String IndexToString(Int32[] shape, Int64 key)
        {
            int nd = shape.Length;
            StringBuffer sb = new StringBuffer();

            if (nd == 0)
            {
                // A scalar has only one element, so key is ignored.
                return "0";
            }
            else if (nd == 1)
            {
                // A one-dimensional key is written through the double overload of the buffer.
                return sb.A((double)key).ToString();
            }
            else
            {
                // Uses the same row-major decomposition as Idxtokey, then joins the digits with
                // commas. For shape [3,4] and key 7, the text is "1,3".
                Int64 x = key;
                Int32[] si = new Int32[nd];
                for (int i = 1; i < nd; ++i)
                {
                    si[nd - i] = (Int32)(x % shape[nd - i]);
                    x /= shape[nd - i];
                }
                si[0] = (Int32)x;
                sb.A(si[0]);
                for (int i = 1; i < nd; ++i)
                {
                    sb.A(",").A(si[i]);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Get textual representation of the given linear index.
        /// </summary>
        /// <param name="key">An index tuple.</param>
        /// <returns>A comma-separated string containing all indexes.</returns>
        public static String KeyToString(Int32[] key)
        {
            StringBuffer sb = new StringBuffer();
            // Reads key[0] unconditionally, so an empty key is not accepted.
            sb.A(key[0]);
            for (Int32 i = 1, n = key.Length; i < n; ++i)
            {
                sb.A(",").A(key[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// For a given set shape, converts a linear index to an index tuple.
        /// </summary>
        /// <param name="shape">Shape of the set.</param>
        /// <param name="key">The linear index to convert.</param>
        /// <param name="res">Index tuple output. A list to be filled with the index.</param>
        public static void IndexToKey(Int32[] shape, Int64 key, Int32[] res)
        {
            int nd = shape.Length;
            // For one dimension the linear index is the tuple, narrowed to Int32.
            if (nd == 1)
            {
                res[0] = (Int32)key;
                return;
            }
            else
            {
                Int64 x = key;
                for (int i = 1, n = nd; i < n; ++i)
                {
                    res[nd - i] = (Int32)(x % shape[nd - i]);
                    x /= shape[nd - i];
                }
                res[0] = (Int32)x;
            }
        }

        /// <summary>
        /// Computes the size of each sub-dimension. It is used to translate between linear indexes and index tuples.
        /// </summary>
        /// <param name="shape">Shape of the set.</param>
        /// <returns>List of integers defining stride of each dimension.</returns>
        public static Int64[] Strides(Int32[] shape)
        {
            int nd = shape.Length;
            Int64[] strides = new Int64[nd];
            // Writes strides[nd-1] unconditionally, so a scalar shape with nd 0 is not handled.
            // For shape [2,3,4] the result is [12,4,1].
            strides[nd - 1] = 1;
            for (int i = 1, n = nd; i < n; ++i)
            {
                strides[nd - i - 1] = strides[nd - i] * shape[nd - i];
            }

            return strides;
        }

        /// <summary>
        /// Create a new set as a concatenation of two sets.
        /// </summary>
        /// <param name="set1">First set to combine.</param>
        /// <param name="set2">Second set to combine.</param>
        /// <returns>Concatenation of *set1* and *set2*.</returns>
        public static Int32[] Make(Int32[] set1, Int32[] set2)
        {
            // Dimensions of set1 come first, then those of set2. For example, [2] with [3,4] gives
            // [2,3,4].
            int[] shp = new int[set1.Length + set2.Length];
            for (int i = 0, n = set1.Length; i < n; ++i) shp[i] = set1[i];
            for (int i = 0, n = set2.Length; i < n; ++i) shp[set1.Length + i] = set2[i];

            return shp;
        }

        /// <summary>
        /// Make a set from a list of integers.
        /// </summary>
        /// <param name="sizes">List to turn into a set.</param>
        /// <returns>Set containing integers in the list</returns>
        public static Int32[] Make(Int32[] sizes)
        {
            // Returns a copy, so later changes to sizes do not affect the shape.
            Int32[] result = new Int32[sizes.Length];
            for (int i = 0, n = sizes.Length; i < n; ++i)
            {
                result[i] = sizes[i];
            }
            return result;
        }


        /// <summary>
        /// Creates a new shape from a triple.
        /// </summary>
        /// <param name="s1">First dimension of the set. Must be non-negative.</param>
        /// <param name="s2">Second dimension of the set. Must be non-negative.</param>
        /// <param name="s3">Third dimension of the set. Must be non-negative.</param>
        /// <returns>Shape with the specified properties.</returns>
        public static Int32[] Make(Int32 s1, Int32 s2, Int32 s3)
        {
            return new Int32[] { s1, s2, s3 };
        }


        /// <summary>
        /// Creates a new shape from two sizes.
        /// </summary>
        /// <param name="s1">First dimension of the set. Must be non-negative.</param>
        /// <param name="s2">Second dimension of the set. Must be non-negative.</param>
        /// <returns>Shape with the specified properties.</returns>
        public static Int32[] Make(Int32 s1, Int32 s2)
        {
            return new Int32[] { s1, s2 };
        }

        /// <summary>
        /// Creates a 1-dimensional shape with specified size.
        /// </summary>
        /// <param name="sz">Size of the only dimension. Must be nonnegative.</param>
        /// <returns>Shape with the specified properties.</returns>
        public static Int32[] Make(Int32 sz)
        {
            return new Int32[] { sz };
        }

        /// <summary>
        /// Creates the shape of a scalar.
        /// </summary>
        /// <returns>Empty shape.</returns>
        public static Int32[] Scalar()
        {
            return new Int32[0];
        }

        /// <summary>
        /// Creates a 1-dimensional shape with one element per name.
        /// </summary>
        /// <param name="names">Names of the elements.</param>
        /// <returns>Shape with the specified properties.</returns>
        public static Int32[] Make(String[] names)
        {
            // Only the number of names matters; the names themselves are not kept.
            return new Int32[] { names.Length };
        }

    }
}
