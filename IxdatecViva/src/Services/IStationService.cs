/*
 * Contract for station data: the station list, map overlays, details and sensor history, plus
 * favourites kept by station id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdatec.Viva.Models;

namespace Ixdatec.Viva.Services
{
    public interface IStationService
    {
        void AddFavorite(int id);

        Task<List<ViVaStation>> GetAll();

        /// <summary>
        /// isMVY has no default here, unlike Get and GetHistory.
        /// </summary>
        Task<List<Station>> GetAllOfTypeForMapOverlay(ParameterType parameterType, bool isMVY);

        /// <summary>
        /// Uses average wind unless gusts are asked for.
        /// </summary>
        Task<List<WindStation>> GetAllWithWind(WindType windType = WindType.AverageWind);

        Task<StationDetails> Get(int id, bool isMVY = false);

        Task<List<ViVaStation>> GetFavorites();

        Task<List<History>> GetHistory(int id, string sensorName, bool isMVY = false);

        bool IsFavorite(int id);

        void RemoveFavorite(int id);
    }
}
