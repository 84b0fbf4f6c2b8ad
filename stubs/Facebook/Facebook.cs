// Stand-in for the Facebook SDK (namespace Facebook): logging, the platform loaders' bases and the platform objects they hand out, none of which reaches Facebook.
using System;
using System.Collections.Generic;

namespace Facebook
{
    public static class Util
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log("Facebook: " + message);
        }

        public static void LogError(string message)
        {
            UnityEngine.Debug.LogError("Facebook: " + message);
        }
    }

    /// <summary>
    /// A platform's Facebook implementation, as handed out by a loader.
    /// </summary>
    public interface IFacebook
    {
    }

    public class AndroidFacebook : IFacebook
    {
    }

    public class IOSFacebook : IFacebook
    {
    }

    public class EditorFacebook : IFacebook
    {
    }

    /// <summary>
    /// Hands out one object of each platform type, made on first request and the same one after
    /// that.
    /// </summary>
    public static class FBComponentFactory
    {
        static readonly Dictionary<Type, object> components = new Dictionary<Type, object>();

        public static T GetComponent<T>() where T : class, new()
        {
            object component;
            if (!components.TryGetValue(typeof(T), out component))
            {
                component = new T();
                components[typeof(T)] = component;
            }
            return (T)component;
        }
    }
}

namespace Facebook.FB
{
    /// <summary>
    /// Base of the loaders whose platform code is built into the game: a subclass names its
    /// implementation through fb.
    /// </summary>
    public abstract class CompiledFacebookLoader
    {
        protected abstract IFacebook fb { get; }
    }

    /// <summary>
    /// Base of the loaders whose platform code would be fetched at run time (web player): a
    /// subclass names the class to load through className.
    /// </summary>
    public abstract class RemoteFacebookLoader
    {
        protected abstract string className { get; }
    }
}

// Imported by the Android loader only.
namespace AOT
{
}
