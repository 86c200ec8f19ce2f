/*
 * Writes a two-line console trace: a name taken from the method's reflected type, the argument
 * values joined by commas, then an arrow line with the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Controls.Helpers
{
    public static class Debug
    {
        public static void Log(MethodBase method, object[] parameters = null, string message = "")
        {
            // Only segments one and two are used, so a method of
            // Controls.Helpers.CalculationHelper prints as Helpers.CalculationHelper(7,2); the
            // method's own name is not shown.
            string[] splitMethodName = method.ReflectedType.FullName.Split('.');
            string paramsString = "";
            List<string> paramsList = new List<string>();

            if (parameters != null)
            {
                foreach (object item in parameters)
                {
                    paramsList.Add($"{ item }");
                }
            }

            paramsString = String.Join(",", paramsList);
            System.Console.WriteLine($"{ splitMethodName[1] }.{ splitMethodName[2] }({ paramsString })" + "\r\n" + $"----> { message }");
        }
    }
}
