using System;
using System.Reflection;
using System.Globalization;

namespace Controls.Helpers
{
    public static class CalculationHelper
    {
        /// <summary>
        /// Divides and rounds any fractional result up to the next whole number: 5 / 2 = 2.5 gives
        /// 3, and 4 / 2 = 2 stays 2.
        /// </summary>
        public static double GetDevisionCount(double value, double quotient = 2)
        {
            object[] parameters = new object[] { value, quotient };
            double result = value / quotient;

            // The fraction is found by splitting the invariant-culture formatted text on a dot,
            // which that culture always uses as the decimal separator.
            string[] splitResult = result.ToString(CultureInfo.InvariantCulture).Split('.');
            if (splitResult.Length > 1)
            {
                double temp = double.Parse(splitResult[0], CultureInfo.InvariantCulture) + 1;
                Debug.Log(MethodInfo.GetCurrentMethod(), parameters, $"{ result }");

                return temp;
            }

            return result;
        }
    }
}
