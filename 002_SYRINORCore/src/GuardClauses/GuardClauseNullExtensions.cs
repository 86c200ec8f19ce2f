/*
 * Supplies guard checks against null and against empty strings or sequences; each stricter check
 * first calls the looser one, so a null always fails with ArgumentNullException before any
 * emptiness test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft;

namespace SYRINOR.Core.GuardClauses
{
    public static class GuardClauseNullExtensions
    {
        public static void Null([ValidatedNotNull] this IGuardClause guardClause, [ValidatedNotNull] object input,
            [ValidatedNotNull] string parameterName)
        {
            if (input == null)
                throw new ArgumentNullException(parameterName);
        }

        public static void NullOrEmpty([ValidatedNotNull] this IGuardClause guardClause, [ValidatedNotNull] string input,
            [ValidatedNotNull] string parameterName)
        {
            // Calls through Guard.Against rather than the received guardClause; once past Null,
            // only the empty string is caught by the test below.
            Null(Guard.Against, input, parameterName);

            if (string.IsNullOrEmpty(input))
                throw new ArgumentException($"Required input {parameterName} was empty.", parameterName);
        }

        public static void NullOrEmpty<T>(
            [ValidatedNotNull] this IGuardClause guardClause,
            [ValidatedNotNull] IEnumerable<T> input,
            [ValidatedNotNull] string parameterName)
        {
            Null(Guard.Against, input, parameterName);

            // Any() starts enumerating the sequence, so a lazy sequence runs up to its first item
            // here.
            if (!input.Any())
                throw new ArgumentException($"Required input {parameterName} was empty.", parameterName);
        }

        public static void NullOrWhiteSpace([ValidatedNotNull] this IGuardClause guardClause, [ValidatedNotNull] string input,
            [ValidatedNotNull] string parameterName)
        {
            NullOrEmpty(Guard.Against, input, parameterName);

            // An empty string has already failed above; this catches inputs such as "  " and
            // throws the same message.
            if (string.IsNullOrWhiteSpace(input))
                throw new ArgumentException($"Required input {parameterName} was empty.", parameterName);
        }
    }
}
