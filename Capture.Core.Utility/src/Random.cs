using System.Collections.Generic;

namespace Capture.Core.Utility
{
    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// One item of the list, each as likely as the others (an item listed twice, twice as likely); default for an empty list.
        /// </summary>
        public static T GetRandom<T>(List<T> items)
        {
            if (items.Count == 0)
                return default(T);
            lock (Generator)
            {
                return items[Generator.Next(items.Count)];
            }
        }
    }
}
