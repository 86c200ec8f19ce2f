/*
 * Wraps API responses with a link object, with or without a typed data payload.
 */
namespace SYRINOR.Core.DTO
{

    public class ApiWrapper
    {
        public ApiWrapperLink Links { get; set; }

    }

    public class ApiWrapper<T>
    {
        public T Data { get; set; }
        public ApiWrapperLink Links { get; set; }
    }
}
