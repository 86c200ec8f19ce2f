/*
 * Contract with one TranslateTexts call that takes no arguments and returns no result.
 */
namespace SYRINOR.Mobile.Interfaces
{
    public interface ITranslate
    {
        void TranslateTexts();
    }
}
