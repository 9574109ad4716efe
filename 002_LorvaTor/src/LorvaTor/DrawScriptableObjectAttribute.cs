/*
 * Field attribute carrying an element type. The constructor keeps the type only when it derives
 * from ScriptableObject; otherwise ElementType stays null.
 */
using System;
using UnityEngine;
namespace LorvaTor
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public sealed class DrawScriptableObjectAttribute : PropertyAttribute
    {
        public DrawScriptableObjectAttribute(Type aElementType)
        {
            if (aElementType.IsSubclassOf(typeof(ScriptableObject)))
            {
                ElementType = aElementType;
            }
        }

        public Type ElementType { get; private set; }
    }
}
