/*
 * Internal extension helpers for getting property names from lambdas, deep-copying lists through
 * IDeepCloneable, raising events with a null check, and formatting numbers and dates with the
 * invariant culture. None of the helpers keeps state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
  /// <summary>
  /// Class for keeping extension methods.
  /// </summary>
  internal static class Extension
  {
    /// <summary>
    /// Returns the name of the property corresponding to provided lambda expression.
    /// </summary>
    internal static string GetPropertyName<T>(this T component, Expression<Func<T, object>> propertyExpression)
    {
      var lambda = propertyExpression as LambdaExpression;

      MemberExpression memberExpression;
      // Because the lambda returns object, a value-type property is wrapped in a Convert node,
      // e.g. x => x.Count has the body Convert(x.Count), so the operand is unwrapped first.
      if (lambda.Body is UnaryExpression)
      {
        var unaryExpression = lambda.Body as UnaryExpression;
        memberExpression = unaryExpression.Operand as MemberExpression;
      }
      else
      {
        memberExpression = lambda.Body as MemberExpression;
      }

      // A body that is not a property access (a field or a method call) gives null here and throws
      // a NullReferenceException.
      var propertyInfo = memberExpression.Member as PropertyInfo;
      return propertyInfo.Name;
    }


    internal static List<T> DeepClone<T>(this List<T> data)
    {
      if (data == null)
      {
        return null;
      }

      // Strings and value-type elements are copied into a new list as they are, without calling
      // DeepClone.
      if ((typeof(T) == typeof(string)) || (typeof(T).IsValueType))
      {
        return new List<T>(data);
      }

      // Every other element must implement IDeepCloneable<T> or the cast throws; null elements and
      // null clones are skipped, so the result can be shorter than the input.
      var list = new List<T>();
      foreach (var dataMessage in data)
      {
        if (dataMessage == null) continue;

        var message = ((IDeepCloneable<T>)dataMessage).DeepClone();

        if (message != null)
        {
          list.Add(message);
        }
      }

      return list;
    }

    /// <summary>
    /// Each element is cast to U, cloned through IDeepCloneable&lt;U&gt;, and the clone is
    /// converted back to T with as.
    /// </summary>
    internal static List<T> DeepClone<T, U>(this List<T> data)
      where T : class
      where U : class
    {
      if (data == null)
      {
        return null;
      }

      if ((typeof(T) == typeof(string)) || (typeof(T).IsValueType))
      {
        return new List<T>(data);
      }

      var list = new List<T>();
      foreach (var dataMessage in data)
      {
        if (dataMessage == null) continue;

        var message = ((IDeepCloneable<U>)(dataMessage as U)).DeepClone();

        if (message != null)
        {
          list.Add(message as T);
        }
      }

      return list;
    }


    internal static void SafeFire<T>(this EventHandler<T> evt, object sender, T e) where T : EventArgs
    {
      // Copying the delegate to a local means the null check and the call see the same delegate
      // even if handlers are removed on another thread.
      var handler = evt;
      if (handler != null)
        handler(sender, e);
    }

    internal static void SafeFire(this EventHandler evt, object sender)
    {
      var handler = evt;
      if (handler != null)
        handler(sender, EventArgs.Empty);
    }

    /// <summary>
    /// The invariant culture gives stable text whatever the machine's culture, e.g. a double 1.5
    /// stays "1.5" instead of "1,5".
    /// </summary>
    internal static string ToInvString(this int value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this int value, string format)
    {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this uint value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this uint value, string format)
    {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this ushort value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this ushort value, string format)
    {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this double value, string format)
    {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this DateTime value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvString(this DateTime value, string format)
    {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }
  }
}
