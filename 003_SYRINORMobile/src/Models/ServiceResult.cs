/*
 * Result wrapper whose success is fixed at construction. A null or empty error means success; any
 * other text means failure and is kept as Error. Value is set afterwards.
 */
namespace SYRINOR.Mobile.Models
{
    public class ServiceResult<T>
    {
        public ServiceResult(string error = null)
        {
            IsSuccess = true;
            if (!string.IsNullOrEmpty(error))
            {
                IsSuccess = false;
                Error = error;
            }
        }

        public T Value { get; set; }
        public string Error { get; }
        public bool IsSuccess { get; }
    }
}
