using System;
using ApiGenerator.Contracts.Objects;

namespace Capture.Core.Utility
{
    public static class Logic
    {
        /// <summary>
        /// The new value of a property that is being set: the update where one is given, else the current value. An empty
        /// or blank string is no update.
        /// </summary>
        public static T SetHelper<T>(this T current, T update)
        {
            var text = update as string;
            return update == null || (text != null && string.IsNullOrWhiteSpace(text)) ? current : update;
        }

        public static T SetHelper<T>(this T current, T? update) where T : struct
        {
            return update ?? current;
        }

        public static string SetHelper(this string current, ApiParameter<string> update)
        {
            return current.SetHelper(update.GetApiParameterValue());
        }

        public static int SetHelper(this int current, ApiParameter<int> update)
        {
            return update.GetApiParameterValue(current);
        }

        /// <summary>
        /// True where no id is given (null or 0), so that a search does not filter by it.
        /// </summary>
        public static bool IntNullZero(this int? value)
        {
            return value.GetValueOrDefault() == 0;
        }

        public static void ThrowIfReadonly(bool readOnly)
        {
            if (readOnly)
                throw new InvalidOperationException("The object is read-only and cannot be changed.");
        }
    }
}
