/*
 * Orders types by an ordinal comparison of their assembly-qualified names, giving a
 * culture-independent sort; null types sort first, and non-Type objects passed to the untyped
 * overload are treated as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class TypeComparer : IComparer<Type>, IComparer
    {
        public static readonly TypeComparer Default = new TypeComparer();

        public int Compare(object x, object y)
        {
            return Compare(x as Type, y as Type);
        }

        public int Compare(Type x, Type y)
        {
            return String.CompareOrdinal(
                x != null ? x.AssemblyQualifiedName : null,
                y != null ? y.AssemblyQualifiedName : null);
        }
    }
}
