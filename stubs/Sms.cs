// Stand-in for the SMS gateway (an outside server): the sender writes each message to the
// program's log instead of sending it.
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Sms;

public interface ISmsSender
{
    Task SendAsync(string phoneNumber, string text);
}

public class LoggingSmsSender : ISmsSender, ITransientDependency
{
    private readonly ILogger<LoggingSmsSender> _logger;

    public LoggingSmsSender(ILogger<LoggingSmsSender> logger)
    {
        _logger = logger;
    }

    public Task SendAsync(string phoneNumber, string text)
    {
        _logger.LogInformation("SMS to {PhoneNumber}: {Text}", phoneNumber, text);
        return Task.CompletedTask;
    }
}
