/*
 * Reports whether mail can be sent and launches an email with a recipient, subject and default
 * message.
 */
namespace Countdown.Mobile.Core.Services
{
    public interface ISendMailService
    {
        bool CanSendMail { get; }
        void LaunchEmailTask(string recipient, string subject, string defaultMessage);
    }
}
