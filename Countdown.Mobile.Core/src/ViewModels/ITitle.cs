/*
 * Exposes a read-only Title string for any type that implements it.
 */
namespace Countdown.Mobile.Core.ViewModels
{
    public interface ITitle
    {
        string Title {get;}
    }
}
