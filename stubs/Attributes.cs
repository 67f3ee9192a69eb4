// Stands in for the Unity engine: the attributes the scripts carry.
using System;

namespace UnityEngine
{
    /// <summary>Marks a field the scene fills in (the stand-in fills the null ones when the component is added).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Adding the component adds the required type first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
            Type = requiredComponent;
        }

        public Type Type { get; }
    }
}
