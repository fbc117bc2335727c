/*
 * A single operation that opens a URL given as a string.
 */
namespace Countdown.Mobile.Core.Services
{
    public interface IUrlOpenService
    {
        void Open(string url);
    }
}
