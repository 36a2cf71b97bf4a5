/*
 * Moves a device-independent bitmap (HDIB) between the image objects of the SDK assemblies. An image object
 * takes part through two private methods that this helper expects and calls by name: ToHdib(mode) gives its
 * bitmap as an HDIB and FromHdib(hdib, mode) takes one. Each assembly compiles its own copy of this file, so
 * the mode is passed as the number of the enum member below.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Drarivan.HdibMethods
{
    internal static class HdibMethods
    {
        /// <summary>Modes of the private FromHdib(IntPtr, mode): hDib copies the bitmap, hDibOwn takes it over.</summary>
        internal enum ExpectedPrivateFromHdibMethods
        {
            hDib = 0,
            hDibOwn = 1
        }

        /// <summary>Modes of the private ToHdib(mode): hDibFlip hands the bitmap over, hDibRelease gives a copy.</summary>
        internal enum ExpectedPrivateToHdibMethods
        {
            hDibFlip = 0,
            hDibRelease = 1
        }

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Applies a function to the bitmap of target: an HDIB as it is, an image object by handing its bitmap
        /// over and taking it back afterwards.
        /// </summary>
        internal static T ApplyTo<T>(Func<IntPtr, T> function, object target)
        {
            if (target is IntPtr)
                return function((IntPtr)target);
            IntPtr hdib = ToHdib(target, ExpectedPrivateToHdibMethods.hDibFlip);
            try
            {
                return function(hdib);
            }
            finally
            {
                FromHdib(target, hdib, ExpectedPrivateFromHdibMethods.hDibOwn);
            }
        }

        /// <summary>Copies the bitmap of source into destination; source keeps its own.</summary>
        internal static void CopyTo(object source, object destination)
        {
            IntPtr hdib = ToHdib(source, ExpectedPrivateToHdibMethods.hDibRelease);
            FromHdib(destination, hdib, ExpectedPrivateFromHdibMethods.hDibOwn);
        }

        /// <summary>Hands the bitmap of source over to destination.</summary>
        internal static void TransferTo(object source, object destination)
        {
            IntPtr hdib = ToHdib(source, ExpectedPrivateToHdibMethods.hDibFlip);
            FromHdib(destination, hdib, ExpectedPrivateFromHdibMethods.hDibOwn);
        }

        private static IntPtr ToHdib(object image, ExpectedPrivateToHdibMethods mode)
        {
            MethodInfo method = Expected(image, "ToHdib", 1);
            return (IntPtr)Invoke(method, image, Enum.ToObject(method.GetParameters()[0].ParameterType, (int)mode));
        }

        private static void FromHdib(object image, IntPtr hdib, ExpectedPrivateFromHdibMethods mode)
        {
            MethodInfo method = Expected(image, "FromHdib", 2);
            Invoke(method, image, hdib, Enum.ToObject(method.GetParameters()[1].ParameterType, (int)mode));
        }

        private static MethodInfo Expected(object image, string name, int parameterCount)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            foreach (MethodInfo method in image.GetType().GetMethods(Private))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == name && parameters.Length == parameterCount && parameters[parameterCount - 1].ParameterType.IsEnum)
                    return method;
            }
            throw new ArgumentException("Not an HDIB or an image object: " + image.GetType().FullName, "image");
        }

        private static object Invoke(MethodInfo method, object image, params object[] arguments)
        {
            try
            {
                return method.Invoke(image, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
