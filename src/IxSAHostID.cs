/*
 * Host identity members inherited by the configuration, family and process configuration
 * interfaces.
 */
namespace Keysight.SA.InstConfInterfaces
{
	public interface IxSAHostID
	{
		string HostId { get; }
		bool HostIdEnabled { get; }
		string HostIdModel { get; }
		string HostIdSerialNumber { get; }
		string ModelName { get; }
	}
}
