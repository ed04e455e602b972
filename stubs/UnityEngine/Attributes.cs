// Stand-in for the Unity engine (UnityEngine): the attributes the scripts carry. Part of stubs/, see README.md.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type[] Types { get; }
        public RequireComponent(Type requiredComponent) { Types = new[] { requiredComponent }; }
    }
}

namespace UnityEngine.Serialization
{
    // Only imported (src/LineCustomization/LineCustomizationController.cs); a namespace needs one type to exist in C#.
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Internal
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class DefaultValueAttribute : Attribute
    {
        public DefaultValueAttribute(string value) { }
    }
}
