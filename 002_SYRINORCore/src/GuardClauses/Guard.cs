/*
 * Exposes one shared guard object through Guard.Against, whose private constructor prevents other
 * instances outside the class; checks such as Default attach to it as extension methods and throw
 * ArgumentException when the input equals its type's default value.
 */
using Microsoft;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.GuardClauses
{
    public class Guard : IGuardClause
    {
        private Guard()
        {
        }

        public static IGuardClause Against { get; } = new Guard();
    }

    public static class GuardClauseExtensions
    {
        public static void Default<T>([ValidatedNotNull] this IGuardClause guardClause,
            [ValidatedNotNull] T input,
            [ValidatedNotNull] string parameterName)
        {
            // For example, 0 for an int or null for a string counts as default and throws.
            if (EqualityComparer<T>.Default.Equals(input, default(T)))
            {
                throw new ArgumentException($"Parameter [{parameterName}] is default value for type {typeof(T).Name}",
                    parameterName);
            }
        }
    }
}
