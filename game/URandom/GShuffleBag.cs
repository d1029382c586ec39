/*
 * Implements a generic shuffle bag. Items are stored with repeat counts in a growable object
 * array. next draws without replacement by swapping a random undrawn element past a cursor that
 * shrinks the undrawn region. When the region runs out the cursor resets to the full size, and
 * adding items also resets it, starting a fresh round.
 */
using System;

namespace URandom
{
	/// <summary>
	/// This class implements a shuffle bag.  Items are drawn out randomly, then all the
	/// items are put back in and redrawn.  This can be used for non biased gameplay randomization.
	/// </summary>
	public class GShuffleBag<E> 
	{
		private System.Random gen;
		private int capacity;
		private object[] data;
		private int size;
		/// <summary>
		/// Index of the last undrawn entry: entries after it were drawn this round, and -1 means
		/// nothing has been added yet.
		/// </summary>
		private int cursor = -1;

		/// <summary>
		/// Constructs an empty shuffle bag with capacity of 10 using a new random 
		/// number generator.
		/// </summary>
		public GShuffleBag() : this(10, new System.Random()) { }
        /// <summary>
        /// Constructs an empty shuffle bag with capacity of 10 using the specified random 
        /// number generator.
        /// </summary>
        public GShuffleBag(System.Random gen) : this(10, gen) { }
        /// <summary>
        /// Constructs an empty shuffle bag with the specified capacity and using a
        /// new random number generator.
        /// </summary>
        public GShuffleBag(int capacity) : this(capacity, new System.Random()) { }
        /// <summary>
        /// Constructs an empty shuffle bag with the specified capacity and using the
        /// specified random number generator.
        /// </summary>
        public GShuffleBag(int capacity, System.Random gen)
		{
			if (capacity < 0)
			{
                throw new System.ArgumentOutOfRangeException("Illegal Capacity: " + capacity);
			}
			this.capacity = capacity;
			this.gen = gen;
			data = new object[capacity];
		}
		/// <summary>
		/// Adds an item to this shuffle bag.
		/// </summary>
		public void add(E e) 
		{ 
			add(e, 1); 
		}
		/// <summary>
		/// Adds multiple items to this shuffle bag.
		/// </summary>
		public void add(E e, int quantity) 
		{
			if (quantity > 0) 
			{
				int oldSize = size;
				size = size + quantity;
				if (size > capacity) 
				{
					// Grows by half plus one, jumping straight to the new size if that is still
					// short. For example, capacity 10 holding 5 plus 8 more gives size 13 and
					// capacity 16.
					capacity = capacity * 3 / 2 + 1;
					if (size > capacity)
					{
						capacity = size;
					}
					object[] old = data;
					data = new object[capacity];
                    System.Array.Copy(old, 0, data, 0, (size - quantity));
				}
				for (int i = 0; i < quantity; i++) 
				{
					data[oldSize + i] = e;
					
				}
				// Reset our marker to the highest marker possible, so that next()
				// will 'correctly' update the array
				cursor = size - 1;
			} else 
			{
                throw new System.ArgumentOutOfRangeException("quantity < 1");
			}

		}
		/// <summary>
		/// Returns the next available element from this shuffle bag.  If this shufflebag is empty,
		/// returns the first element in the array which is most likely 'null'.
		/// </summary>
		public E next() 
		{
			// When only slot 0 is left undrawn it is returned directly and the cursor resets,
			// beginning a new round. With 3 items, the first two draws are random and the third is
			// whatever remains in slot 0.
			if (cursor < 1) {
				//return a null or 'default' value
				cursor = size - 1;
				return (E)data[0];
			}

			// System.Random.Next(n) returns 0 to n - 1, so any undrawn slot may be picked, and
			// swapping it to the cursor position keeps it out of the rest of the round.
			int index = gen.Next(cursor + 1);
			E result = (E)data[index];
			data[index] = data[cursor];
			data[cursor] = result;
			cursor--;
			return result;
		}
		/// <summary>
		///  Reallocates the capacity to be equal to the size
		/// </summary>
		public void trimToSize()
		{
			// Only shrinks, and the cursor needs no change since it never exceeds size - 1.
			if (size < capacity)
			{
				object[] old = data;
				data = new object[size];
				System.Array.Copy(old, 0, data, 0, size);
				capacity = size;
			}
		}
		/// <summary>
		/// Gets the current capacity of this shuffle bag.
		/// </summary>
		public int getCapacity() 
		{
			return capacity;
		}
		/// <summary>
		/// Gets the current size
		/// </summary>
		public int getSize() 
		{
			return size;
		}
	}
}
