using System;
using System.Collections;
using System.Diagnostics.Contracts;

namespace Keysight.SA.InstConfInterfaces
{
	/// <summary>
	/// Each member carries an XFamily attribute giving its usage, market and misc flags, so family
	/// traits are read from the attribute rather than from the member name.
	/// </summary>
	public enum ProductFamilyEnum
	{
		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.SA, XFamilyMisc.None)]
		SignalAnalyzer,					// X-Series Signal Analyzer (N90xx)
		/// <summary>
		/// OneBox Tester families combine IntSrc with DisableExtApps, while SignalAnalyzer sets
		/// neither.
		/// </summary>
		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.OBT_NCP_HV, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps)]
		NCP_OneBoxTester,				// OneBox Tester
		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.EMC, XFamilyMisc.DisableExtApps)]
		EMI_Receiver,					// X-Series EMI Receiver

		/// <summary>
		/// PC_Instrument and XApplication share the ModuleApp market and differ only in the IntSrc
		/// flag.
		/// </summary>
		[XFamily(XFamilyUsage.Application, XFamilyMarket.ModuleApp, XFamilyMisc.IntSrc)]
		PC_Instrument,					// PC Instrument
		[XFamily(XFamilyUsage.Application, XFamilyMarket.ModuleApp, XFamilyMisc.None)]
		XApplication,					// xApplication
		[XFamily(XFamilyUsage.Module, XFamilyMarket.SA, XFamilyMisc.None)]
		ModularSweptSA,					// Modular X-Series Signal Analyzer
		[XFamily(XFamilyUsage.Module, XFamilyMarket.OBT_NCP_HV, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps)]
		ModularTRX,						// ModularTRX

		[XFamily(XFamilyUsage.Application, XFamilyMarket.OBT_BSE, XFamilyMisc.None)]
		BSE_OneBoxTester,				// BSE OneBoxTester
		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.NFA, XFamilyMisc.DisableExtApps)]
		NoiseFigureAnalyzer,			// Noise Figure Analyzer
		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.OBT_DV_5G, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps)]
		NCP_WidebandOBT,				// Wideband OneBoxTester

		[XFamily(XFamilyUsage.Application, XFamilyMarket.RemoteHwAccess, XFamilyMisc.None)]
		HandheldXApp,					// Handheld X-Series UI

		[XFamily(XFamilyUsage.Instrument, XFamilyMarket.OBT_RadioTest, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps)]
		RadioTestInst,					// Radio Test instrument

		[XFamily(XFamilyUsage.Module, XFamilyMarket.OBT_RadioTest, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps)]
		ModularRadioTest,				// Modular Radio Test
	}

	public enum ProductHwStatisticsStorage
	{
		None,
		SecureStorage, // SA hw storage
		Module
	}

	/// <summary>
	/// Flags enum with single-bit values, so one family may carry more than one usage; None (0)
	/// never matches a bit test.
	/// </summary>
	[Flags]
	public enum XFamilyUsage
	{
		None = 0x0,

		Instrument = 0x1,
		Module = 0x2,
		Application = 0x4,
	}

	[Flags]
	public enum XFamilyMarket
	{
		None = 0,
		SA = 0x1,
		EMC = 0x2,
		NFA = 0x4,
		OBT = 0x8,
		NCP = 0x10,
		CP = 0x20,
		Seg_DV = 0x40,
		Seg_HV_Mfg = 0x80,
		ModuleApp = 0x100,
		RemoteHwAccess = 0x200,
		RadioTest = 0x400,

		/// <summary>
		/// Composite markets are unions of the single bits above, so a test such as (market &amp;
		/// XFamilyMarket.OBT) != 0 matches every one-box-tester combination, e.g. OBT_NCP_HV = 0x8
		/// | 0x10 | 0x80 = 0x98.
		/// </summary>
		OBT_NCP = OBT | NCP,
		OBT_NCP_HV = OBT | NCP | Seg_HV_Mfg,
		OBT_BSE = OBT | CP | Seg_DV,
		OBT_DV_5G = OBT | NCP | Seg_DV,
		OBT_RadioTest = OBT | RadioTest,

	}

	/// <summary>
	/// IntSrc and DisableExtApps are independent bits and may be combined, as several families do.
	/// </summary>
	[Flags]
	public enum XFamilyMisc
	{
		None = 0,

		IntSrc = 0x1,
		DisableExtApps = 0x2,
	}

	/// <summary>
	/// Order follows increasing readiness, from no hardware through a pending FPGA check to ready.
	/// </summary>
	public enum HWStatusEnum
	{
		NoHW,
		RequiresFpgaCheck,
		Ready
	}

	public enum PhysicsImplementationEnum
	{
		XPhysics,
		ModularPhysics,
		XModularPhysics,
		HPhysics
	}

	public interface IxSAConfiguration : IxSAHostID
	{
		/// <summary>
		/// Returns *settings.ini/AllowMultiInstance.
		/// </summary>
		bool AllowMultiInstance { get; }

		/// <summary>
		/// Get the Current ProductFamily config. Should never be null.
		/// </summary>
		IxSAFamilyConfiguration CurrentFamilyConfig { get; }

		/// <summary>
		/// Gets/Sets the currently selected family. If unchanged, no update generated.
		/// </summary>
		ProductFamilyEnum CurrentFamilyConfigName { get; set; }

		/// <summary>
		/// Get specific ProductFamily configuration.
		/// </summary>
		/// <param name="familyName">Family to get the configuration for.</param>
		/// <returns></returns>
		IxSAFamilyConfiguration GetFamilyConfiguration(ProductFamilyEnum familyName);

		/// <summary>
		/// Gets all of the ProductFamily names, in their proper order.
		/// </summary>
		/// <returns>not null</returns>
		ProductFamilyEnum[] GetFamilyConfigurationNames();

		/// <summary>
		/// Get Current Process/Format config.  Defaults to a non-null value as needed.
		/// </summary>
		IxSAProcessConfiguration CurrentProcessConfig { get; }

		/// <summary>
		/// Gets the currently selected Process/Format Name.
		/// </summary>
		string CurrentProcessConfigName { get; }

		/// <summary>
		/// Get specific ProcessConfig.  Should never be null for valid configName.
		/// </summary>
		/// <param name="configName">If null, uses CurrentProcessConfigName.</param>
		/// <returns>Config for specified ConfigName.  Null if no such configuration found.</returns>
		IxSAProcessConfiguration GetConfiguration(string configName);

		/// <summary>
		/// Gets all of the Process/Format configuration names.  These are in their proper order.
		/// Currently Only useful for Menu building and sorting.
		/// </summary>
		/// <returns>not null</returns>
		string[] GetConfigurationNames();

		/// <summary>
		/// Gets all of the Process/Format configuration names.  These are in their proper order, limited
		/// set only includes the names of Configurations with enabled set to true.
		/// </summary>
		/// <returns></returns>
		string[] GetEnabledConfigurationNames();

		/// <summary>
		/// Gets all of the Process/Format configuration names for the specified PhysicsImplementation.
		/// These are in their proper order, limited set only includes the names of Configurations with
		/// enabled set to true.
		/// </summary>
		/// <param name="physicsImpl">Identifies specific PhysicsImplementation to return enabled configurations for.</param>
		/// <returns></returns>
		string[] GetEnabledConfigurationNames(PhysicsImplementationEnum? physicsImpl);

		/// <summary>
		/// Gets the Display Name for a specific Configuration Name.
		/// </summary>
		/// <param name="configName"></param>
		/// <returns></returns>
		string GetProcessConfigDisplayName(string configName);

		/// <summary>
		/// Gets the ProductFamily name for a specific Configuration name.
		/// </summary>
		/// <param name="configName"></param>
		/// <returns></returns>
		ProductFamilyEnum? GetProcessConfigFamilyName(string configName);

		/// <summary>
		/// Gets the folder where the *.config.xml files are stored/found.
		/// </summary>
		/// <returns></returns>
		string GetConfigFileFolder();

		/// <summary>
		/// Determines if the CurrentProcessConfig is generally displayable.
		/// </summary>
		bool IsCurrentProcessConfigDisplayable { get; }

		/// <summary>
		/// Determines if a Configuration is generally displayable.
		/// </summary>
		bool IsProcessConfigDisplayable(string configName);
		/// <summary>
		/// Overload for a configuration already looked up, so the name lookup is skipped.
		/// </summary>
		bool IsProcessConfigDisplayable(IxSAProcessConfiguration config);

		/// <summary>
		/// Port numbers come from a table keyed by chassis and slot rather than from a process
		/// configuration; compare UseSlotBasedPorts.
		/// </summary>
		IPorts GetPortsFromTable(int chassisNumber, int slotNumber);

		bool IsControllerSecureStorageInitialized { get; }
		bool IsSecureStorageInitialized { get; }

		/// <summary>
		/// Used to determine if we're running with Simulated HW.
		/// </summary>
		bool IsSimulatedPhysics { get; }

		bool IsStandaloneApp { get; }

		string ModelNumber { get; }
		/// <summary>
		/// Selects which physics layer the runtime loads; GetEnabledConfigurationNames(physicsImpl)
		/// filters on this same enum.
		/// </summary>
		PhysicsImplementationEnum PhysicsImplementation { get; }

		/// <summary>
		/// If Error during load, is default used.
		/// </summary>
		string DefaultConfigName { get; }

		string SerialNumber { get; }
		bool UsesSerialNumber { get; }

		IxSAConfigSettings Settings { get; }

		/// <summary>
		/// Reports whether any loaded configuration is usable at all, so callers can check it
		/// before relying on the current configuration.
		/// </summary>
		bool ValidConfigurationExists { get; }

		bool UseSlotBasedPorts { get; }
	}

	/// <summary>
	/// Identity of one product family, as opposed to one process configuration within it.
	/// </summary>
	public interface IxSAFamilyConfiguration : IxSAHostID
	{
		string ModelNumber { get; }
		string SerialNumber { get; }

		ProductFamilyEnum ProductFamily { get; }
		bool UsesSerialNumber { get; }

		PhysicsImplementationEnum PhysicsImplementation { get; }

		bool IsMutableModelSerialNumber { get; }
		/// <summary>
		/// Records whether model and serial number come from the config file, the instrument or the
		/// module, and goes with IsMutableModelSerialNumber.
		/// </summary>
		xSAModelSerNumSource ModelSerialNumberSource { get; }
	}

	public interface IxSAProcessConfiguration : IxSAHostID
	{
		// SA Runtime config name
		// e.g. X9020A_Swept_SA
		//      Processor: SA-Swept-ACP.exe
		//      PhysicsMgr: X8903A_LaunchCfgs/SA_Swept_Acp/SA_swept_ACP_Physicsmgr.INI
		string ConfigurationName { get; }

		// More user-friendly name, to be shown in menus.
		// e.g. X9020A Mode: "Swept SA ACP" or "Mode 277"
		string DisplayName { get; }

		ProductFamilyEnum ProductFamily { get; }

		bool Enabled { get; } // Allow disabling/Hiding Bad Configurations vs Removing.

		// Identifies PHysics port numbers so Processor knows how/where to connect
		int HiSLIPDeviceNumber { get; }

		/// <summary>
		/// Auto and Manual are the only launch modes; see xSALaunchEnum.
		/// </summary>
		xSALaunchEnum LaunchType { get; }

		// Describes what the runtime should do (if anything) to determine if the HW resource map (FPGA) needs to be loaded.
		HWStatusEnum HWStatus { get; }

		// Name of Module model number setting for PhysicsManager
		// e.g. SA_swept_ACP_Physicsmgr, which resolves to the physics INI filename above.
		string PhysicsConfigurationName { get; }

		// Relative path to Physics or PhysicsManager to load.
		// e.g. SA_swept_ACP/SA_swept_ACP_Physicsmgr.ini
		// Only required if PhysicsConfigurationName not specified.
		string PhysicsPath { get; }
		/// <summary>
		/// This and the two ports below mirror the IPorts members, so slot-based ports and
		/// per-configuration ports expose the same set of values.
		/// </summary>
		int PhysicsServerPort { get; }

		int SocketPort { get; }
		int TelnetPort { get; }

		/// <summary>
		/// Chassis, bus, device, slot and PCI address are settable, unlike the other members, so
		/// the hardware location can be assigned after the configuration is loaded.
		/// </summary>
		short ChassisNumber { get; set; }
		short BusNumber { get; set; }
		short DeviceNumber { get; set; }
		int SlotNumber { get; set; }

		short PCIAddress { get; set; }

		bool IsModuleSecureStorageInitialized { get; }
	}

	public enum xSALaunchEnum
	{
		Auto,
		Manual
	}

	public enum xSAModelSerNumSource
	{
		ConfigFile,
		Instrument,
		Module
	}

	public interface IxSAConfigSettings
    {
        IxSAAppSettings AppSettings { get; }
		/// <summary>
		/// Returns the untyped key/value pairs of a named settings section.
		/// </summary>
		IDictionary GetSection(string sectionName);
	}

	public interface IxSAAppSettings
    {
        /// <summary>
        /// Read-only lookup of a single application setting by name.
        /// </summary>
        string this[string name] { get; }
    }
}
