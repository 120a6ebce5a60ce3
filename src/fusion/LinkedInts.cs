using System;
namespace evnerel.fusion
{
	
	/// <summary> This structure is a flexible integer sequence container which
	/// provides constant time Alloc() a and Free() operations
	/// despite the sequences are of variable length. Further, this
	/// structure tends to achieve fast locality in forward
	/// order.
	/// 
	/// 
	/// </summary>
	public class LinkedInts
	{
		
		/// <summary> Idx of next element
		/// </summary>
		private int[] Next;
		
		
		/// <summary> Idx of prev element
		/// </summary>
		private int[] Prev;
		
		
		/// <summary> Constructs a LinkedInts structure with the
		/// initial capacity provided.
		/// 
		/// </summary>
		/// <param name="cap_">Amount of elements
		/// 
		/// </param>
		
		public LinkedInts(int cap_)
		{
			// A capacity of zero or less becomes 128, so the arrays are never empty.
			int cap = (cap_ > 0)?cap_:128;
			Next = new int[cap];
			Prev = new int[cap];
			
			First_used = - 1;
			First_free = 0;
			Last_free = cap - 1;
			
			// Initially every index is free, chained 0 -> 1 -> ... -> cap-1 in both directions.
			for (int i = 1,
			 n = cap; i < n; ++i)
			{
				Prev[i] = i - 1;
				Next[i - 1] = i;
			}
			Prev[0] = - 1;
			Next[cap - 1] = - 1;
			Nfree = cap;
		}
		
		
		/// <summary> Constructs a LinkedInts structure with initial default
		/// capacity.
		/// 
		/// </summary>
		public LinkedInts()
			:this(128)
		{
		}
		
		
		/// <summary> Copy constructor
		/// 
		/// </summary>
		
		public LinkedInts(LinkedInts other)
		{
			Next = Utils.Tools.Arraycopy(other.Next);
			Prev = Utils.Tools.Arraycopy(other.Prev);
			First_used = other.First_used;
			First_free = other.First_free;
			Last_free = other.Last_free;
			Nfree = other.Nfree;
		}
		
		
		/// <summary> Frees a preallocated block in O(1)
		/// 
		/// </summary>
		/// <param name="num">Number of elements to be released.
		/// </param>
		/// <param name="i">  Pointer to the first element of the block to be
		/// released.
		/// 
		/// </param>
		
		public virtual void  Free(int i, int num)
		{
			// find the tail
			int head = i;
			
			// Reaching the tail takes num-1 steps along Next.
			int tail = head;
			for (int pi = 0; pi < num - 1; ++pi)
				tail = Next[tail];
			
			// `prev' will point to the element of the list
			// just before our block.
			int prev = Prev[head];
			
			// `after' will point to the element just after our block.
			int after = Next[tail];
			
			// Splices the block out of whichever list currently holds it by linking its neighbours
			// to each other.
			if (prev >= 0)
				Next[prev] = after;
			else
				First_used = after;
			
			if (after >= 0)
				Prev[after] = prev;
			
			// set head's backward pointer to null
			Prev[head] = - 1;
			
			// The freed block is pushed onto the front of the free list as a whole chain.
			Next[tail] = First_free;
			
			if (First_free >= 0)
				Prev[First_free] = tail;
			else
				Last_free = tail;
			
			// New free
			First_free = head;
			
			Nfree += num;
		}
		
		
		/// <returns> The index of a preallocated element
		/// 
		/// </returns>
		public virtual int Alloc()
		{
			return Allocblock(1);
		}
		
		
		/// <summary> Allocates block
		/// 
		/// </summary>
		/// <param name="n">Size of the block to be allocated.
		/// </param>
		/// <returns> Index of the first element of the block
		/// 
		/// </returns>
		
		public virtual int Alloc(int n)
		{
			return Allocblock(n);
		}

        public virtual void  Alloc(int num, int[] target, int offset)
        {
            // A block's elements need not be adjacent, so they are listed by following Next from
            // the head.
            int p = Allocblock(num);
            for (int k = 0; k < num; ++k)
            {
                target[k + offset] = p;
                p = Next[p];
            }
        }
		
		
		/// <summary> Copies a block into preallocated numeric array
		/// 
		/// </summary>
		/// <param name="i">     Index to the first block item.
		/// </param>
		/// <param name="num">   Size of the block.
		/// </param>
		/// <param name="target">Numeric target array.
		/// </param>
		/// <param name="offset">Position to paste the first item.
		/// 
		/// </param>

        public virtual void  Get(int i, int num, int[] target, int offset)
        {
            int p = i;
            for (int k = 0; k < num; ++k)
            {
                // The indices themselves are the payload; a block is the sequence of slots in its
                // chain.
                target[k + offset] = p;
                p = Next[p];
            }
        }
		
		
		/// <summary> Extracts the maximum element of this sequence
		/// 
		/// </summary>
		/// <param name="i">  Pointer to the first element.
		/// </param>
		/// <param name="num">Number of elements.
		/// </param>
		/// <returns> Maximum value.
		/// 
		/// </returns>
		
		public virtual int Maxidx(int i, int num)
		{
			// Returns the highest slot index in the chain. With num <= 1 this is i itself.
			int max = i;
			int p = i;
			for (int k = 1; k < num; ++k)
			{
				p = Next[p];
				if (max < p)
					max = p;
			}
			return max;
		}
		
		
		/// <summary> Allocates a block
		/// 
		/// </summary>
		/// <param name="num">Pointer to the first element free block which has
		/// size at least num. If such block is missing, LinkedBlocks
		/// will increase the capacity in a convenient manner.
		/// 
		/// </param>
		
		private int Allocblock(int num)
		{
			int cap = Next.Length;
			
			// Ensure that free is big enough
			if (Nfree < num)
			{
				// Growth is at least the current capacity, so the capacity at least doubles.
				// Example: cap 128, Nfree 10, num 300 gives afft 290 and a new capacity of 418;
				// with num 20, afft is raised to 128 and the new capacity is 256.
				int afft = num - Nfree;
				if (afft < cap) afft = cap;
				Recap(afft + cap);
			}
			
			// Allocate
			
			int head = First_free;
			int tail = head;
			for (int k = 0,
			 n = num - 1; k < n; ++k)
				tail = Next[tail];
			
			// Detaches the first num free slots; the rest of the free list starts after tail.
			First_free = Next[tail];
			
			if (First_free < 0)
				Last_free = - 1;
			else
				Prev[First_free] = - 1;
			// now, First_free points to the head of the
			// new linked free list
			
			Next[tail] = First_used;
			// Now first_used links the new used list
			
			if (First_used >= 0)
				Prev[First_used] = tail;
			
			// The new block becomes the head of the used list.
			First_used = head;
			
			Nfree -= num;
			
			return head;
		}
		
		
		/// <param name="ncap">New capacity.The old free range is merged into
		/// the new free block. If new capacity is less than the
		/// old one, then this method does nothing.
		/// 
		/// </param>
		/// <summary> Changes capacity
		/// 
		/// </summary>
		
		private void  Recap(int ncap)
		{
			int oncap = Next.Length;
			if (ncap > oncap)
			{
				Next = CommonTools.Resize(Next, ncap);
				
				Prev = CommonTools.Resize(Prev, ncap);
				
				// New slots are chained in order and appended after Last_free, so the free list
				// stays a single run.
				for (int i = oncap,
				 n = ncap - 1; i < n; ++i)
				{
					Next[i] = i + 1;
					Prev[i + 1] = i;
				}
				Next[ncap - 1] = - 1;
				Prev[oncap] = Last_free;
				
				if (Last_free < 0)
					First_free = oncap;
				else
					Next[Last_free] = oncap;
				
				Last_free = ncap - 1;
				Nfree += ncap - oncap;
			}
		}
		
		
		/// <returns> Current capacity
		/// 
		/// </returns>
		public virtual int Capacity()
		{
			return Next.Length;
		}
		
		
		/// <summary> Checks if structure is consistent.
		/// 
		/// For debugging only
		/// 
		/// 
		/// </summary>
		public virtual bool Validate()
		{
			// Every index must appear exactly once across the used and free lists. The free count
			// must match when walking both forward and backward; any mismatch throws
			// UnexpectedError.
			bool[] bg = new bool[this.Next.Length];
			
			int i = First_used;
			while (i >= 0)
			{
				bg[i] = true;
				i = Next[i];
				if (i >= 0 && bg[i])
                    throw new evnerel.fusion.UnexpectedError("used list/next is inconsistent");
			}
			
			// Checking next pointers
			
			i = First_free;
			int nf = 0;
			while (i >= 0)
			{
				nf++;
				bg[i] = true;
				i = Next[i];
				if (i >= 0 && bg[i])
					throw new evnerel.fusion.UnexpectedError("free list/next is inconsistent");
				
			}
			
			if (nf != Nfree)
				throw new evnerel.fusion.UnexpectedError("free next list did not contain nfree elements");
			
			for (int k = 0,
			 n = bg.Length; k < n; ++k)
				if (!bg[k])
					throw new evnerel.fusion.UnexpectedError("elements missing from used+free list");
			
			// Clears the marks before the backward walk of the free list.
			for (int k = 0,
			 n = bg.Length; k < n; ++k)
				bg[k] = false;
			
			i = Last_free;
			int pf = 0;
			while (i >= 0)
			{
				pf++;
				bg[i] = true;
				i = Prev[i];
				if (i >= 0 && bg[i])
					throw new evnerel.fusion.UnexpectedError("prev list is inconsistent");
			}
			
			if (pf != Nfree)
				throw new evnerel.fusion.UnexpectedError("free prev list did not contain nfree elements");
			
			return true;
		}
		
		/// <summary> The list starts here
		/// </summary>
		private int First_used;
		
		
		/// <summary> Start of free elements list
		/// </summary>
		private int First_free;
		
		
		/// <summary> End of free elements list
		/// </summary>
		private int Last_free;
		
		
		/// <summary> Amount of free elements
		/// </summary>
		private int Nfree;
		
		
	}
}
