/*
 * Holds a reflected member, its type, and a flag marking it as a field.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
