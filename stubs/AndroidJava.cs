// Stand-in for Unity's Java bridge. Instead of JNI, each Java class is played by the C# class in
// stubs/ whose full name is the Java class name, found by reflection. Every call is printed with
// its arguments through Debug.Log, as Java's text shows them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly Type type;
        private readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            Debug.Log("AndroidJava: new " + className + JavaText(args));
            target = Activator.CreateInstance(type, Unwrap(args));
        }

        protected static Type FindClass(string className)
        {
            return typeof(AndroidJavaObject).Assembly.GetType(className, true);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(target, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(target, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose()
        {
        }

        private object Invoke(object obj, string methodName, object[] args)
        {
            Debug.Log("AndroidJava: " + type.FullName + "." + methodName + JavaText(args));
            if (methodName == "toString")
            {
                return JavaText(obj);
            }
            // Takes the first public method with that name and argument count, ignoring argument
            // types, where Unity resolves a JNI signature; a missing method throws
            // InvalidOperationException here, unlike Unity's AndroidJavaException.
            MethodInfo method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(obj, Unwrap(args));
        }

        // A result asked for as AndroidJavaObject comes back wrapped.
        private static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && value != null)
            {
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }

        private static object[] Unwrap(object[] args)
        {
            return args.Select(arg => arg is AndroidJavaObject ajo ? ajo.target : arg).ToArray();
        }

        private static string JavaText(object[] args)
        {
            return "(" + string.Join(", ", args.Select(JavaText)) + ")";
        }

        private static string JavaText(object value)
        {
            if (value is AndroidJavaObject ajo)
            {
                value = ajo.target;
            }
            if (value is bool b)
            {
                return b ? "true" : "false";
            }
            return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
        }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Always 0 here, with nothing attached; Unity attaches the thread to the Java VM.
        /// </summary>
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }
}
