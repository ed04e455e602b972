// Stand-in for Unity's Android Java bridge: prints each call and returns the type's default, unless the
// stand-in of the Java side (stubs/AndroidJavaSide) answers it. Part of stubs/, see README.md.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// A Java object there is no Java for: each call prints [AndroidJava] name.method(args) and returns the default of T;
    /// an AndroidJavaObject asked for is a new one named after the call, so that chained calls keep printing.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal string javaName;

        internal AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            Print("new " + className + "(" + Format(args) + ")");
        }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            string call = CallName(methodName, args);
            Print(call);
            if (AndroidJavaSide.JavaSide.Answer(javaName, methodName, args, typeof(T), out object answer)) return (T)answer;
            return Result<T>(call);
        }

        public void CallStatic(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            string field = javaName + "." + fieldName;
            Print(field);
            return Result<T>(field);
        }

        public void Dispose() { }

        string CallName(string methodName, object[] args) { return javaName + "." + methodName + "(" + Format(args) + ")"; }

        static void Print(string call) { Console.WriteLine("[AndroidJava] " + call); }

        static T Result<T>(string name)
        {
            if (typeof(T) == typeof(object)) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject { javaName = name };
            return default(T);
        }

        static string Format(object[] args)
        {
            return args == null ? "null" : string.Join(", ", args.Select(Format));
        }

        static string Format(object arg)
        {
            if (arg == null) return "null";
            if (arg is string s) return "\"" + s + "\"";
            if (arg is bool b) return b ? "true" : "false";
            if (arg is AndroidJavaObject o) return o.javaName;
            if (arg is Delegate d) return d.GetType().Name;
            if (arg is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return arg.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { javaName = className; }
    }
}
