/*
 * Lists the four HTTP verbs that RestService's dispatcher switches on.
 */
namespace SYRINOR.APIClient.Enums
{
    public enum RequestType
    {
        Get,
        Post,
        Put,
        Delete
    }
}
