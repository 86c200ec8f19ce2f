/*
 * Contract for showing a plain text alert message.
 */
using Xamarin.Forms;

public interface IMessage
{
    void Alert(string message);
}
