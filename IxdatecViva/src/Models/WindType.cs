/*
 * Selects average wind or gusts, e.g. for GetAllWithWind.
 */
namespace Ixdatec.Viva.Models
{
    public enum WindType
    {
        AverageWind,
        WindGusts
    }
}
