namespace SYRALIO
{
    using System;
    using System.Collections;

    /// <summary>
    /// The Info/JobInfo bag of an object or panel: a Hashtable whose Set adds a key or
    /// overwrites its value.
    /// </summary>
    public partial class HashtableEx : Hashtable
    {
        public HashtableEx() { }

        /// <summary>Adds key with value, or replaces the value when key is already there.</summary>
        public void Set(string key, object value)
        {
            this[key] = value;
        }

        /// <summary>A new bag with the same keys and values (the values themselves are shared).</summary>
        public new HashtableEx Clone()
        {
            HashtableEx copy = new HashtableEx();
            foreach (DictionaryEntry entry in this) copy[entry.Key] = entry.Value;
            return copy;
        }
    }
}
