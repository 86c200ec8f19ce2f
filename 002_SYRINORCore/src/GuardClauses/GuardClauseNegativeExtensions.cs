/*
 * Supplies guard checks that reject negative, or negative and zero, numbers. Each public overload
 * takes one numeric type, int, long, decimal, float or double, and forwards to a private generic
 * method that compares the value with default(T), which is zero for all five. A failed comparison
 * throws an ArgumentException whose message and parameter name use the caller's parameterName;
 * nothing is returned on success.
 */
using System;

using Microsoft;

namespace SYRINOR.Core.GuardClauses
{
    public static class GuardClauseNegativeExtensions
    {
        /// <summary>
        /// Extends IGuardClause so calls read Guard.Against.Negative(count, nameof(count)); the
        /// guard instance itself plays no part in the check.
        /// </summary>
        public static void Negative([ValidatedNotNull] this IGuardClause guardClause, int input,
            [ValidatedNotNull] string parameterName) => Negative<int>(guardClause, input, parameterName);

        public static void Negative([ValidatedNotNull] this IGuardClause guardClause, long input,
            [ValidatedNotNull] string parameterName) => Negative<long>(guardClause, input, parameterName);

        public static void Negative([ValidatedNotNull] this IGuardClause guardClause, decimal input,
            [ValidatedNotNull] string parameterName) => Negative<decimal>(guardClause, input, parameterName);

        public static void Negative([ValidatedNotNull] this IGuardClause guardClause, float input,
            [ValidatedNotNull] string parameterName) => Negative<float>(guardClause, input, parameterName);

        public static void Negative([ValidatedNotNull] this IGuardClause guardClause, double input,
            [ValidatedNotNull] string parameterName) => Negative<double>(guardClause, input, parameterName);

        /// <summary>
        /// Same forwarding pattern as the Negative overloads, but routed to the stricter generic
        /// check below.
        /// </summary>
        public static void NegativeOrZero([ValidatedNotNull] this IGuardClause guardClause, int input,
            [ValidatedNotNull] string parameterName) => NegativeOrZero<int>(guardClause, input, parameterName);

        public static void NegativeOrZero([ValidatedNotNull] this IGuardClause guardClause, long input,
            [ValidatedNotNull] string parameterName) => NegativeOrZero<long>(guardClause, input, parameterName);

        public static void NegativeOrZero([ValidatedNotNull] this IGuardClause guardClause, decimal input,
            [ValidatedNotNull] string parameterName) => NegativeOrZero<decimal>(guardClause, input, parameterName);

        public static void NegativeOrZero([ValidatedNotNull] this IGuardClause guardClause, float input,
            [ValidatedNotNull] string parameterName) => NegativeOrZero<float>(guardClause, input, parameterName);

        public static void NegativeOrZero([ValidatedNotNull] this IGuardClause guardClause, double input,
            [ValidatedNotNull] string parameterName) => NegativeOrZero<double>(guardClause, input, parameterName);        

        /// <summary>
        /// The non-generic IComparable constraint makes CompareTo take an object, so default(T) is
        /// boxed before the comparison.
        /// </summary>
        private static void Negative<T>(
            [ValidatedNotNull] this IGuardClause guardClause,
            [ValidatedNotNull] T input,
            [ValidatedNotNull] string parameterName)
            where T : IComparable
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // Zero passes here: Negative(0) returns while Negative(-1) throws. A double NaN also
            // throws, since CompareTo ranks NaN below every number.
            if (input.CompareTo(default(T)) < 0)
                throw new ArgumentException($"Required input {parameterName} cannot be negative.", parameterName);
        }

        private static void NegativeOrZero<T>(
            [ValidatedNotNull] this IGuardClause guardClause,
            [ValidatedNotNull] T input,
            [ValidatedNotNull] string parameterName)
            where T : IComparable
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // Unlike the check above, zero fails here: NegativeOrZero(0) throws while
            // NegativeOrZero(0.5) passes for a double.
            if (input.CompareTo(default(T)) <= 0)
                throw new ArgumentException($"Required input {parameterName} cannot be zero or negative.", parameterName);
        }
    }
}
