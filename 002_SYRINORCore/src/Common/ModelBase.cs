/*
 * Abstract root for models that leaves each subclass to declare how its Id is stored.
 */
using SYRINOR.Core.Interfaces;

namespace SYRINOR.Core.Common
{
    public abstract class ModelBase<TId> : IModel<TId>
    {
        public abstract TId Id { get; set; }
    }
}
