/*
 * Holds a compiled reference to the Akavache SQLite blob cache type, inside a static constructor
 * that always throws.
 */
using System;

namespace SYBEZO.SELTETIA.DayLocker
{
    [Preserve]
    public static class LinkerPreserve
    {
        static LinkerPreserve()
        {
            // Any first access to LinkerPreserve raises this exception, which carries the cache
            // type's full name.
            throw new Exception(typeof(Akavache.Sqlite3.SQLitePersistentBlobCache).FullName);
        }
    }

    public class PreserveAttribute : Attribute
    {
        public PreserveAttribute(){ }
    }
}
