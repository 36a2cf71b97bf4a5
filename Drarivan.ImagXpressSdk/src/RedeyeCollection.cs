/*
 * Keeps an ordered list of RedeyeRectangle items on top of CollectionBase, with typed accessors
 * and range-checked removal. OnValidate rejects anything whose exact type is not RedeyeRectangle,
 * which also covers items added through the untyped IList path. A rectangle ID is simply its
 * current position: GetRedeyeRectangle and RemoveRectangle index the list directly, so IDs shift
 * down after a removal. Dispose and Clear both empty the list by removing items one at a time from
 * the end.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Drarivan.ImagXpressSdk;
namespace Drarivan.ImagXpressSdk
{

	/// <summary>
	/// A typed collection of <code>RedeyeRectangle</code>s. Knows how to add one and get
	/// one.
	/// </summary>
	public class RedeyeCollection : CollectionBase, IDisposable
	{
        /// <summary>
        /// Set on the first Dispose call, so later calls remove nothing.
        /// </summary>
        private Boolean disposed;
		/// <summary>
		/// Constructor for a RedeyeCollection
		/// </summary>
		public RedeyeCollection()
		{
		}

		/// <summary>
		/// Add the rectangle to the collection
		/// </summary>
		/// <param name="rectangleItem">the rectangle to add</param>
		/// <returns>the index of the item that was added</returns>
		public int Add(RedeyeRectangle rectangleItem)
		{
			// List.Add runs OnValidate, so a non-RedeyeRectangle throws before it is stored; the
			// return value is the new item's zero-based position.
			return (List.Add(rectangleItem));
		}

		/// <summary>
		/// Gets the Drarivan.ImagXpressSdk.RedeyeRectangle for a given index.
		/// <para>example: Rectangle r = RedeyeRectangleCollection[2];</para>
		/// </summary>
		/// <param name="index">The index of the RedeyeRectangle</param>
		/// <returns>The Drarivan.ImagXpressSdk.RedeyeRectangle object at the given index</returns>
		public RedeyeRectangle this[int index]
		{    
			get 
			{
				// The valid range is 0 to Count-1, so on an empty collection every index throws
				// ArgumentOutOfRangeException.
				if ((index > (Count-1)) || (index < 0))
				{
					throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentUICulture, "Bad Rectangle index: {0}" , index));										
				}
				return (RedeyeRectangle)List[index];
			}
			set 
			{
				if ((index > (Count-1)) || (index < 0))
				{
					throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentUICulture, "Bad index: {0}" , index));										
				}
				List[index] = value;
			}
		}

		/// <summary>      
		/// Get the rectangle with the given <see cref="RedeyeRectangle.RectangleID"/>
		/// </summary>
		/// <param name="rectangleID">The <see cref="RedeyeRectangle.RectangleID"/> of the RedeyeRectangle</param>
		/// <returns>A RedeyeRectangle</returns>
		public RedeyeRectangle GetRedeyeRectangle(int rectangleID)
		{	
			// The ID is used as a list position; e.g. after the item at 0 is removed, the item
			// that was ID 1 is returned for ID 0.
			if ((rectangleID > (Count-1)) || (rectangleID < 0))
			{
				throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentUICulture, "Bad Rectangle rectangleID: {0}" , rectangleID));								
			}
			return (RedeyeRectangle)List[rectangleID];
		}
        
		/// <summary>
		/// Removes a RedeyeRectangle from the collection
		/// </summary>
		/// <param name="rectangleID">The <see cref="RedeyeRectangle.RectangleID"/> of the RedeyeRectangle</param>
		public void RemoveRectangle(int rectangleID)
		{
			if ((rectangleID > (Count-1)) || (rectangleID < 0))
			{
				throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentUICulture, "Bad Rectangle rectangleID: {0}" , rectangleID));												
			}
			List.RemoveAt(rectangleID);
		}


		/// <summary>
		/// Removes a rectangle from the collection.
		/// </summary>
		/// <param name="index">The index of the RedeyeRectangle</param>
		public void RemoveAt(int index)
		{
			if ((index > (Count-1)) || (index < 0))
			{
				throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentUICulture, "Bad Rectangle index: {0}" , index));											
			}
			List.RemoveAt(index);

		}

		/// <summary>
		/// Remove all rectangles from the Collection
		/// </summary>
		/// <remarks>
		/// Using the Clear() method will remove all of the 
		/// RedeyeRectangles from the collection.
		/// </remarks>
		public new void Clear()
		{
			int cnt = Count;
			switch (cnt)
			{
                case 1:
                    RemoveAt(0);
                    break;
                case 0:
                    break;
                default:
                    // Removes from the last index down so each index is still valid when used;
                    // e.g. with 3 items it removes 2, then 1, then 0.
                    for (int i = cnt ; i > 0 ; i--) RemoveAt(i-1);
                    break;
			}
			// By this point the list is already empty, so the base clear has nothing left to
			// remove.
			base.Clear();
		}


		/// <summary>
		/// Inserts a RedeyeRectangle to the specified index in the collection
		/// </summary>
		/// <param name="index">The index where the RedeyeRectangle should be inserted</param>
		/// <param name="rectangleItem">The <see cref="RedeyeRectangle"/> to be inserted</param>
		public void Insert(int index, RedeyeRectangle rectangleItem)
		{
			int count = Count;
			// Positions up to the current end are accepted (an index equal to Count appends); an index
			// above Count leaves the collection unchanged, and List.Insert rejects a negative index.
			if(index <= count)
			{
				List.Insert(index, rectangleItem);
			}

		}

		/// <summary>
		/// Removes a specific RedeyeRectangle from the collection
		/// </summary>
		/// <param name="rectangleItem">The <see cref="RedeyeRectangle"/> to remove</param>
		public void Remove(RedeyeRectangle rectangleItem)
		{
            int i;
            int count = Count; 
			for (i=0; i < count; i++)
			{
				// Matches with the == operator, and only the first matching position is removed.
				if (this[i] == rectangleItem)
				{
					break;
				}
			}
			// i equals count when nothing matched, so a rectangle not in the list is ignored
			// without an exception.
			if (i < count)
			{
				RemoveAt(i);
			}
		}

		/// <summary>
		/// Determines whether a particular RedeyeRectangle exists in the collection
		/// </summary>
		/// <param name="rectangleItem">The <see cref="RedeyeRectangle"/> to find</param>
		/// <returns>boolean value indicating whether the RedeyeRectangle exists</returns>
		public bool Contains(RedeyeRectangle rectangleItem)
		{
			for (int i=0; i < Count; i++)
			{
				if (this[i] == rectangleItem)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies the elements of the collection into an array.
		/// </summary>
		/// <param name="array">Array to copy the rectangles into</param>
		/// <param name="index">index at which to copy the rectangles into in the destination <see cref="Array">array</see></param>
		public void CopyTo(RedeyeRectangle[] array, int index) 
		{
			List.CopyTo(array, index);
		}  

		/// <summary>
		/// Copmutes the index of a specific item in the collection
		/// </summary>
		/// <param name="value">Item to search for</param>
		/// <returns></returns>
		public int IndexOf(RedeyeRectangle value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// We override this so unlike other collection classes in this assembly, we cannot
		/// add an arbitrary object like a string or Wmf or null ... we can add a rectangle only.
		/// </summary>
		/// <param name="value">The object being added . .Must be a <see cref="RedeyeRectangle"/>, 
		/// else throws an (<seealso href="ArgumentException">ArgumentException</seealso>)</param>
		protected override void OnValidate(Object value)
		{
			ResourceManager x = new ResourceManager("en-US",Assembly.GetExecutingAssembly());
			// Compares exact types, so types derived from RedeyeRectangle are rejected as well.
			if (value.GetType() != typeof(RedeyeRectangle))
			{
				throw new ArgumentException(x.GetString("BadrectangleIDValue", CultureInfo.CurrentUICulture), "value");
			}
        }

        /// <summary>
        /// Call this method to do proper cleanup on this object.
        /// </summary>
        public
        void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        private
        void Dispose(Boolean disposing)
        {
            // Items are removed only on the first disposing call, and the flag is set either way.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Counts down so each RemoveAt uses an index that still exists.
                    for (int i = Count - 1; i >= 0; i--)
                        RemoveAt(i);
                }
            }
            this.disposed = true;
        }
	}
}
