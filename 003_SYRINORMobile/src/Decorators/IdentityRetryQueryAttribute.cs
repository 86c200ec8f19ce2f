/*
 * Marker attribute with no members. It can be placed on classes more than once and is not
 * inherited.
 */
using System;

namespace SYRINOR.Mobile.Decorators
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public sealed class IdentityRetryQueryAttribute : Attribute
    {
        public IdentityRetryQueryAttribute()
        {
        }
    }
}
