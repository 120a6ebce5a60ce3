using System;
namespace evnerel.fusion
{
	
	/// <summary> Improved list of lists based on a list structure to avoid GC resource competition. Hence, it
	/// may be a more light-weight solution for non-sparse data representations. 
	/// 
	/// 
	/// </summary>
	
	
	public class LinkedBlocks
	{
		/// <summary> First element of each blocks
		/// </summary>
		private int[] Bfirst;
		
		
		/// <summary> Block size
		/// </summary>
		private int[] Bsize;
		
		
		/// <summary> Keeps those blocks which are alive
		/// </summary>
		private LinkedInts Blocks;
		
		
		/// <summary> Data container structure
		/// </summary>
		private LinkedInts Ints;
		
		
		/// <summary> Constructs a new emtpy LinkedBlocks structure with capacity
		/// of 128
		/// </summary>
		public LinkedBlocks()
			:this(0)
		{
		}
		
		
		/// <param name="n">Initial capacity
		/// 
		/// </param>
		/// <summary> 
		/// Constructs a new emtpy LinkedBlocks structure
		/// </summary>
		public LinkedBlocks(int n)
		{
			// LinkedInts falls back to 128 when given n <= 0, which is how the default constructor
			// gets its capacity of 128.
			Ints = new LinkedInts(n);
			// Bsize and Bfirst are indexed by block key, so they must stay at least as long as the
			// capacity of Blocks.
			Blocks = new LinkedInts(128);
			Bsize = new int[128];
			Bfirst = new int[128];
		}
		
		
		/// <summary> Copy constructor
		/// </summary>
		
		public LinkedBlocks(LinkedBlocks other)
		{
			Ints = new LinkedInts(other.Ints);
			Blocks = new LinkedInts(other.Blocks);
			Bsize = Utils.Tools.Arraycopy(other.Bsize);
			Bfirst = Utils.Tools.Arraycopy(other.Bfirst);
		}
		
		
		/// <summary> Frees a block
		/// 
		/// </summary>
		/// <param name="bkey">Block identifier
		/// 
		/// </param>
		
		public virtual void  Free(int bkey)
		{
			// A freed block is marked with size -1, so freeing it twice fails this assert.
			// Debug.Assert only checks in debug builds.
			System.Diagnostics.Debug.Assert(Bsize[bkey] >= 0);
			int first = Bfirst[bkey];
			// Blocks of size 0 own no ints, so there is nothing to release.
			if (Bsize[bkey] > 0)
				Ints.Free(first, Bsize[bkey]);
			// The -1 markers let a freed key be told apart from a live block of size 0.
			Bsize[bkey] = - 1;
			Bfirst[bkey] = - 1;
			Blocks.Free(bkey, 1);
		}
		
		
		/// <summary> Allocates a block.
		/// 
		/// </summary>
		/// <param name="size">Size of the new block.
		/// 
		/// </param>
		
		public virtual int Alloc(int size)
		{
			// A block of size 0 gets first = -1 and takes no elements from Ints.
			int first = (size > 0)?Ints.Alloc(size):- 1;
			int blk = Blocks.Alloc();
			
			// Allocating the key may have grown Blocks, so the parallel arrays are enlarged before
			// blk is written.
			if (Blocks.Capacity() > Bsize.Length)
			{
				int[] tmpBsize = new int[Blocks.Capacity()];
				int[] tmpBfirst = new int[Blocks.Capacity()];
				
				Utils.Tools.Arraycopy(Bsize, 0, tmpBsize, 0, Bsize.Length);
				Utils.Tools.Arraycopy(Bfirst, 0, tmpBfirst, 0, Bfirst.Length);
				
				Bsize = tmpBsize;
				Bfirst = tmpBfirst;
			}
			Bfirst[blk] = first;
			Bsize[blk] = size;
			
			return blk;
		}
		
		
		/// <summary> Get the maximum of the block's elements
		/// 
		/// </summary>
		/// <param name="bkey">Block identifier
		/// </param>
		/// <returns> Maximum element
		/// 
		/// </returns>
		public virtual int Maxidx(int bkey)
		{
			// This reads the index chain starting at the block's first element.
			return Ints.Maxidx(Bfirst[bkey], Bsize[bkey]);
		}
		
		
		/// <summary> Copies the block into an array
		/// 
		/// </summary>
		/// <param name="bkey">Block identifier
		/// </param>
		/// <param name="target">Target array
		/// </param>
		/// <param name="offset">Index of first target position
		/// 
		/// </param>
		
		public virtual void  Get(int bkey, int[] target, int offset)
		{
			Ints.Get(Bfirst[bkey], Bsize[bkey], target, offset);
		}
		
		
		/// <returns> Number of blocks, including released ones
		/// 
		/// </returns>
		public virtual int Numblocks()
		{
			// Reports the array length, which counts freed keys and never-used slots as well as
			// live blocks.
			return Bsize.Length;
		}
		
		
		/// <param name="bkey">Block identifier
		/// </param>
		/// <returns> Block size
		/// 
		/// </returns>
		public virtual int Blocksize(int bkey)
		{
			return Bsize[bkey];
		}
		
		
		/// <returns> Current capacity
		/// 
		/// </returns>
		public virtual int Capacity()
		{
			return Ints.Capacity();
		}
		
		
		/// <returns> True if it did not fail. For debugging only
		/// 
		/// </returns>
		public virtual bool Validate()
		{
			
			return Ints.Validate() && Blocks.Validate();
		}
	}
}
