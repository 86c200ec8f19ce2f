/*
 * Supplies guard checks that reject a zero int, long, decimal, float or double; each overload
 * forwards to one generic method that tests equality with default(T).
 */
using System;
using System.Collections.Generic;

using Microsoft;

namespace SYRINOR.Core.GuardClauses
{
    public static class GuardClauseZeroExtensions
    {
        public static void Zero([ValidatedNotNull] this IGuardClause guardClause, int input,
           [ValidatedNotNull] string parameterName) => Zero<int>(guardClause, input, parameterName);

        public static void Zero([ValidatedNotNull] this IGuardClause guardClause, long input,
            [ValidatedNotNull] string parameterName) => Zero<long>(guardClause, input, parameterName);

        public static void Zero([ValidatedNotNull] this IGuardClause guardClause, decimal input,
            [ValidatedNotNull] string parameterName) => Zero<decimal>(guardClause, input, parameterName);

        public static void Zero([ValidatedNotNull] this IGuardClause guardClause, float input,
            [ValidatedNotNull] string parameterName) => Zero<float>(guardClause, input, parameterName);

        public static void Zero([ValidatedNotNull] this IGuardClause guardClause, double input,
            [ValidatedNotNull] string parameterName) => Zero<double>(guardClause, input, parameterName);

        /// <summary>
        /// Needs only equality, so unlike the negative checks it has no IComparable constraint, and
        /// negative values pass.
        /// </summary>
        private static void Zero<T>(
            [ValidatedNotNull] this IGuardClause guardClause,
            [ValidatedNotNull] T input,
            [ValidatedNotNull] string parameterName)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // EqualityComparer treats 0.00m as equal to 0m and -0.0 as equal to 0.0, so both
            // throw; a double NaN is not equal to zero and passes.
            if (EqualityComparer<T>.Default.Equals(input, default(T)))
                throw new ArgumentException($"Required input {parameterName} cannot be zero.", parameterName);
        }
    }
}
