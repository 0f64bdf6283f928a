using System.Threading.Tasks;
using NextTube.XF.Models;

namespace NextTube.XF.Interfaces
{
    /// <summary>
    /// The phone's position; each platform registers its own implementation.
    /// </summary>
    public interface ILocationService
    {
        Task<LocationResult> GetLocationAsync();
    }
}
