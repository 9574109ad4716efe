/*
 * Reflection helpers that find types by name or by base type. Each one scans every type in every
 * assembly loaded into the current AppDomain. Name comparisons ignore case by lowercasing both
 * sides. Each call walks all loaded types, so results reflect whichever assemblies are loaded when
 * it runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LorvaTor.Edition
{
    public class TypeUtils
    {
        /// <summary>
        /// Find conccrete type extending T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<Type> GetTypesByName<T>(string name = null)
        {
            Type type = typeof(T);
            if (name != null)
            {
                name = name.ToLower();
            }

            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type _type in assembly.GetTypes())
                {
                    // Keeps types assignable to T, which includes classes and interfaces deriving
                    // from it, abstract or not, and excludes T itself.
                    if (!type.IsAssignableFrom(_type) || _type.Equals(type))
                    {
                        continue;
                    }

                    // A null name returns every match; otherwise the lowercased name must equal
                    // the short Name or the FullName.
                    if (name == null || _type.Name.ToLower() == name || _type.FullName.ToLower() == name)
                    {
                        types.Add(_type);
                    }
                }
            }
            return types;
        }

        /// <summary>
        /// Find type with full name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Type GetTypeByName(string name)
        {
            // Type.GetType resolves assembly-qualified names, or types in the calling assembly or
            // core library, with case-sensitive matching. Only when it returns null does the
            // case-insensitive scan below run, and that scan returns the first FullName match.
            Type type = Type.GetType(name);
            if (type != null)
            {
                return type;
            }

            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type _type in assembly.GetTypes())
                {
                    if (_type.FullName.ToLower() == name.ToLower())
                    {
                        return _type;
                    }
                }
            }
            return null;
        }

        #region Find Type search functions

        public static List<Type> FindTypesContaining<T>(string search)
        {
            Type type = typeof(T);

            search = search.ToLower();

            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type _type in assembly.GetTypes())
                {
                    // Unlike GetTypesByName, this check does not exclude T itself.
                    if (!type.IsAssignableFrom(_type))
                    {
                        continue;
                    }

                    // An exact FullName match discards any partial matches found so far and is
                    // returned alone. Searching "a.foo" over A.FooBar and then A.Foo first
                    // collects A.FooBar, then returns only A.Foo.
                    if (_type.FullName.ToLower().Equals(search))
                    {
                        types.Clear();
                        types.Add(_type);
                        return types;
                    }
                    else if (_type.FullName.ToLower().Contains(search))
                    {
                        types.Add(_type);
                    }

                }
            }
            return types;
        }
        #endregion Find Type search functions
    }
}
