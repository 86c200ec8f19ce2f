using System;
using System.Linq;
using System.Reflection;

namespace SYRINOR.Core.Enums
{
    /// <summary>
    /// Base of the class-based enumerations: each subclass lists its values as public static
    /// readonly fields, and FromValue finds one of them by id.
    /// </summary>
    public abstract class Enumeration
    {
        protected Enumeration()
        {
        }

        protected Enumeration(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }

        public override string ToString() => Name;

        /// <summary>
        /// An id that none of T's static values carries throws InvalidOperationException.
        /// </summary>
        public static T FromValue<T>(int value) where T : Enumeration, new()
        {
            var match = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null)).OfType<T>().FirstOrDefault(e => e.Id == value);

            if (match == null)
                throw new InvalidOperationException($"'{value}' is not a valid value in {typeof(T).Name}");

            return match;
        }
    }
}
