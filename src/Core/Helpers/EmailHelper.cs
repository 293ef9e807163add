/*
 * Sends one email with optional file attachments through an SmtpClient that takes its settings
 * from the application configuration.
 */
using System.Net.Mail;

namespace Core.Helpers
{
    public static class EmailHelper
    {
        // host, port and sender come from Web.config's system.net/mailSettings
        public static void Send(string to, string subject, string body, string[] attachments = null)
        {
            using (var message = new MailMessage())
            using (var client = new SmtpClient())
            {
                message.To.Add(to);
                message.Subject = subject;
                message.Body = body;
                // A null attachments argument means none. Each entry is a file path; disposing the
                // message also releases the attachments' files.
                foreach (var file in attachments ?? new string[0])
                    message.Attachments.Add(new Attachment(file));
                client.Send(message);
            }
        }
    }
}
