/*
 * Extends the HTTP client contract with one extra transport-security setup call.
 */
namespace NextTube.Common.Interfaces
{
    public interface IAdvancedHttpClientService : IHttpClientService
    {
        void UseTransportSecurityTls2();
    }
}
