/*
 * Read-only port numbers returned per chassis and slot by GetPortsFromTable; Index alone is
 * writable.
 */
using System;

namespace Keysight.SA.InstConfInterfaces
{
	public interface IPorts
	{
		int HiSLIPDeviceNumber { get; }
		int SocketPort { get; }
		int TelnetPort { get; }
		int PhysicsServerPort { get; }

		int Index { get; set; }
	}
}
