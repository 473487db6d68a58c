using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MovieInfoDownloader.Tests
{
    // Reaches the forms' private controls and handlers, as their own code does.
    static class FormsHelper
    {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, ALL).GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, ALL).Invoke(obj, args);
        }
    }
}
