/*
 * Holds a sensor's name as a settable property, with no other logic.
 */
namespace Ixdatec.Viva.Services
{
    public class Sensor
	{
		public string Name { get; set; }
    }
}
