namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// A dictionary whose every member takes a lock, so that several threads can share it.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys</typeparam>
    /// <typeparam name="TValue">The type of the values</typeparam>
    public class ThreadSafeDictionary<TKey, TValue>
    {
        /// <summary>
        /// The entries, guarded by a lock on this field.
        /// </summary>
        private readonly Dictionary<TKey, TValue> dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeDictionary{TKey, TValue}" /> class.
        /// </summary>
        public ThreadSafeDictionary()
        {
            this.dictionary = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        public int Count
        {
            get
            {
                lock (this.dictionary)
                {
                    return this.dictionary.Count;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of a key; setting adds the key or replaces its value.
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>The value of the key</returns>
        public TValue this[TKey key]
        {
            get
            {
                lock (this.dictionary)
                {
                    return this.dictionary[key];
                }
            }

            set
            {
                lock (this.dictionary)
                {
                    this.dictionary[key] = value;
                }
            }
        }

        /// <summary>
        /// Adds an entry; throws when the key is there already.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        public void Add(TKey key, TValue value)
        {
            lock (this.dictionary)
            {
                this.dictionary.Add(key, value);
            }
        }

        /// <summary>
        /// Adds an entry unless the key is there already.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <returns>True if the entry was added; false if the key was there.</returns>
        public bool TryAdd(TKey key, TValue value)
        {
            lock (this.dictionary)
            {
                return this.dictionary.TryAdd(key, value);
            }
        }

        /// <summary>
        /// Gets the value of a key.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value, or the default when the key is not there</param>
        /// <returns>True if the key was found.</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (this.dictionary)
            {
                return this.dictionary.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// Removes the entry of a key.
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>True if the entry was removed.</returns>
        public bool Remove(TKey key)
        {
            lock (this.dictionary)
            {
                return this.dictionary.Remove(key);
            }
        }
    }
}
