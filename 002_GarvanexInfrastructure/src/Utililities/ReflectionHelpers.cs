/*
 * Reflection helpers that locate properties and read or write their values, either from lambda
 * expressions checked at run time or from dotted path strings resolved one segment at a time. The
 * expression-based methods share GetPropertyInfo, which rejects anything but a property access.
 * The getter and setter factories build delegates that call the accessor MethodInfo through
 * reflection on every use. Path-based reading recurses on the first dot, while writing resolves
 * the owner of the last segment first. The file also covers delegate signatures, the assembly
 * directory and resource lookup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Garvanex.Infrastructure.Utililities
{
    public static class ReflectionHelpers
    {
        public static T CreateDelegate<T>(this MethodInfo method)
            where T : class
        {
            return Delegate.CreateDelegate(typeof(T), method) as T;
        }

        public static Type[] GetDelegateParameterTypes(Type type)
        {
            // Delegate types derive directly from MulticastDelegate, so this check rejects
            // ordinary classes; the parameter list is read from the Invoke method every delegate
            // type declares.
            if (type.BaseType != typeof(MulticastDelegate)) throw new ApplicationException("Not a delegate.");

            MethodInfo invoke = type.GetMethod("Invoke");
            if (invoke == null) throw new ApplicationException("Not a delegate.");

            ParameterInfo[] parameters = invoke.GetParameters();
            Type[] result = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                result[i] = parameters[i].ParameterType;

            return result;
        }

        public static string GetDirectoryName(this Assembly assembly)
        {
            return Path.GetDirectoryName(assembly.Location);
        }

        /// <summary>
        ///     プロパティのGetterデリゲートを生成します。
        /// </summary>
        /// <typeparam name="TObject"> プロパティの所有オブジェクト型 </typeparam>
        /// <typeparam name="TProperty"> プロパティの型 </typeparam>
        /// <param name="propertyLambda"> プロパティを指定するラムダ式 </param>
        /// <param name="nonPublic"> getter が non-public の場合は true, public の場合は false (default: false). </param>
        /// <returns> プロパティの Getter デリゲート </returns>
        public static Func<TObject, TProperty> GetGetter<TObject, TProperty>(
            Expression<Func<TObject, TProperty>> propertyLambda, bool nonPublic = false)
        {
            PropertyInfo info = GetPropertyInfo(propertyLambda);
            // The MethodInfo is resolved once here and captured, so each call of the delegate pays
            // only for MethodInfo.Invoke and the cast.
            MethodInfo methodInfo = info.GetGetMethod(nonPublic);
            return o => (TProperty)methodInfo.Invoke(o, null);
        }

        /// <summary>
        ///     重複したキー名が存在する場合は、最も低い階層のプロパティ情報を取得します。
        /// </summary>
        /// <param name="type"> プロパティの取得対象の Type </param>
        /// <param name="name"> プロパティ名 </param>
        /// <returns> プロパティ名で一致する最も低い階層のプロパティ情報 </returns>
        public static PropertyInfo GetLowestProperty(this Type type, string name)
        {
            // Walks from the given type up through BaseType, looking only at properties declared
            // on each level, so the most derived declaration of the name wins; e.g. a property
            // redeclared with new in a subclass is found on the subclass before the base.
            for (; type != null; type = type.BaseType)
            {
                var propInfo = type.GetProperty(
                    name, BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                if (propInfo != null)
                    return propInfo;
            }

            return null;
        }

        public static PropertyInfo GetPropertyInfo<TSource, TValue>(this Expression<Func<TSource, TValue>> propertyLambda)
        {
            Type type = typeof(TSource);

            var member = propertyLambda.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException(
                    string.Format(
                        "Expression '{0}' refers to a method, not a property.",
                        propertyLambda));
            }

            var propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(
                    string.Format(
                        "Expression '{0}' refers to a field, not a property.",
                        propertyLambda));
            }

            // Accepts the property only if TSource is its ReflectedType or derives from it.
            if (type != propInfo.ReflectedType && !type.IsSubclassOf(propInfo.ReflectedType))
            {
                throw new ArgumentException(
                    string.Format(
                        "Expresion '{0}' refers to a property that is not from type {1}.",
                        propertyLambda,
                        type));
            }

            return propInfo;
        }

        public static PropertyInfo GetPropertyInfo(this Type type, string path)
        {
            PropertyInfo value = null;
            string[] pathItems = path.Split('.');
            int count = 0;

            while (true)
            {
                try
                {
                    // Type.GetProperty throws AmbiguousMatchException when several properties
                    // share the name, such as one hidden with new; the catch then falls back to
                    // the most derived declaration.
                    value = type.GetProperty(pathItems[count]);
                }
                catch (Exception)
                {
                    value = type.GetLowestProperty(pathItems[count]);
                }

                if (value == null)
                    return null;

                // Each segment is looked up on the previous property's type, so for "Address.City"
                // the second lookup runs on the type of Address; a missing segment returns null.
                type = value.PropertyType;

                if (++count >= pathItems.Length) break;
            }

            return value;
        }

        public static string GetPropertyName<TSource, TProperty>(Expression<Func<TSource, TProperty>> propertyLambda)
        {
            PropertyInfo info = GetPropertyInfo(propertyLambda);
            return info.Name;
        }

        public static string GetPropertyName<TValue>(Expression<Func<TValue>> propertyLambda)
        {
            // Same checks as GetPropertyInfo, but for a parameterless lambda such as () =>
            // obj.Name and without the owner type test.
            var member = propertyLambda.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException(
                    string.Format(
                        "Expression '{0}' refers to a method, not a property.",
                        propertyLambda));
            }

            var propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(
                    string.Format(
                        "Expression '{0}' refers to a field, not a property.",
                        propertyLambda));
            }

            return propInfo.Name;
        }

        public static string GetPropertyPath<TSource, TValue>(this Expression<Func<TSource, TValue>> propertyLambda)
        {
            // Delegates to ExpressionOperator, so nested accesses like x => x.A.B produce "A.B"
            // rather than only the last name.
            return ExpressionOperator.GetPropertyPath(propertyLambda);
        }

        public static object GetPropertyValue(object @object, string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            if (@object == null)
                throw new ArgumentNullException("@object");

            // Splits at the first dot and recurses: "A.B.C" reads A from the object, then resolves
            // "B.C" on that result.
            int offset = path.IndexOf('.');

            if (offset != -1)
            {
                // A null intermediate value fails the null check in the recursive call with
                // ArgumentNullException.
                return GetPropertyValue(GetPropertyValue(@object, path.Substring(0, offset)), path.Substring(offset + 1));
            }

            // Uses the runtime type of the object, so properties declared only on a derived type
            // can be read through a base-typed reference.
            return @object.GetType().GetProperty(path).GetValue(@object, null);
        }

        /// <summary>
        ///     プロパティのSetterデリゲートを生成します。
        /// </summary>
        /// <typeparam name="TObject"> プロパティの所有オブジェクト型 </typeparam>
        /// <typeparam name="TProperty"> プロパティの型 </typeparam>
        /// <param name="propertyLambda"> プロパティを指定するラムダ式 </param>
        /// <param name="nonPublic"> setter が non-public の場合は true, public の場合は false (default: false). </param>
        /// <returns> プロパティの Setter デリゲート </returns>
        public static Action<TObject, TProperty> GetSetter<TObject, TProperty>(
            Expression<Func<TObject, TProperty>> propertyLambda, bool nonPublic = false)
        {
            PropertyInfo info = GetPropertyInfo(propertyLambda);
            MethodInfo methodInfo = info.GetSetMethod(nonPublic);
            // A new one-element argument array is allocated for every call of the returned setter.
            return (o, p) => { methodInfo.Invoke(o, new object[] { p }); };
        }

        public static T GetValue<T>(this FieldInfo info, object o)
        {
            return (T)info.GetValue(o);
        }

        public static T GetValue<T>(this PropertyInfo info, object o)
        {
            return (T)info.GetValue(o);
        }

        public static string LookupResource(Type resourceManagerProvider, string resourceKey)
        {
            if (resourceManagerProvider == null)
            {
                return resourceKey;
            }

            var staticProperties = resourceManagerProvider.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // Takes the first static property of type ResourceManager, public or not, such as the
            // ResourceManager property of a designer-generated resources class.
            PropertyInfo property = staticProperties.FirstOrDefault(x => x.PropertyType == typeof(ResourceManager));

            // if no resource manager property is found
            if (property == null)
            {
                return resourceKey;
            }

            // get resource manager
            var resourceManager = (ResourceManager)property.GetValue(null, null);

            // return the string value for the current culture
            return resourceManager.GetString(resourceKey);
        }

        public static void SetPropertyValue(object @object, string path, object value)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            if (@object == null)
                throw new ArgumentNullException("@object");

            // Splits at the last dot: for "A.B.C" it reads A.B through GetPropertyValue, then sets
            // C on that object.
            int offset = path.LastIndexOf('.');

            if (offset != -1)
            {
                @object = GetPropertyValue(@object, path.Substring(0, offset));
                path = path.Substring(offset + 1);
            }

            // As with reading, the final property is found on the runtime type of the owner.
            @object.GetType().GetProperty(path).SetValue(@object, value);
        }
    }
}
