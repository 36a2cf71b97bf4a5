/*
 * Keeps an image's metadata tags as a list in which Add, NewAdd and the indexer setter allow at
 * most one entry per tag number and tag level. Every change path sets the internal Dirty flag, and
 * IsDirty also reports a change when any stored tag has IsTagModified set, so other code can tell
 * whether tags must be written back. OnValidate, which CollectionBase runs on inserts and sets,
 * admits only ImageXTag objects. Dispose empties the list once, under a lock, and the finalizer
 * calls Dispose if the caller never did.
 */
using System;
using System.Data;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for tag collection objects.
    /// </summary>
    public class ImageXTagCollection : System.Collections.CollectionBase, IDisposable
    {
        /// <summary>
        /// Set once Dispose has run; it is checked under lockThis, so the list is emptied only the
        /// first time.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Raised by every add, set and remove; Clear(bool) can overwrite it afterwards.
        /// </summary>
        private bool _dirty;
        private object lockThis = new object();

        /// <summary>
        /// Initializes ImageXTagCollection instance.
        /// </summary>
        public ImageXTagCollection()
        {

        }
        /// <summary>
        /// Initializes ImageXTagCollection instance using tag collection object.
        /// </summary>
        /// <param name="copytag">ImageXTagCollection object to copy.</param>
        public ImageXTagCollection(ImageXTagCollection copytag)
        {
            // A null source gives an empty collection. Otherwise each tag is appended through
            // List.Add, which skips the duplicate check in Add and leaves Dirty false.
            if(copytag != null)
            {
                foreach(ImageXTag tag in copytag)
                    List.Add(tag);
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~ImageXTagCollection()
        {
            Dispose();
        }

        internal bool Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }

        internal bool IsDirty
        {
            get
            {
                // When Dirty is false, the loop stops at the first tag with IsTagModified; an
                // unchanged collection therefore scans every tag and returns false.
                bool b = Dirty; 
                if(!b) 
                {
                    foreach(ImageXTag tag in this.List)
                    {
                        b = tag.IsTagModified;
                        if(b) break;
                    }
                }
                return b;
            }
    
        }

        /// <summary>
        /// Adds a new ImageXTag to the ImageXTagCollection.
        /// This is the preferred way of adding tags.
        /// </summary>
        /// <param name="tag">The item to add to the collection.</param>
        public int Add(ImageXTag tag)
        {
            ImageXTag oldtag = null;
            // Duplicates are matched on both TagNumber and TagLevel, so a tag with the same number
            // at a different level is kept alongside the new one.
            oldtag = this.GetTagInternal(tag.TagNumber, tag.TagLevel);

            // An existing entry is removed and the new tag is flagged IsTagModified. The
            // replacement is appended at the end, so it does not take the old entry's position.
            if (oldtag != null)
            {
                this.Remove(oldtag);
                tag.IsTagModified = true;
            }
            Dirty = true;
            return this.List.Add(tag);
        }

        /// <summary>
        /// Same replace-then-append logic as Add, offered as an internal entry point.
        /// </summary>
        internal int NewAdd(ImageXTag tag)
        {
            ImageXTag oldtag = null;
            oldtag = this.GetTagInternal(tag.TagNumber, tag.TagLevel);

            if (oldtag != null)
            {
                this.Remove(oldtag);
                tag.IsTagModified = true;
            }
            Dirty = true;
            return this.List.Add(tag);
        }

        /// <summary>
        /// Gets or sets an ImageXTag object in a collection at a specified index.
        /// </summary>
        /// <param name="index">The index value of the item to get or set.</param>
        public ImageXTag this[int index]
        {
            get
            {
                // Valid indexes run from 0 through Count-1, so on an empty collection every index
                // throws.
                if (index > (this.Count - 1) || (index < 0))
                {
                    string t;
                    t = String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                        "Bad index: {0}", index);
                    throw new System.ArgumentOutOfRangeException(t);
                }
                ImageXTag tmp = (ImageXTag)List[index];
                return tmp;
            }

            set
            {
                ImageXTag item = null;
                if (index > (this.Count - 1) || (index < 0))
                {
                    string t;
                    t = String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                            "Bad index: {0}", index);
                    throw new System.ArgumentOutOfRangeException(t);
                }

                // Any tag already holding the same number and level is removed before the new one
                // is stored at index, and the new one is flagged IsTagModified.
                item = this.GetTagInternal(value.TagNumber, value.TagLevel);
                int pos = index;
                if (item != null)
                {
                    int old = List.IndexOf(item);
                    if (old != index)
                    {
                        Remove(item);
                        if (old < index) pos--;
                    }
                    value.IsTagModified = true;
                }
                Dirty = true;
                List[pos] = value;

            }
        }

        /// <summary>
        /// Gets tag information.
        /// </summary>
        /// <param name="TagNumber">An Integer specifying the tag number.</param>
        /// <param name="level">An Integer specifying the tag level.</param>
        public ImageXTag GetTag(int TagNumber, byte level)
        {
            // Searches in list order and returns the first tag whose number and level both match.
            // An empty collection, or no match, is reported to ErrorHandler as ErrorTagNotFound.
            ImageXTag tmp = null;
            if (this.Count == 0)
            {
                ErrorHandler.HandleError(typeof(ImageX), Result.ErrorTagNotFound);
            }
            for (int i = 0; i < this.Count; i++)
            {
                tmp = (ImageXTag)List[i];
                if (tmp.TagNumber == TagNumber && tmp.TagLevel == level)
                {
                    return tmp;
                }
            }
            ErrorHandler.HandleError(typeof(ImageX), Result.ErrorTagNotFound);
            return tmp;
        }

        internal ImageXTag GetTagInternal(int TagNumber, byte level)
        {
            // Same search as GetTag, but it returns null instead of reporting an error, which lets
            // Add and NewAdd test quietly for an existing entry.
            bool bFound = false;
            ImageXTag tmp = null;
            if (this.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < this.Count; i++)
            {
                tmp = (ImageXTag)List[i];
                if (tmp.TagNumber == TagNumber && tmp.TagLevel == level)
                {
                    bFound = true;
                    break;
                }
            }
            if (bFound)
                return tmp;
            return null;
        }
        /// <summary>
        /// Removes tag information on an item in a collection.
        /// </summary>
        /// <param name="TagNumber">An Integer specifying the tag number.</param>
        /// <param name="level">An Integer specifying the tag level.</param>
        public void RemoveTag(int TagNumber, byte level)
        {
            ImageXTag tmp;
            // Removes only the first match and returns. When nothing matches, ErrorTagNotFound
            // goes to ErrorHandler and neither the list nor Dirty changes.
            for (int i = 0; i < this.Count; i++)
            {
                tmp = (ImageXTag)List[i];
                if (tmp.TagNumber == TagNumber && tmp.TagLevel == level)
                {
                    Dirty = true;
                    List.RemoveAt(i);
                    return;
                }
            }
            ErrorHandler.HandleError(typeof(ImageX), Result.ErrorTagNotFound);
        }

        /// <summary>
        /// Removes tag information on an item in a collection based on
        /// a specified index.
        /// </summary>
        /// <param name="index">An Integer specifying the tag index.</param>
        public void RemoveAt(int index)
        {
            // Same range check as the indexer, so an index of Count or -1 throws before anything
            // is removed.
            if (index > (this.Count - 1) || (index < 0))
            {
                string t;
                t = String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                        "Bad index: {0}", index);
                throw new System.ArgumentOutOfRangeException(t);
            }
            Dirty = true;
            List.RemoveAt(index);
        }

        /// <summary>
        /// Removes all objects from the tag collection.
        /// </summary>
        public void Clear()
        {
            int j = this.Count;
            int i;
            switch (j)
            {
                case 0: break;
                case 1:
                    RemoveAt(0);
                    break;
                default:
                    // Removes from the last index down so the indexes still to be removed stay
                    // valid; with 3 tags it removes at 2, then 1, then 0, and each RemoveAt marks
                    // Dirty.
                    for (i = j; i > 0; i--)
                    {
                        RemoveAt(i - 1);
                    }
                    break;
            }
            Dirty = true;
            // The list is already empty at this point, so the base clear runs on no items.
            base.Clear();
        }

        /// <summary>
        /// Clears the list, then overwrites Dirty with the given value, so passing false leaves an
        /// empty collection whose Dirty flag reports no change.
        /// </summary>
        internal void Clear(bool bDirty)
        {
            Clear();
            Dirty = bDirty;
        }

        /// <summary>
        /// Inserts an element into the ImageXTagCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which an object should be inserted.</param>
        /// <param name="tag">The ImageXTag to insert.</param>
        public void Insert(int index, ImageXTag tag)
        {

            int cnt = this.Count;
            // Only an index below Count is accepted; any other index leaves the list unchanged and
            // does not set Dirty.
            if (index < cnt)
            {
                Dirty = true;
                List.Insert(index, tag);
            }
        }

        /// <summary>
        /// Removes an ImageXTag object from the collection.
        /// </summary>
        /// <param name="tag">The tag to remove.</param>
        public void Remove(ImageXTag tag)
        {
            int i;
            int cnt = this.Count;
            // Compares with the == operator through the checked indexer and stops at the first
            // match; a tag that is not found leaves the list and Dirty unchanged.
            for (i = 0; i < cnt; i++)
            {
                if (this[i] == tag)
                    break;
            }
            if (i < cnt)
            {
                Dirty = true;
                RemoveAt(i);
            }
        }

        /// <summary>
        /// Determines whether an element is in the ImageXTagCollection.
        /// </summary>
        /// <param name="tag">The tag to locate in the collection.</param>
        public bool Contains(ImageXTag tag)
        {
            int i;
            int cnt = this.Count;
            for (i = 0; i < cnt; i++)
            {
                // Uses the same == comparison as Remove, and returns false at once for an empty
                // collection.
                if (this[i] == tag)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Copies the entire ImageXTagCollection to a compatible one-dimensional 
        /// TagCollection array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements 
        /// copied from ImageXTagCollection. The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(ImageXTag[] array, int index)
        {
            // Delegates to the underlying list, so array must have room for Count items starting
            // at index.
            List.CopyTo(array, index);
        }
        /// <summary>
        /// Searches for the specified ImageXTag and returns the zero-based index of 
        /// the first occurrence within the entire ImageXTagCollection.
        /// </summary>
        /// <param name="value">The ImageXTag to locate in the ImageXTagCollection.</param>
        /// <returns></returns>
        public int IndexOf(ImageXTag value)
        {
            // Returns -1 when the tag is not in the list.
            return List.IndexOf(value);
        }
        protected override void OnValidate(object value)
        {
            System.Resources.ResourceManager rm =
                   new System.Resources.ResourceManager("en-US", System.Reflection.Assembly.GetExecutingAssembly());

            // Uses an exact type match, so an object of a type derived from ImageXTag is rejected
            // along with any unrelated type.
            if (value.GetType() != typeof(ImageXTag))
            {
                throw new ArgumentException
                    (rm.GetString("BadTagValue", System.Globalization.CultureInfo.CurrentUICulture), "value");
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the object.
        /// </summary>     
        public void Dispose()
        {
            // Finalization is suppressed first, so the finalizer will not call Dispose again for
            // this object.
            System.GC.SuppressFinalize(this);
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            int i;
            lock (lockThis)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        // Removes from the end through RemoveAt, which marks Dirty for each
                        // removal.
                        for (i = this.Count - 1; i >= 0; i--)
                        {
                            RemoveAt(i);
                        }
                    }
                    this.disposed = true;
                }
            }
        }
        #endregion
    }    
}
