using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Keysight.SA.InstConfInterfaces
{
    /// <summary>
    /// All registries and settings are static, so every caller in the process shares them; the
    /// static constructor fills the standard registries before any member is first used.
    /// </summary>
    public static class ProductNames
    {
        /// <summary>
        /// Callback through which lookups report an input they do not recognize; the message names
        /// the value and the default used instead. The lookup still returns that default, so the
        /// callback only carries the message, and SilentlyIgnoreError or AddEntryUnknownFamily can
        /// be passed to drop it. Passing null makes a lookup throw when it reaches its unknown path
        /// and invokes the callback.
        /// </summary>
        public delegate void OnUnknownValueDelegate(string unknownMsg);

        #region Nested class ProductDefinitionEntry

        /// <summary>
        /// One product definition: an uppercased number with its name, description, family, USB ID
        /// and default host display, plus per-culture overrides of name and description. Name,
        /// Description and ProductFamily are computed on each read from the outer class's static
        /// Culture and IsStandaloneApp, so one instance can report different values over time.
        /// </summary>
        private class ProductDefinitionEntry : IComparable<ProductDefinitionEntry>
        {
            /// <summary>
            /// Host display identifier; AddEntry never passes one, so entries it creates keep
            /// HostDisplay_Original.
            /// </summary>
            private string _defaultHostDisplay;
            private string _description;
            /// <summary>
            /// Localized overrides keyed by CultureInfo.Name; a read needs an exact name match and
            /// does not fall back to a neutral or parent culture, only to the unlocalized value.
            /// </summary>
            private Dictionary<string, string> _localizedDescriptions = new Dictionary<string, string>();
            private Dictionary<string, string> _localizedNames = new Dictionary<string, string>();

            private string _name;

            private string _number;
            /// <summary>
            /// The family as registered; the ProductFamily property may report a different one.
            /// </summary>
            private ProductFamilyEnum _productFamily;
            private int _usbID;

            /// <summary>
            /// Only the number is normalized, uppercased with invariant rules so it matches the
            /// uppercased keys the lookups build; name and description are stored as given. A null
            /// number throws here.
            /// </summary>
            public ProductDefinitionEntry(string number, string name, string desc,
                ProductFamilyEnum prodFamily, int usbId, string defaultHostDisplay = HostDisplay_Original)
            {
                _number = number.ToUpperInvariant();
                _name = name;
                _description = desc;
                _productFamily = prodFamily;
                _usbID = usbId;
                _defaultHostDisplay = defaultHostDisplay;
            }

            public string Number => _number;

            /// <summary>
            /// Returns the override stored for the exact Culture.Name when SetLocalizedDescription
            /// set one, otherwise the registered description; with no Culture set the registered
            /// description is returned.
            /// </summary>
            public string Description => (Culture == null)
                ? _description
                : _localizedDescriptions.ContainsKey(Culture.Name)
                    ? _localizedDescriptions[Culture.Name]
                    : _description;

            /// <summary>
            /// Same rule as Description, over the localized names. A new entry has no localized
            /// names yet, so the name it is registered under in the by-name dictionary is always
            /// the unlocalized one, and a translated Name is not itself a key there.
            /// </summary>
            public string Name
                => Culture == null
                    ? _name
                    : _localizedNames.ContainsKey(Culture.Name)
                        ? _localizedNames[Culture.Name]
                        : _name;

            /// <summary>
            /// In a standalone app a PC_Instrument entry reports XApplication; every other family,
            /// and every family when IsStandaloneApp is false, passes through unchanged. Because
            /// this runs on each read, setting IsStandaloneApp after registration changes what
            /// existing entries report, and AddEntry, which copies this value from a standard
            /// entry, then stores XApplication.
            /// </summary>
            public ProductFamilyEnum ProductFamily
                => IsStandaloneApp && _productFamily == ProductFamilyEnum.PC_Instrument
                    ? ProductFamilyEnum.XApplication
                    : _productFamily;

            public int UsbID => _usbID;

            public string DefaultHostDisplay => _defaultHostDisplay;


            #region IComparable<ProductDefinitionEntry> Members

            /// <summary>
            /// Orders entries by number only; two entries with the same number compare as equal
            /// whatever their names.
            /// </summary>
            public int CompareTo(ProductDefinitionEntry other)
            {
                // The order depends on the current culture's string comparison, not on
                // invariant rules.
                return Number.CompareTo(other.Number);
            }

            #endregion

            /// <summary>
            /// Ignores a null culture; otherwise adds or replaces the description for culture.Name,
            /// so the last call for a culture wins. Its only caller is SetLocalizedModelInfo, which
            /// passes standard entries.
            /// </summary>
            public void SetLocalizedDescription(System.Globalization.CultureInfo culture, string description)
            {
                if (culture == null)
                    return;

                if (!_localizedDescriptions.ContainsKey(culture.Name))
                    _localizedDescriptions.Add(culture.Name, description);
                else
                    _localizedDescriptions[culture.Name] = description;
            }

            /// <summary>
            /// Same add-or-replace rule as SetLocalizedDescription, applied to the name.
            /// </summary>
            public void SetLocalizedName(System.Globalization.CultureInfo culture, string name)
            {
                if (culture == null)
                    return;

                if (!_localizedNames.ContainsKey(culture.Name))
                    _localizedNames.Add(culture.Name, name);
                else
                    _localizedNames[culture.Name] = name;
            }

            /// <summary>
            /// Debug text of the form number: name; family: description, built from the
            /// culture-dependent Name and Description and the possibly remapped ProductFamily.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}: {1}; {2}: {3}", Number, Name, ProductFamily, Description);
            }
        }

        #endregion

        #region Nested class LocalizedNameKey

        /// <summary>
        /// Key for the localized company-name lists: a culture plus the English name it translates.
        /// Two separately built keys with equal culture names and equal English names compare as 0,
        /// which is what lets SortedList lookups find an entry with a freshly created key.
        /// </summary>
        private class LocalizedNameKey : IComparable<LocalizedNameKey>
        {
            /// <summary>
            /// CompareTo reads Culture.Name, so a key compared against another must carry a
            /// non-null culture.
            /// </summary>
            public System.Globalization.CultureInfo Culture
            {
                get;
                private set;
            }

            public string EnglishName
            {
                get;
                private set;
            }

            public LocalizedNameKey(System.Globalization.CultureInfo culture, string englishName)
            {
                Culture = culture;
                EnglishName = englishName;
            }

            #region IComparable<LocalizedNameKey> Members

            /// <summary>
            /// Orders by culture name first and by English name second, both with the current
            /// culture's string comparison; keys for different cultures never compare equal even
            /// when their English names match.
            /// </summary>
            public int CompareTo(LocalizedNameKey other)
            {
                int returnValue = 0;

                returnValue = Culture.Name.CompareTo(other.Culture.Name);
                if (returnValue != 0)
                    return returnValue;

                returnValue = EnglishName.CompareTo(other.EnglishName);
                return returnValue;
            }

            #endregion

            public override string ToString()
            {
                return string.Format("{0}: {1}", Culture.Name, EnglishName);
            }
        }

        #endregion

        #region Nested class LocalizedNameInfo

        /// <summary>
        /// Value stored in the localized company-name lists: its key plus the translated text.
        /// LocalizedName has a public setter so SetLocalizedCompanyName can update an existing
        /// entry in place instead of replacing it.
        /// </summary>
        private class LocalizedNameInfo : IComparable<LocalizedNameKey>, IComparable<LocalizedNameInfo>
        {
            public LocalizedNameKey Key
            {
                get;
                private set;
            }

            public string LocalizedName
            {
                get;
                set;
            }

            public LocalizedNameInfo(System.Globalization.CultureInfo culture, string englishName, string localizedName)
            {
                Key = new LocalizedNameKey(culture, englishName);
                LocalizedName = localizedName;
            }

            #region IComparable<LocalizedNameKey> Members

            /// <summary>
            /// Lets an info be compared directly with a bare key by delegating to the key's own
            /// ordering.
            /// </summary>
            public int CompareTo(LocalizedNameKey other)
            {
                return Key.CompareTo(other);
            }

            #endregion

            #region IComparable<LocalizedNameInfo> Members

            public int CompareTo(LocalizedNameInfo other)
            {
                return Key.CompareTo(other.Key);
            }

            #endregion

            public override string ToString()
            {
                return string.Format("{0} => {1}", Key.ToString(), LocalizedName);
            }
        }

        #endregion

        #region Product Definition Database

        /// <summary>
        /// Short company names used as prefixes; PriorCompanyNames and CurrentCompanyNames below
        /// group them for the replace, detect and remove helpers.
        /// </summary>
        public const string CompanyName_Agilent = "Agilent";
        public const string CompanyName_Keysight = "Keysight";
        public const string CompanyName_Alvinor = "Alvinor";

        public const string CompanyNameFull_Agilent = "Agilent Technologies";
        public const string CompanyNameFull_Keysight = "Keysight Technologies";

        /// <summary>
        /// Model numbers, written in uppercase because the lookups uppercase their input before
        /// using it as a key; a constant containing lowercase letters could never be matched there.
        /// </summary>
        public const string CXA_Number = "N9000A";
        public const string CXA_B_Number = "N9000B";
        public const string EXA_Number = "N9010A";
        public const string EXA_B_Number = "N9010B";
        public const string EXA_N_Number = "N9010N";
        public const string MXA_Number = "N9020A";
        public const string MXA_B_Number = "N9020B";
        public const string PXA_Number = "N9030A";
        public const string PXA_B_Number = "N9030B";
        public const string E40N_Number = "N9020N";
        public const string UXA_Number = "N9040B";
        public const string UXA_41B_Number = "N9041B";
        public const string Generic_XSA_Number = "N90X0A";

        public const string MXE_Number = "N9038A";
        public const string MXE_B_Number = "N9038B";
        public const string PXE_Number = "N9048B";

        public const string Elektra_Number = "N9039A";

        public const string EXT_Number = "E6607A";
        public const string EXT_B_Number = "E6607B";
        public const string EXT_C_Number = "E6607C";
        public const string E6630A_Number = "E6630A";
        public const string EXM_Number = "E6640A";
        public const string EXF_Number = "E6650A";
        public const string MWT_Number = "E7760A";
        public const string MWT_B_Number = "E7760B";
        public const string Generic_XXT_Number = "E66XXA";

        public const string Pcserno_Number = "PCSERNO";
        public const string Generic_XApp_Number = "M9XXXA";
        public const string M90XA_Number = "M90XA";

        public const string CXAm_Number = "M9290A";
        public const string M9420A_Number = "M9420A"; 
        public const string M9421A_Number = "M9421A"; 
        public const string RTS_Number = "K8920A";
        public const string RTSm_Number = "M8920A";

        public const string UXM_Number = "E7515A";
        public const string UXM_B_Number = "E7515B";

        public const string NFA_3GHz_Number = "N8973B";
        public const string NFA_7GHz_Number = "N8974B";
        public const string NFA_26GHz_Number = "N8975B";
        public const string NFA_44GHz_Number = "N8976B";

        public const string SPN_3GHz_Number = "SPN9003A";
        public const string SPN_26GHz_Number = "SPN9026A";

        public const string Simulated_XSA_Number = "N90XXB";
        public const string HandheldXApp_Number = "H90XA";

        /// <summary>
        /// Model names are keys of the by-name registry, tried with the input's exact spelling and
        /// then uppercased. A name containing lowercase letters is found only by its exact spelling
        /// unless an uppercase alternate is also registered, as CXAM_UpperName is for CXAm_Name.
        /// UXA_41B_Name, E6630A_Name, HandheldXApp_Name and M90XA_Name reuse their numbers as
        /// names.
        /// </summary>
        public const string CXA_Name = "CXA";
        public const string CXA_B_Name = "CXA-B";
        public const string EXA_Name = "EXA";
        public const string EXA_B_Name = "EXA-B";
        public const string EXA_N_Name = "EXA-N";
        public const string MXA_Name = "MXA";
        public const string MXA_B_Name = "MXA-B";
        public const string PXA_Name = "PXA";
        public const string PXA_B_Name = "PXA-B";
        public const string UXA_Name = "UXA";
        public const string UXA_41B_Name = UXA_41B_Number;
        public const string E40N_Name = "MXA-N";
        public const string Generic_XSA_Name = "xXA";

        public const string MXE_Name = "MXE";
        public const string MXE_B_Name = "MXE-B";
        public const string PXE_Name = "PXE";

        public const string Elektra_Name = "ELEKTRA";
        public const string EXT_Name = "EXT";
        public const string EXT_B_Name = "EXT-B";
        public const string EXT_C_Name = "EXT-C";
        public const string E6630A_Name = E6630A_Number;
        public const string EXM_Name = "EXM";
        public const string EXF_Name = "EXF";
        public const string MWT_Name = "MWT";
        public const string MWT_B_Name = "MWT-B";
        public const string HandheldXApp_Name = HandheldXApp_Number;

        public const string M90XA_Name = M90XA_Number;
        public const string CXAm_Name = "CXA-m";
        public const string CXAM_UpperName = "CXA-M"; // Acceptable alternate name, but we always display the lowercase version
        public const string VXT_Name = "VXT";
        public const string RTS_Name = "RTS";
        public const string RTSm_Name = "RTS-m";
        public const string RTSM_UpperName = "RTS-M"; // Acceptable alternate name, but we always display the lowercase version

        public const string UXM_Name = "UXM";
        public const string UXM_B_NAME = "UXM-5G";
        public const string NFA_Name = "NFA";
        public const string SPN_Name = "SPN";
        public const string Simulated_XSA_Name = "SimXA";

        /// <summary>
        /// Each of the three default host and application names has a private uppercase twin
        /// registered as an alternate name, so input uppercased by GetModelNumberFromModelName
        /// still finds it.
        /// </summary>
        public const string Generic_XXT_Name = "xXT";
        public const string Default_XApp_Name = "X-App";
        private const string Default_XAPP_Name = "X-APP";
        public const string Default_XHost_Name = "X-Host";
        private const string Default_XHOST_Name = "X-HOST";
        public const string Default_MHost_Name = "M-Host";
        private const string Default_MHOST_Name = "M-HOST";

        /// <summary>
        /// Host display identifiers returned by GetDefaultHostDisplay; HostDisplay_Original is also
        /// the default for entries that do not set one and for unknown numbers.
        /// </summary>
        public const string HostDisplay_Original = "WinformsXA";
        public const string HostDisplay_WpfXA = "WpfXA";

        /// <summary>
        /// Company names still recognized in text: ReplacePriorWithCurrentCompanyName swaps them
        /// for the current name, and the contains and remove helpers also look for them.
        /// </summary>
        public static readonly string[] PriorCompanyNames = { CompanyName_Agilent };
        /// <summary>
        /// Names treated as current by ContainsAnyCompanyName and RemoveAllCompanyNames; this list
        /// is separate from _currentCompanyName, which selects the one displayed.
        /// </summary>
        private static readonly string[] CurrentCompanyNames = {CompanyName_Keysight, CompanyName_Alvinor};

        /// <summary>
        /// Standard registry keyed by uppercase number and filled only by the static constructor;
        /// each number appears once and its first registration wins.
        /// </summary>
        private static readonly SortedDictionary<string, ProductDefinitionEntry> m_standardProductsByNumber
            = new SortedDictionary<string, ProductDefinitionEntry>();

        /// <summary>
        /// Standard registry keyed by main and alternate names with the dictionary's default,
        /// case-sensitive string comparer; several names can map to one entry, and a name shared by
        /// several numbers maps to the first entry that registered it.
        /// </summary>
        private static readonly SortedDictionary<string, ProductDefinitionEntry> m_standardProductsByName
            = new SortedDictionary<string, ProductDefinitionEntry>();

        /// <summary>
        /// Run-time registry filled by AddEntry and keyed by trimmed uppercase number. Name lookups
        /// prefer it for mutable numbers and family lookups for PC-family numbers; otherwise it is
        /// consulted after the standard registry, except in GetProductFamilyDescription, which
        /// prefers a manual entry's description.
        /// </summary>
        private static SortedDictionary<string, ProductDefinitionEntry> m_manuallyAddedEntries
            = new SortedDictionary<string, ProductDefinitionEntry>();

        /// <summary>
        /// When true, PC_Instrument entries report XApplication, and Pcserno_Number resolves to
        /// Default_XApp_Name unless a manual entry names it. It is read at each lookup, so it can
        /// be set at any time, but values already returned are not revised.
        /// </summary>
        private static bool m_standaloneApp;

        public static bool IsStandaloneApp
        {
            get => m_standaloneApp;
            set => m_standaloneApp = value;
        }

        // Cache of the flags and values from each ProductFamilyEnum IDs XFamilyAttribute
        private static SortedDictionary<ProductFamilyEnum, XFamilyAttribute> _prodFamilyAttributeCache = new SortedDictionary<ProductFamilyEnum, XFamilyAttribute>();

        /// <summary>
        /// Builds a new array on each read, in the dictionary's key order; it lists standard
        /// numbers only, not those added through AddEntry.
        /// </summary>
        public static string[] ValidInstrumentProductNumbers => m_standardProductsByNumber.Keys.ToArray();

        /// <summary>
        /// Names matched case-insensitively by IsReservedModelName; not every registered name is
        /// here, for example the generic names and VXT_Name are absent.
        /// </summary>
        private static readonly string[] ReservedModelNames =
        {
            CXA_Name, E40N_Name, EXA_Name, MXA_Name, PXA_Name, UXA_Name, CXA_B_Name, EXA_B_Name,
            EXA_N_Name, MXA_B_Name, PXA_B_Name, Simulated_XSA_Name, Elektra_Name, MXE_Name,
            MXE_B_Name, PXE_Name, EXT_Name, EXT_B_Name, E6630A_Name, EXM_Name, EXF_Name, MWT_Name,
            MWT_B_Name, M90XA_Name, CXAm_Name, UXM_Name, UXM_B_NAME, NFA_Name, SPN_Name,
            RTSm_Name, RTS_Name
        };

        /// <summary>
        /// Numbers whose display name a manual entry can replace; IsMutableModelName compares
        /// against these exactly, so callers must pass uppercase numbers.
        /// </summary>
        private static readonly string[] ProductNumbersWithMutableModelNames =
        {
            Generic_XApp_Number, Pcserno_Number, HandheldXApp_Number
        };

        /// <summary>
        /// Matched case-insensitively by AllowsMultipleInstances.
        /// </summary>
        private static readonly string[] ProductNumbersAllowingMultipleInstances =
        {
            Pcserno_Number, Generic_XApp_Number, M90XA_Number, E6630A_Number,
            EXM_Number, EXF_Number, CXAm_Number, UXM_Number, UXM_B_Number,M9420A_Number,M9421A_Number,RTSm_Number
        };

        /// <summary>
        /// Matched case-insensitively by ModelRequiresValidation.
        /// </summary>
        private static readonly string[] ProductNumbersRequiringValidation =
        {
            M90XA_Number, E6630A_Number, EXM_Number, EXF_Number,
            CXAm_Number, UXM_Number, UXM_B_Number, M9420A_Number,M9421A_Number,Simulated_XSA_Number, MWT_Number, MWT_B_Number,RTSm_Number,RTS_Number 
        };

        #endregion

        /// <summary>
        /// Constructor which defines the products that are known
        /// </summary>
        static ProductNames()
        {
            // Builds the family attribute cache before any entry is registered: each enum member
            // name is parsed back to its value and mapped to the XFamilyAttribute on its field.
            // When two names share a value, the ContainsKey check keeps the first name's attribute
            // and skips the rest.
            foreach (string name in Enum.GetNames(typeof(ProductFamilyEnum)))
            {
                ProductFamilyEnum value;

                // A name that fails to parse is traced and skipped, leaving its value out of the
                // cache, so the attribute predicates return false for that family.
                try
                {
                    value = (ProductFamilyEnum) Enum.Parse(typeof(ProductFamilyEnum), name);
                }
                catch (Exception excp)
                {
                    Trace.WriteLine($"{excp.GetType().Name} constructing XFamilyAttribute's ProductFamilyEnum cache: {excp.Message}");
                    continue;
                }

                // Reads the attribute declared on this name's field without looking at inherited
                // attributes; a member without the attribute is cached with a null value.
                FieldInfo fieldInfo = typeof(ProductFamilyEnum).GetField(name);
                XFamilyAttribute idAttribute = fieldInfo.GetCustomAttribute<XFamilyAttribute>(false);

                if (!_prodFamilyAttributeCache.ContainsKey(value))
                    _prodFamilyAttributeCache.Add(value, idAttribute);
            }

            //
            // Add known, predefined entries
            //

            AddPredefinedEntry(CXA_Number, CXA_Name, ProductFamilyEnum.SignalAnalyzer, 3595, defaultHostDisplay: HostDisplay_Original);
            // Registration order matters: AddPredefinedEntry keeps the first entry for a number
            // and for a name, so when several numbers share a main or alternate name, the earliest
            // call here decides what that name resolves to.
            AddPredefinedEntry(EXA_Number, EXA_Name, ProductFamilyEnum.SignalAnalyzer, 2827, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(MXA_Number, MXA_Name, ProductFamilyEnum.SignalAnalyzer, 2571, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(E40N_Number, E40N_Name, ProductFamilyEnum.SignalAnalyzer, 2571, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(PXA_Number, PXA_Name, ProductFamilyEnum.SignalAnalyzer, 3339, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(Elektra_Number, Elektra_Name, ProductFamilyEnum.SignalAnalyzer, 3083, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(Generic_XSA_Number, Generic_XSA_Name, ProductFamilyEnum.SignalAnalyzer, 2571, defaultHostDisplay: HostDisplay_Original);

            // The _B_ entries share their main name with the earlier entry for the same line, so
            // IntentionalDuplicateName lets them through and they are reached by name only through
            // their alternates. For example, GetModelNumberFromModelName on CXA_Name yields
            // CXA_Number, while CXA_B_Name yields CXA_B_Number.
            AddPredefinedEntry(CXA_B_Number, CXA_Name, ProductFamilyEnum.SignalAnalyzer, 6667, altNames: new[] { CXA_B_Name, "CXA_B", "CXA B", "CXAB" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(EXA_B_Number, EXA_Name, ProductFamilyEnum.SignalAnalyzer, 6923, altNames: new[] { EXA_B_Name, "EXA_B", "EXA B", "EXAB" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(EXA_N_Number, EXA_Name, ProductFamilyEnum.SignalAnalyzer, 6923, altNames: new[] { EXA_N_Name, "EXA_N", "EXA N", "EXAN" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(MXA_B_Number, MXA_Name, ProductFamilyEnum.SignalAnalyzer, 7179, altNames: new[] { MXA_B_Name, "MXA_B", "MXA B", "MXAB" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(PXA_B_Number, PXA_Name, ProductFamilyEnum.SignalAnalyzer, 7435, altNames: new[] { PXA_B_Name, "PXA_B", "PXA B", "PXAB" }, defaultHostDisplay: HostDisplay_WpfXA);
            // UXA_Number registers UXA_Name first, so the following UXA_41B_Number entry is
            // reached by name only through its alternates.
            AddPredefinedEntry(UXA_Number, UXA_Name, ProductFamilyEnum.SignalAnalyzer, 6411, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(UXA_41B_Number, UXA_Name, ProductFamilyEnum.SignalAnalyzer, 6411, altNames: new[] { UXA_41B_Name, "UXA_41B", "UXA 41B" }, defaultHostDisplay: HostDisplay_WpfXA);
            // Simulated_XSA_Name is both the main name and the first alternate; the alternate is
            // skipped because the main name already holds that key.
            AddPredefinedEntry(Simulated_XSA_Number, Simulated_XSA_Name, ProductFamilyEnum.SignalAnalyzer, 6411, altNames: new[] { Simulated_XSA_Name, "SIMXA", "SIM_XA", "Simulated xSA" }, defaultHostDisplay: HostDisplay_WpfXA);
            // Both SPN entries use their numbers as main names and list SPN_Name as an alternate;
            // only this first call adds it, so SPN_Name resolves to SPN_3GHz_Number.
            AddPredefinedEntry(SPN_3GHz_Number, SPN_3GHz_Number, ProductFamilyEnum.SignalAnalyzer, 771, altNames: new[] { SPN_Name, "SPN_3GHz", "SPN-3GHz", "SPN_3", "SPN-3", "SPN 3", "SPN3" }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(SPN_26GHz_Number, SPN_26GHz_Number, ProductFamilyEnum.SignalAnalyzer, 806, altNames: new[] { SPN_Name, "SPN_26GHz", "SPN-26GHz", "SPN_26", "SPN-26", "SPN 26", "SPN26" }, defaultHostDisplay: HostDisplay_Original);

            // MXE_B_Name differs from MXE_Name, so no duplicate handling is involved and all of
            // its alternates are added.
            AddPredefinedEntry(MXE_Number, MXE_Name, ProductFamilyEnum.EMI_Receiver, 3851, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(MXE_B_Number, MXE_B_Name, ProductFamilyEnum.EMI_Receiver, 3851, altNames: new[] { "MXE_B", "MXEB", "MXE B" }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(PXE_Number, PXE_Name, ProductFamilyEnum.EMI_Receiver, 3851, defaultHostDisplay: HostDisplay_WpfXA);

            // The EXT_ entries pass explicit descriptions, so the family short description is not
            // used for them.
            AddPredefinedEntry(EXT_Number, EXT_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Communications Test Set", defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(EXT_B_Number, EXT_B_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Communications Test Set", altNames: new[] { "EXT_B", "EXT B", "EXTB" }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(EXT_C_Number, EXT_C_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Communications Test Set", altNames: new[] { "EXT_C", "EXT C", "EXTC" }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(E6630A_Number, E6630A_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Connectivity Test Set", altNames: new[] { "WXT" }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(EXM_Number, EXM_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Test Set", defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(EXF_Number, EXF_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, "Wireless Test Set", defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(Generic_XXT_Number, Generic_XXT_Name, ProductFamilyEnum.NCP_OneBoxTester, 4107, defaultHostDisplay: HostDisplay_Original);

            // These PC entries share one USB ID. Once AddEntry registers the same number,
            // FindProductDefinition takes their family and description from the manual registry
            // instead.
            AddPredefinedEntry(Pcserno_Number, Default_XHost_Name, ProductFamilyEnum.PC_Instrument, 0x0A0B, altNames: new[] {Default_XHOST_Name, "PC_INST"}, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(Generic_XApp_Number, Default_XApp_Name, ProductFamilyEnum.PC_Instrument, 0x0A0B, altNames: new[] {Default_XAPP_Name, "PC", "PC_APP"}, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(M90XA_Number, M90XA_Name, ProductFamilyEnum.PC_Instrument, 0x0A0B, "Modular X-Series Applications", altNames: new[] {Default_MHost_Name, Default_MHOST_Name, "M_HOST"}, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(CXAm_Number, CXAm_Name, ProductFamilyEnum.ModularSweptSA, 3595, "PXIe Signal Analyzer", altNames: new[] { "CXI", "CXAm", CXAM_UpperName, "CXA_m", "CXA_M" }, defaultHostDisplay: HostDisplay_Original);
            // M9420A_Number and M9421A_Number share VXT_Name, one of the intentional duplicates,
            // so the name resolves to M9420A_Number; each number is also added as its own
            // alternate name so it can be looked up by name.
            AddPredefinedEntry(M9420A_Number, VXT_Name, ProductFamilyEnum.ModularTRX, 3595, "Vector Transceiver", altNames: new[] { $"{VXT_Name}_9420", M9420A_Number }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(M9421A_Number, VXT_Name, ProductFamilyEnum.ModularTRX, 3595, "Vector Transceiver", altNames: new[] { $"{VXT_Name}_9421", M9421A_Number }, defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(UXM_Number, UXM_Name, ProductFamilyEnum.BSE_OneBoxTester, 4107, "X-Series Measurement Application", defaultHostDisplay: HostDisplay_Original);
            AddPredefinedEntry(UXM_B_Number, UXM_B_NAME, ProductFamilyEnum.BSE_OneBoxTester, 4107, "X-Series Measurement Application", altNames: new[] { "UXM-B", "UXM_B" }, defaultHostDisplay: HostDisplay_WpfXA);

            // All four NFA_ numbers share NFA_Name, which resolves to the first, NFA_3GHz_Number;
            // the frequency-specific alternates reach the others.
            AddPredefinedEntry(NFA_3GHz_Number, NFA_Name, ProductFamilyEnum.NoiseFigureAnalyzer, 7691, "Noise Figure Analyzer", altNames: new[] { "NFA_3GHz", "NFA-3GHz", "NFA-3", "NFA_3", "NFA 3" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(NFA_7GHz_Number, NFA_Name, ProductFamilyEnum.NoiseFigureAnalyzer, 7947, "Noise Figure Analyzer", altNames: new[] { "NFA_7GHz", "NFA-7GHz", "NFA-7", "NFA_7", "NFA 7" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(NFA_26GHz_Number, NFA_Name, ProductFamilyEnum.NoiseFigureAnalyzer, 8203, "Noise Figure Analyzer", altNames: new[] { "NFA_26GHz", "NFA-26GHz", "NFA-26", "NFA_26", "NFA 26" }, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(NFA_44GHz_Number, NFA_Name, ProductFamilyEnum.NoiseFigureAnalyzer, 8459, "Noise Figure Analyzer", altNames: new[] { "NFA_44GHz", "NFA-44GHz", "NFA-44", "NFA_44", "NFA 44" }, defaultHostDisplay: HostDisplay_WpfXA);

            AddPredefinedEntry(MWT_Number, MWT_Name, ProductFamilyEnum.NCP_WidebandOBT, 0x100B, defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(MWT_B_Number, MWT_B_Name, ProductFamilyEnum.NCP_WidebandOBT, 0x100B, defaultHostDisplay: HostDisplay_WpfXA);

            // Uses its number as its name and has no alternates; because the number is mutable, a
            // manual entry can replace the name.
            AddPredefinedEntry(HandheldXApp_Number, HandheldXApp_Number, ProductFamilyEnum.HandheldXApp, 0x190B, defaultHostDisplay: HostDisplay_WpfXA);

            // RTSm_Number and RTS_Number are registered last with distinct names, and each number
            // is also added as an alternate name.
            AddPredefinedEntry(RTSm_Number, RTSm_Name, ProductFamilyEnum.ModularRadioTest, 0x0E0B, "PXIe Radio Test Set", altNames: new[] {RTSm_Number, RTSM_UpperName, "RTS_m"},
                defaultHostDisplay: HostDisplay_WpfXA);
            AddPredefinedEntry(RTS_Number, RTS_Name, ProductFamilyEnum.RadioTestInst, 0x0E0B, "Radio Test Set", altNames: new[] {RTS_Number},
                defaultHostDisplay: HostDisplay_WpfXA);
        } // End static constructor

        /// <summary>
        /// Registers one standard entry. A null or empty description becomes the family's short
        /// description, with unknown families ignored silently. A number already present skips the
        /// whole call. The main name is added only if unused; if it is taken and is not an
        /// intentional duplicate, the call stops with the number registered but no alternates.
        /// Alternates already present are skipped, so they keep pointing at the first entry that
        /// claimed them.
        /// </summary>
        private static void AddPredefinedEntry(string number, string name, ProductFamilyEnum family, int usbId,
            string desc = null, string[] altNames = null, string defaultHostDisplay = HostDisplay_Original)
        {
            if (string.IsNullOrEmpty(desc))
                desc = GetProductFamilyShortDescription(family, SilentlyIgnoreError);

            var newInfo = new ProductDefinitionEntry(number, name, desc, family, usbId, defaultHostDisplay);
            if (m_standardProductsByNumber.ContainsKey(newInfo.Number)) // Don't duplicate numbers
                return;

            m_standardProductsByNumber.Add(newInfo.Number, newInfo);
            // For an intentional duplicate the main name keeps mapping to the earlier entry and
            // execution continues to the alternates; for example, the EXA_N_Number call finds
            // EXA_Name taken, is let through, and adds EXA_N_Name and its other spellings.
            if (m_standardProductsByName.ContainsKey(newInfo.Name)) // Don't duplicate names
            {
                if (!IntentionalDuplicateName(newInfo.Name))
                    return;
            }
            else
                m_standardProductsByName.Add(newInfo.Name, newInfo);

            if (altNames != null)
            {
                foreach (var altName in altNames)
                {
                    if (!m_standardProductsByName.ContainsKey(altName)) // Don't duplicate names
                    {
                        m_standardProductsByName.Add(altName,
                            newInfo); // subsequent main names create their own instances of ProductDefinitionEntry
                    }
                }
            }
        }

        /// <summary>
        /// Main names that several numbers may share. A shared name not listed here makes
        /// AddPredefinedEntry drop the later entry's alternate names, though its number stays
        /// registered.
        /// </summary>
        private static bool IntentionalDuplicateName(string name)
        {
            switch (name)
            {
                case CXA_Name:
                case EXA_Name:
                case MXA_Name:
                case PXA_Name:
                case Simulated_XSA_Name:
                case UXA_Name:
                case NFA_Name:
                case SPN_Name:
                case VXT_Name:
                case MWT_Name:
                    return true;
            }

            return false;
        }

        #region Public static methods

        /// <summary>
        /// Resolves a display name for a number. Mutable numbers consult the manual registry first,
        /// so a name set through AddEntry wins over the standard one. Other numbers check the
        /// standard registry and then the manual one, and an unknown number yields EXA_Name. A null
        /// number throws.
        /// </summary>
        public static string GetModelNameFromModelNumber(string modelNum, OnUnknownValueDelegate onUnknownModelNum)
        {
            // Capitalize for consistency

            modelNum = modelNum.ToUpperInvariant();

            //
            // If this is PCSERNO or another mutable M9...A model name, then override the standard name (e.g., X-App/X-Host
            // or M9048A) with the user-defined one (e.g., EXA, CXI, etc.) from the m_manuallyAddedEntries list
            // (assuming that's not empty).
            //
            if (IsMutableModelName(modelNum))
            {
                if (modelNum.Equals(Pcserno_Number)) // We need to do this since PCSERNO is xHost for hardware but xApp for software
                {
                    // Trace for Pcserno_Number: a manual entry's name wins; otherwise a standalone
                    // app gets Default_XApp_Name; otherwise execution falls through to the
                    // standard entry, whose name is Default_XHost_Name.
                    if (m_manuallyAddedEntries.ContainsKey(modelNum))
                        return m_manuallyAddedEntries[modelNum].Name;
                    if (m_standaloneApp)
                        return Default_XApp_Name;
                }
                else if (m_manuallyAddedEntries.ContainsKey(modelNum))
                {
                    return m_manuallyAddedEntries[modelNum].Name;
                }
            }

            string name = "";
            if (m_standardProductsByNumber.ContainsKey(modelNum))
                name = m_standardProductsByNumber[modelNum].Name;
            else if (m_manuallyAddedEntries.ContainsKey(modelNum))
                name = m_manuallyAddedEntries[modelNum].Name;
            else
            {
                name = EXA_Name; // Default value, if we don't have a match

                // A number of "0" gets the default without invoking the callback; any other
                // unknown number is reported together with the default it received.
                if (!modelNum.Equals("0"))
                    onUnknownModelNum(
                        string.Format("Unknown model number '{0}', using '{1}'; please update ProductNames static constructor",
                            modelNum, name));
            }

            return name;
        }
        
        /// <summary>
        /// Resolves a name to a number, defaulting to EXA_Number and reporting when nothing
        /// matches. A leading prior company name is stripped, then the by-name registry is tried
        /// with the exact and the uppercased spelling, and last the manual entries are scanned by
        /// exact Name. For example, "cxa_b" misses exactly, uppercases to an alternate of
        /// CXA_B_Number and returns that number. A null name throws.
        /// </summary>
        public static string GetModelNumberFromModelName(string modelName,
            OnUnknownValueDelegate onUnknownModelName)
        {
            // Convert the old name with the prior company name prefix (e.g., "Agilent CXA") to the plain model name,
            // because the model number lookup logic below depends on that.

            string modelNum = EXA_Number; // Default

            // StartsWith with a string argument compares case-sensitively under the current
            // culture; the remainder is trimmed so the separating space does not reach the
            // dictionary lookup.
            if (modelName.StartsWith(CompanyName_Agilent))
                modelName = modelName.Substring(CompanyName_Agilent.Length).Trim();

            var modelNameUC = modelName.ToUpperInvariant();

            if (m_standardProductsByName.ContainsKey(modelName))
                modelNum = m_standardProductsByName[modelName].Number;
            else if (m_standardProductsByName.ContainsKey(modelNameUC))
                modelNum = m_standardProductsByName[modelNameUC].Number;
            else
            {
                bool foundModel = false;
                // Manual entries are compared by their current Name, which follows Culture, with
                // ordinal case-sensitive equality; the first match in number order wins.
                foreach (ProductDefinitionEntry entry in m_manuallyAddedEntries.Values)
                {
                    if (entry.Name == modelName)
                    {
                        modelNum = entry.Number;
                        foundModel = true;
                        break;
                    }
                }

                if (!foundModel)
                { 
                    modelNum = EXA_Number; // Default value, if we don't have a match

                    onUnknownModelName(string.Format("Unknown model name '{0}', using '{1}'; please update ProductNames static constructor", modelName, modelNum));
                }
            }

            return modelNum;
        }

        /// <summary>
        /// Takes the family from FindProductDefinition, so for PC-family numbers a manual entry's
        /// family takes precedence, and the standalone remap of PC_Instrument applies. An unknown
        /// number yields SignalAnalyzer and is reported.
        /// </summary>
        public static ProductFamilyEnum GetProductFamilyFromModelNumber(string modelNum, OnUnknownValueDelegate onUnknownModelNum)
        {
            // Capitalize for consistency
            //
            // Note this only works for strict model numbers, not full firmware named like X-Host
            //

            modelNum = modelNum.ToUpperInvariant();

            ProductFamilyEnum productFamily = ProductFamilyEnum.SignalAnalyzer; // Default


            ProductDefinitionEntry entry = FindProductDefinition(modelNum);
            if (entry != null)
                productFamily = entry.ProductFamily;
            else
            {
                productFamily = ProductFamilyEnum.SignalAnalyzer; // Default

                onUnknownModelNum(string.Format("Unknown model number '{0}', using '{1}'; please update ProductNames static constructor", modelNum, productFamily.ToString()));
            }

            return productFamily;
        }
        
        /// <summary>
        /// Shared entry lookup behind the family and description queries. It expects an already
        /// uppercased number and returns null when neither registry knows it.
        /// </summary>
        private static ProductDefinitionEntry FindProductDefinition(string modelNum)
        {
            ProductDefinitionEntry entry = null;

            if (m_standardProductsByNumber.ContainsKey(modelNum))
            {
                entry = m_standardProductsByNumber[modelNum];

                //
                // PCSERNO and M90XA entries are a special case.  The significant information (e.g., the ProductFamily) is located
                // in the m_manuallyAddedEntries list (since in production environments we don't know in advance the role that the 
                // M9046A will be playing).  So for these items, we pull the ProductFamily from the manual registry and ignore
                // the standard registry.  For all other product numbers, we use the standard registry since that is authoritative.
                //
                ProductFamilyEnum productFamily = entry.ProductFamily;
                // XApplication is tested as well because ProductFamily reports that family for
                // PC_Instrument entries in a standalone app; testing PC_Instrument alone would
                // skip the manual entry there.
                if ((productFamily == ProductFamilyEnum.PC_Instrument || productFamily == ProductFamilyEnum.XApplication) &&
                    m_manuallyAddedEntries.ContainsKey(modelNum))
                {
                    entry = m_manuallyAddedEntries[modelNum];
                }
            }
            else if (m_manuallyAddedEntries.ContainsKey(modelNum))
            {
                entry = m_manuallyAddedEntries[modelNum];
            }
            return entry;
        }

        /// <summary>
        /// Starts from the family's short description, then replaces it with the description of the
        /// first manual entry, in number order, whose family matches. For example, after AddEntry
        /// registers a PC_Instrument number with its own description, that text is returned for
        /// PC_Instrument. The callback reaches the short-description lookup only.
        /// </summary>
        public static string GetProductFamilyDescription(ProductFamilyEnum prodFamily,
            OnUnknownValueDelegate onUnknownProductFamily)
        {
            string description = GetProductFamilyShortDescription(prodFamily, onUnknownProductFamily);

            foreach (ProductDefinitionEntry entry in m_manuallyAddedEntries.Values)
            {
                if (entry.ProductFamily == prodFamily)
                {
                    description = entry.Description;
                    break;
                }
            }

            return description;
        }

        /// <summary>
        /// Maps a family to a fixed English phrase; nothing here is localized. An unmapped family
        /// keeps the initial "Signal Analyzer" text and is reported. AddEntry looks for these
        /// phrases inside descriptions, so changing one changes how descriptions are classified.
        /// </summary>
        public static string GetProductFamilyShortDescription(ProductFamilyEnum prodFamily,
            OnUnknownValueDelegate onUnknownProductFamily)
        {
            string description = "Signal Analyzer";

            switch (prodFamily)
            {
                case ProductFamilyEnum.SignalAnalyzer:
                    description = "Signal Analyzer";
                    break;

                case ProductFamilyEnum.NCP_OneBoxTester:
                    description = "Test Set";
                    break;

                case ProductFamilyEnum.EMI_Receiver:
                    description = "EMI Receiver";
                    break;

                case ProductFamilyEnum.PC_Instrument:
                    description = "PC Instrument";
                    break;

                case ProductFamilyEnum.XApplication:
                    description = "PC Application";
                    break;

                case ProductFamilyEnum.ModularSweptSA:
                    description = "Modular SA";
                    break;

                case ProductFamilyEnum.ModularTRX:
                    description = "Modular TRX";
                    break;

                case ProductFamilyEnum.BSE_OneBoxTester:
                    description = "BSE Test Set";
                    break;

                case ProductFamilyEnum.NoiseFigureAnalyzer:
                    description = "Noise Figure Analyzer";
                    break;

                case ProductFamilyEnum.NCP_WidebandOBT:
                    description = "Wideband Transceiver";
                    break;

                case ProductFamilyEnum.HandheldXApp:
                    description = "Measurement Application for Handheld";
                    break;
                    
                case ProductFamilyEnum.RadioTestInst:
                    description = "Radio Test Set";
                    break;

                case ProductFamilyEnum.ModularRadioTest:
                    description = "PXIe Radio Test Set";
                    break;

                default:
                    onUnknownProductFamily(string.Format(
                        "Unknown product family '{0}', using '{1}'; please update ProductNames.GetProductFamilyDescription()",
                        prodFamily.ToString(), description));
                    break;
            }

            return description;
        }

        /// <summary>
        /// Returns the entry's Description, localized for Culture when a translation was set, and
        /// for PC-family numbers possibly taken from the manual registry. The initial default is
        /// computed for SignalAnalyzer, a mapped family, so the callback fires only for an unknown
        /// number.
        /// </summary>
        public static string GetProductFamilyDescriptionFromModelNumber(string modelNum,
            OnUnknownValueDelegate onUnknownModelNum)
        {
            //
            // Capitalize for consistency
            //
            // Note this only works for strict model numbers, not full firmware named like X-Host
            //

            modelNum = modelNum.ToUpperInvariant();

            string description = GetProductFamilyShortDescription(ProductFamilyEnum.SignalAnalyzer, onUnknownModelNum);

            ProductDefinitionEntry entry = FindProductDefinition(modelNum);
            if (entry != null)
                description = entry.Description;
            else
                onUnknownModelNum(string.Format("Unknown model number '{0}', using '{1}'; please update ProductNames static constructor", modelNum, description));

            return description;
        }

        /// <summary>
        /// Only the standard registry is consulted; a number registered only through AddEntry is
        /// reported and gets the default ID.
        /// </summary>
        public static int GetUsbModelIdFromModelnumber(string modelNum, OnUnknownValueDelegate onUnknownModelNum)
        {
            //
            // Capitalize for consistency
            //
            // Note this only works for strict model numbers, not full firmware named like X-Host
            //

            modelNum = modelNum.ToUpperInvariant();

            const int defaultUsbModelID = 0x0A0B; // N9020A

            int usbModelId = defaultUsbModelID; // Default

            //
            // As in GetProductFamily(), we don't need to differentiate the registries.
            //
            if (m_standardProductsByNumber.ContainsKey(modelNum))
                usbModelId = m_standardProductsByNumber[modelNum].UsbID;
            else
                onUnknownModelNum(string.Format("Unknown model number '{0}', using '{1}'; please update ProductNames static constructor", modelNum, usbModelId.ToString()));

            return usbModelId;
        }

        /// <summary>
        /// Maps each family to its default physics configuration name. NCP_WidebandOBT returns a
        /// model number constant instead of a file name, and ModularTRX shares its file name with
        /// both radio-test families. Unknown families are reported and get the signal-analyzer
        /// group's value.
        /// </summary>
        public static string GetProductFamilyDefaultPhysicsConfigName(ProductFamilyEnum prodFamily, OnUnknownValueDelegate onUnknownProductFamily)
        {
            switch (prodFamily)
            {
                case ProductFamilyEnum.SignalAnalyzer:
                case ProductFamilyEnum.EMI_Receiver:
                case ProductFamilyEnum.PC_Instrument:
                case ProductFamilyEnum.XApplication:
                case ProductFamilyEnum.ModularSweptSA:
                case ProductFamilyEnum.BSE_OneBoxTester:
                case ProductFamilyEnum.NoiseFigureAnalyzer:
                case ProductFamilyEnum.HandheldXApp:
                    return @"Genova";

                case ProductFamilyEnum.ModularTRX:
                    return "M9420AModules.config";

                case ProductFamilyEnum.NCP_OneBoxTester:
                    return @"E6640AModules.config#TRX1";

                case ProductFamilyEnum.NCP_WidebandOBT:
                    return MWT_Number;

                case ProductFamilyEnum.RadioTestInst:
                case ProductFamilyEnum.ModularRadioTest:
                    return "M9420AModules.config";

                default:
                    onUnknownProductFamily(string.Format("Unknown product family {0}. Please update ProductNames.GetProductFamilyDefaultPhysicsConfigName().", prodFamily));

                    return @"Genova";
            }
        }

        /// <summary>
        /// Maps a family to where its model and serial number come from; unknown families are
        /// reported and get Instrument, the signal-analyzer group's value.
        /// </summary>
        public static xSAModelSerNumSource GetProductFamilyDefaultxSAModelSerNumSource(ProductFamilyEnum prodFamily, OnUnknownValueDelegate onUnknownProductFamily)
        {
            switch (prodFamily)
            {
                case ProductFamilyEnum.SignalAnalyzer:
                case ProductFamilyEnum.EMI_Receiver:
                case ProductFamilyEnum.PC_Instrument:
                case ProductFamilyEnum.XApplication:
                case ProductFamilyEnum.NoiseFigureAnalyzer:
                    return xSAModelSerNumSource.Instrument;

                case ProductFamilyEnum.ModularSweptSA:
                case ProductFamilyEnum.ModularTRX:
                    return xSAModelSerNumSource.Module;

                case ProductFamilyEnum.NCP_OneBoxTester:
                    return xSAModelSerNumSource.ConfigFile;

                case ProductFamilyEnum.BSE_OneBoxTester:
                case ProductFamilyEnum.HandheldXApp:
                    return xSAModelSerNumSource.ConfigFile;

                case ProductFamilyEnum.NCP_WidebandOBT:
                    return xSAModelSerNumSource.ConfigFile;

                case ProductFamilyEnum.RadioTestInst:
                case ProductFamilyEnum.ModularRadioTest:
                    return xSAModelSerNumSource.ConfigFile;

                default:
                    onUnknownProductFamily(string.Format("Unknown product family {0}. Please update ProductNames.GetProductFamilyDefaultxSAModelSerNumSource().", prodFamily));

                    return xSAModelSerNumSource.Instrument;
            }
        }

        /// <summary>
        /// Maps each family to one of its registered numbers, with PC_Instrument and XApplication
        /// both mapped to M90XA_Number; unknown families are reported and get EXA_Number.
        /// </summary>
        public static string GetProductFamilyDefaultModelNumber(ProductFamilyEnum prodFamily, OnUnknownValueDelegate onUnknownProductFamily)
        {
            switch (prodFamily)
            {
                case ProductFamilyEnum.BSE_OneBoxTester: return UXM_Number;
                case ProductFamilyEnum.EMI_Receiver: return MXE_Number;
                case ProductFamilyEnum.ModularSweptSA: return CXAm_Number;
                case ProductFamilyEnum.ModularTRX: return M9420A_Number;
                case ProductFamilyEnum.NCP_OneBoxTester: return EXM_Number;
                case ProductFamilyEnum.NoiseFigureAnalyzer: return NFA_3GHz_Number;
                case ProductFamilyEnum.PC_Instrument: return M90XA_Number;
                case ProductFamilyEnum.SignalAnalyzer: return EXA_Number;
                case ProductFamilyEnum.XApplication: return M90XA_Number;
                case ProductFamilyEnum.NCP_WidebandOBT: return MWT_Number;
                case ProductFamilyEnum.HandheldXApp: return HandheldXApp_Number;
                case ProductFamilyEnum.ModularRadioTest: return RTSm_Number;
                case ProductFamilyEnum.RadioTestInst: return RTS_Number; 
                
                default:
                    onUnknownProductFamily(string.Format("Unknown product family {0}. Please update ProductNames.GetProductFamilyDefaultModelNumber().", prodFamily));

                    return EXA_Number;
            }
        }

        #region Works with new ProductFamilyEnum

        // Convenience methods - IDs Family enumerators that have specific XFamilyAttribute flags
        // Flags on our IDs enumerators allows us to use code rather than a comparision string to check if an instrument has a desired capability
        public static bool ProductFamilyHasAttribute(ProductFamilyEnum prodFamily, XFamilyUsage value)
        {
           // None requests nothing and is always satisfied, even for a family missing from the
           // cache.
           if (value == XFamilyUsage.None)
                return true;
            // A family with no cache entry, such as one whose name failed to parse in the static
            // constructor, has no flags and returns false.
            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            // NOTE: Matching won't be correct unless single (not combined?) flags are used from the nested XFamilyX declarations
            return (attribute.Usage & value) == value; // All asked for bit flags are asserted so TRUE
        }

        /// <summary>
        /// True when the family has at least one of the mask's bits; for example, a mask of Module
        /// | Application matches a family flagged with either one, which is how IsLxiCompliant uses
        /// it.
        /// </summary>
        public static bool ProductFamilyHasAnyAttribute(ProductFamilyEnum prodFamily, XFamilyUsage mask)
        {
            if (mask == XFamilyUsage.None)
                return true;
            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            return (attribute.Usage & mask) != 0; // If still have bits after the mask, something asserts at least one
        }

        /// <summary>
        /// Same rules as the XFamilyUsage overload, applied to the attribute's Market flags.
        /// </summary>
        public static bool ProductFamilyHasAttribute(ProductFamilyEnum prodFamily, XFamilyMarket value)
        {
            if (value == XFamilyMarket.None)
                return true;

            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            // NOTE: Matching won't be correct unless single (not combined?) flags are used from the nested XFamilyX declarations
            return (attribute.Market & value) == value;  // All asked for bit flags are asserted so TRUE
        }

        /// <summary>
        /// Any-bit test over the Market flags, with the same None and cache rules.
        /// </summary>
        public static bool ProductFamilyHasAnyAttribute(ProductFamilyEnum prodFamily, XFamilyMarket mask)
        {
            if (mask == XFamilyMarket.None)
                return true;
            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            return (attribute.Market & mask) != 0; // If still have bits after the mask, something asserts at least one
        }

        /// <summary>
        /// Same rules again, over the Miscellaneous flags.
        /// </summary>
        public static bool ProductFamilyHasAttribute(ProductFamilyEnum prodFamily, XFamilyMisc value)
        {
            if (value == XFamilyMisc.None)
                return true;

            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            // NOTE: Matching won't be correct unless single (not combined?) flags are used from the nested XFamilyX declarations
            return (attribute.Miscellaneous & value) == value; // All asked for bit flags are asserted so TRUE
        }

        /// <summary>
        /// Any-bit test over the Miscellaneous flags.
        /// </summary>
        public static bool ProductFamilyHasAnyAttribute(ProductFamilyEnum prodFamily, XFamilyMisc mask)
        {
            if (mask == XFamilyMisc.None)
                return true;
            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            XFamilyAttribute attribute = _prodFamilyAttributeCache[prodFamily];

            return (attribute.Miscellaneous & mask) != 0; // If still have bits after the mask, something asserts at least one
        }

        // Using a specific single flag from the XAttributeX enums should be used first
        // Or if a specific flag combination is desired, use this method with the up to 3 combined flags
        public static bool ProductFamilyHasAttribute(ProductFamilyEnum prodFamily, XFamilyUsage usage, XFamilyMarket market, XFamilyMisc misc = XFamilyMisc.None)
        {
            // The cache check comes first, so an uncached family returns false even when all three
            // arguments are None, which each single-dimension overload alone would report as true.
            // None for any one dimension leaves that dimension unconstrained.
            if (!_prodFamilyAttributeCache.ContainsKey(prodFamily))
                return false;

            return ProductFamilyHasAttribute(prodFamily, usage) &&
                   ProductFamilyHasAttribute(prodFamily, market) &&
                   ProductFamilyHasAttribute(prodFamily, misc);
        }

        #endregion
        #region Miscellaneous methods which aren't really attributes predicates, or maybe are

        /// <summary>
        /// Invariant, case-insensitive match against ProductNumbersAllowingMultipleInstances; the
        /// number is not trimmed, and a null number throws.
        /// </summary>
        public static bool AllowsMultipleInstances(string modelNum)
        {
            foreach (var number in ProductNumbersAllowingMultipleInstances)
            {
                if (modelNum.Equals(number, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same matching as AllowsMultipleInstances, over ProductNumbersRequiringValidation.
        /// </summary>
        public static bool ModelRequiresValidation(string modelNum)
        {
            foreach (var number in ProductNumbersRequiringValidation)
            {
                if (modelNum.Equals(number, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Registers or replaces a run-time entry. The number is trimmed and uppercased; a null or
        /// empty number is ignored. The family comes from the family argument parsed
        /// case-insensitively as an enum name, else from the description, else from an existing
        /// standard entry, else SignalAnalyzer. The USB ID comes from the standard entry, else an
        /// earlier manual entry, else MXA_Number's entry, and the host display is always the
        /// default.
        /// </summary>
        public static void AddEntry(string number, string name, string desc, string family = null)
        {
            // Basic parameter check
            if (string.IsNullOrEmpty(number))
                return;

            // Capitalize for consistency
            number = number.Trim().ToUpperInvariant();

            //
            // If there's an existing entry in our standard registry, we're requiring that new ProductFamily or 
            // non-existant ProductFamily values match the standard registry.
            //
            // (Note that if it's M90XA or PCSERNO, that there is an existing entry, but it's overriden below by
            // whatever's in the manual registry.)
            //
            ProductDefinitionEntry existingStandardEntry = null;
            if (m_standardProductsByNumber.ContainsKey(number))
                existingStandardEntry = m_standardProductsByNumber[number];

            var productFamily = ProductFamilyEnum.SignalAnalyzer; // Default

            bool foundProductFamily = false;

            // Check that if we did pass in a family that references a supported product family
            if (!string.IsNullOrEmpty(family))
            {
                try
                {
                    // Enum.Parse also accepts numeric strings, so a family given as a number
                    // parses even when it matches no named member.
                    productFamily = (ProductFamilyEnum)Enum.Parse(typeof(ProductFamilyEnum), family, true);
                    foundProductFamily = true;
                }
                catch
                {
                    foundProductFamily = false;
                }
            }

            // Without a usable family, the description is scanned for the longest family
            // description it contains, so "Radio Test Set" is not taken for "Test Set"; of equal
            // lengths the first in enum value order wins. This throws when desc is null.
            if (!foundProductFamily)
            {
                int matchedLength = -1;
                foreach (ProductFamilyEnum prodFam in Enum.GetValues(typeof(ProductFamilyEnum)))
                {
                    // GetProductFamilyDescription is used instead of the short form, so a manual
                    // entry already registered for a family contributes its description as the
                    // phrase searched for.
                    string description = GetProductFamilyDescription(prodFam, AddEntryUnknownFamily);

                    if (desc.Contains(description) && description.Length > matchedLength)
                    {
                        productFamily = prodFam;
                        foundProductFamily = true;
                        matchedLength = description.Length;
                    }
                }
            }

            // A standard entry supplies the family only when neither the argument nor the
            // description produced one.
            if (!foundProductFamily && existingStandardEntry != null)
            {
                productFamily = existingStandardEntry.ProductFamily;
                foundProductFamily = true;
            }

            // MXA_Number is registered by the static constructor on its first call for that
            // number, so this index always finds an entry.
            int usbModelId = m_standardProductsByNumber[MXA_Number].UsbID; // Default

            if (existingStandardEntry != null)
                usbModelId = m_standardProductsByNumber[number].UsbID;
            else if (m_manuallyAddedEntries.ContainsKey(number)) // If we already have an array entry, use the existing value
                usbModelId = m_manuallyAddedEntries[number].UsbID;

            // Make a new entry

            var newInfo = new ProductDefinitionEntry(number, name, desc, productFamily, usbModelId);

            // If this is an existing standard entry, we don't want to mess with a few things 
            // that are always defined (e.g., name, family), especially if we've been passed in
            // bad data by the caller.
            if (existingStandardEntry != null && !IsMutableModelName(number))
            {
                // For a standard number that is not mutable, a name or family differing from the
                // standard entry makes the call return with nothing stored. For example,
                // MXA_Number with another name is dropped, while MXA_Name with no family argument
                // and a description containing no family phrase is stored with the standard
                // family.
                string existingName = existingStandardEntry.Name;
                ProductFamilyEnum existingFamily = existingStandardEntry.ProductFamily;
                if (existingName != name || productFamily != existingFamily)
                    return;
            }

            // Check for existing dictionary entry & overwrite or add as appropriate

            if (m_manuallyAddedEntries.ContainsKey(number))
            {
                // An existing manual entry is replaced whole by the new one, and the trace reports
                // an update instead of an addition.
                m_manuallyAddedEntries[number] = newInfo;

                Trace.WriteLine(string.Format(
                    "Updating manually defined product name info: number='{0}', name='{1}', desc='{2}'", number, name,
                    desc));
                return;
            }

            m_manuallyAddedEntries.Add(number, newInfo);

            Trace.WriteLine(string.Format(
                "Adding manually defined product name info: number='{0}', name='{1}', desc='{2}'", number, name,
                desc));
        }

        // Required by the OnUnknownValueDelegate prototype; empty b/c handling is done in the caller
        static void SilentlyIgnoreError(string unknownMsg) { }

        /// <summary>
        /// Chooses where hardware statistics are kept from the family. M90XA_Number is tested
        /// first, by exact comparison, because its family can come from a manual entry and would
        /// otherwise select another storage.
        /// </summary>
        public static ProductHwStatisticsStorage HwStatisticsStorage(string number)
        {
            if (number == M90XA_Number)
                return ProductHwStatisticsStorage.None;

            switch (GetProductFamilyFromModelNumber(number, SilentlyIgnoreError))
            {
                case ProductFamilyEnum.PC_Instrument:
                case ProductFamilyEnum.XApplication:
                case ProductFamilyEnum.BSE_OneBoxTester:
                    return ProductHwStatisticsStorage.None;

                case ProductFamilyEnum.ModularSweptSA:
                    return ProductHwStatisticsStorage.Module;

                // Every family not listed, including the SignalAnalyzer default given to unknown
                // numbers, gets SecureStorage.
                default:
                    return ProductHwStatisticsStorage.SecureStorage;

            }
        }

        /// <summary>
        /// Exact ordinal comparison, so callers uppercase the number first, as
        /// GetModelNameFromModelNumber and AddEntry do; a lowercase number is not treated as
        /// mutable.
        /// </summary>
        public static bool IsMutableModelName(string number)
        {
            foreach (var name in ProductNumbersWithMutableModelNames)
            {
                if (name == number)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for the two modular families. The family comes from the same lookup as
        /// GetProductFamilyFromModelNumber, so a manual entry can make a PC-family number count as
        /// modular.
        /// </summary>
        public static bool HasModuleHostID(string number)
        {
            ProductFamilyEnum pf = GetProductFamilyFromModelNumber(number, SilentlyIgnoreError);
            return (pf == ProductFamilyEnum.ModularSweptSA || pf == ProductFamilyEnum.ModularTRX);
        }

        /// <summary>
        /// Fixed list matched by a case-sensitive switch; neither registry affects the result.
        /// </summary>
        public static bool IsFacelessInstrument(string number)
        {
            switch (number)
            {
                case E6630A_Number:
                case EXM_Number:
                case EXT_C_Number:
                case EXF_Number:
                case MWT_Number:
                case MWT_B_Number:
                case M9420A_Number:
                case M9421A_Number:
                case RTSm_Number:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fixed, case-sensitive list that is independent of the registries and of each entry's
        /// default host display.
        /// </summary>
        public static bool IsTouchScreenInstrument(string number)
        {
            switch (number)
            {
                case CXA_B_Number:
                case EXA_B_Number:
                case EXA_N_Number:
                case MXA_B_Number:
                case PXA_B_Number:
                case UXA_Number:
                case UXA_41B_Number:
                case Simulated_XSA_Number:
                case NFA_3GHz_Number:
                case NFA_7GHz_Number:
                case NFA_26GHz_Number:
                case NFA_44GHz_Number:
                case MWT_Number:
                case MWT_B_Number:
                case RTS_Number:
                case RTSm_Number:
                    return true;
            }
            return false;
        }

        // LXI claims to work on top of Ethernet, USB/TMC, RS232, GPIB
        public static bool IsLxiCompliant(string number)
        {
            var product = GetProductFamilyFromModelNumber(number, SilentlyIgnoreError);

            // Families flagged Module or Application are excluded by the any-bit test, then four
            // specific numbers by exact comparison; everything else, including unknown numbers
            // that default to SignalAnalyzer, counts as compliant.
            if (ProductFamilyHasAnyAttribute(product, XFamilyUsage.Module | XFamilyUsage.Application))
                return false;
            if (number == E6630A_Number || number == EXM_Number || number == EXF_Number || number == RTS_Number)
                return false;
            return true;
        }

        /// <summary>
        /// Checks both registries after uppercasing; unlike AddEntry, it does not trim the number,
        /// and a null number throws.
        /// </summary>
        public static bool IsValidModelNumber(string number)
        {
            number = number.ToUpperInvariant();

            if (m_standardProductsByNumber.ContainsKey(number))
                return true;
            if (m_manuallyAddedEntries.ContainsKey(number))
                return true;
            return false;
        }

        /// <summary>
        /// Invariant, case-insensitive match, so for example CXAM_UpperName counts as reserved
        /// because it equals CXAm_Name when case is ignored. A null name throws.
        /// </summary>
        public static bool IsReservedModelName(string name)
        {
            foreach (var reserved in ReservedModelNames)
            {
                if (name.Equals(reserved, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the two UXM numbers.
        /// </summary>
        public static bool IsIpEndToEndDataSupported(string number)
        {
            return number == UXM_Number || number == UXM_B_Number;
        }
        #endregion Miscellaneous methods which aren't really attributes predicates, or maybe are

        #endregion Public static methods

        #region Private static methods

        // Required by the OnUnknownValueDelegate prototype; empty b/c handling is done in the caller
        private static void AddEntryUnknownFamily(string unknownMsg)
        {
        }

        #endregion

        #region Culture-insensitive aspects of product names

        /// <summary>
        ///     Various places use the company name as a prefix of the product name shown to the user.
        ///     This property makes it consistent, and thereby makes it easier to localize.
        /// </summary>
        public static string CompanyName
        {
            get
            {
                // The translation is looked up under the current culture and the current company
                // name, so a translation registered while another company name was current is not
                // found, and the English name is returned instead.
                if (Culture == null)
                    return _currentCompanyName;

                var key = new LocalizedNameKey(Culture, _currentCompanyName);
                if (_localizedCompanyNames.ContainsKey(key))
                    return _localizedCompanyNames[key].LocalizedName;

                return _currentCompanyName;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against SPN_3GHz_Number and SPN_26GHz_Number, the same two
        /// numbers that SetCompanyNameForModelNumber and GetDefaultCompanyForModel treat specially.
        /// </summary>
        public static bool UsesOemCompanyName(string number)
        {
            if (number == SPN_3GHz_Number || number == SPN_26GHz_Number)
                return true;

            return false;
        }

        public static string CompanyNameFull
        {
            // Same lookup as CompanyName, but keyed by the current full name and read from the
            // full-name list.
            get
            {
                if (Culture == null)
                    return _currentFullCompanyName;

                var key = new LocalizedNameKey(Culture, _currentFullCompanyName);
                if (_localizedFullCompanyNames.ContainsKey(key))
                    return _localizedFullCompanyNames[key].LocalizedName;

                return _currentFullCompanyName;
            }
        }

        /// <summary>
        /// The English properties ignore Culture and return the current names set by
        /// SetCompanyNameForModelNumber; CompanyNameModelInvariant returns one constant regardless
        /// of either setting.
        /// </summary>
        public static string CompanyNameEnglishFull => _currentFullCompanyName;

        public static string CompanyNameModelInvariant => CompanyName_Keysight;

        public static string CompanyNameEnglish => _currentCompanyName;

        /// <summary>
        /// A fixed switch maps listed numbers to one of three company constants, giving null, empty
        /// and unlisted numbers the default constant. Matching is exact and case-sensitive, and the
        /// current company settings are neither read nor changed.
        /// </summary>
        public static string GetDefaultCompanyForModel(string modelNum)
        {
            if (string.IsNullOrEmpty(modelNum))
                return CompanyName_Keysight;
            switch (modelNum)
            {
                case CXA_Number:
                case EXA_Number:
                case MXA_Number:
                case E40N_Number:
                case PXA_Number:
                case Elektra_Number:
                case MXE_Number:
                case MXE_B_Number:
                case EXT_Number:
                case EXT_B_Number:
                case EXT_C_Number:
                case E6630A_Number:
                case M90XA_Number:
                case UXM_Number:
                    return CompanyName_Agilent;

                case SPN_3GHz_Number:
                case SPN_26GHz_Number:
                    return CompanyName_Alvinor;

                default:
                    return CompanyName_Keysight;
            }
        }

        /// <summary>
        /// Sets the current short and full company names used by CompanyName, CompanyNameFull and
        /// the translation keys. The two SPN numbers set both to the same short constant; every
        /// other number, including null, restores the defaults. Translations registered earlier are
        /// keyed by the previous English name, so they stop matching after a switch.
        /// </summary>
        public static void SetCompanyNameForModelNumber(string modelNum)
        {
            if (modelNum == SPN_3GHz_Number || modelNum == SPN_26GHz_Number)
            {
                _currentCompanyName = CompanyName_Alvinor;
                _currentFullCompanyName = CompanyName_Alvinor;
                return;
            }

            _currentCompanyName = CompanyName_Keysight;
            _currentFullCompanyName = CompanyNameFull_Keysight;
        }

        /// <summary>
        ///     By design, the "current" company name isn't saved to preferences at the present time. 
        /// </summary>
        public static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///     See comment above Culture above.
        /// </summary>
        public static void SetLocalizedCompanyName(string localizedName, System.Globalization.CultureInfo culture,
            string localizedFullName = null)
        {
            // Both translations are keyed by the company names current at the time of the call, so
            // SetCompanyNameForModelNumber has to run first when a translation belongs to another
            // company. An existing key is updated in place, so repeated calls for one culture keep
            // only the latest text.
            var key = new LocalizedNameKey(culture, _currentCompanyName);

            if (_localizedCompanyNames.ContainsKey(key))
                _localizedCompanyNames[key].LocalizedName = localizedName;
            else
            {
                var info = new LocalizedNameInfo(culture, _currentCompanyName, localizedName);
                _localizedCompanyNames.Add(info.Key, info);
            }

            // Without a separate full name, the short translation is used for the full name as
            // well.
            if (string.IsNullOrEmpty(localizedFullName))
                localizedFullName = localizedName;

            key = new LocalizedNameKey(culture, _currentFullCompanyName);
            if (_localizedFullCompanyNames.ContainsKey(key))
                _localizedFullCompanyNames[key].LocalizedName = localizedFullName;
            else
            {
                var info = new LocalizedNameInfo(culture, _currentFullCompanyName, localizedFullName);
                _localizedFullCompanyNames.Add(info.Key, info);
            }
        }

        /// <summary>
        ///     For names and descriptions of product ranges/families
        /// </summary>
        public static void SetLocalizedModelInfo(string modelNum, System.Globalization.CultureInfo culture, string description, string name = null)
        {
            // The number is uppercased before the culture check, so a null number throws even when
            // the culture is null. Only standard entries can be localized; numbers known only
            // through AddEntry are ignored.
            modelNum = modelNum.ToUpperInvariant();

            if (culture == null)
                return;

            if (!m_standardProductsByNumber.ContainsKey(modelNum))
                return;

            var entry = m_standardProductsByNumber[modelNum];
            if (entry == null)
                return;

            // Null or empty values leave any earlier translation in place, so this method cannot
            // clear one.
            if (!string.IsNullOrEmpty(description))
                entry.SetLocalizedDescription(culture, description);

            if (!string.IsNullOrEmpty(name))
                entry.SetLocalizedName(culture, name);
        }

        /// <returns>The value passed as a parameter, but with all the known old
        /// company names replaced with the current one.</returns>
        public static string ReplacePriorWithCurrentCompanyName(string value)
        {
            // Replaces every occurrence of each prior name with CompanyName, which may be the
            // translation for Culture. String.Replace is ordinal and case-sensitive, so a prior
            // name spelled in another case is left unchanged.
            if (string.IsNullOrEmpty(value))
                return value;

            string newValue = value;
            foreach (var priorName in PriorCompanyNames)
                newValue = newValue.Replace(priorName, CompanyName);

            return newValue;
        }

        /// <summary>
        /// Checks current names, prior names and every translation across all cultures with
        /// ordinal, case-sensitive Contains; null or empty input returns false.
        /// </summary>
        public static bool ContainsAnyCompanyName(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            foreach (var companyName in CurrentCompanyNames)
            {
                if (value.Contains(companyName))
                    return true;
            }

            foreach (var priorName in PriorCompanyNames)
            {
                if (value.Contains(priorName))
                    return true;
            }

            foreach (var info in _localizedCompanyNames.Values)
            {
                if (value.Contains(info.LocalizedName))
                    return true;
            }

            return false;
        }

        /// <summary>
        ///     Like ReplacePriorWithCurrentCompanyName() except this method will also handle localized
        ///     company names.
        /// </summary>
        public static string RemoveAllCompanyNames(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // CompanyName goes first, so the displayed and possibly translated name is removed
            // before the English lists; then the current list, the prior list and every culture's
            // translations are removed in turn.
            string newValue = RemoveWithTrim(value, CompanyName);
            foreach (var companyName in CurrentCompanyNames)
                newValue = RemoveWithTrim(newValue, companyName);

            foreach (var priorName in PriorCompanyNames)
                newValue = RemoveWithTrim(newValue, priorName);

            foreach (var cmpyName in _localizedCompanyNames.Values)
                newValue = RemoveWithTrim(newValue, cmpyName.LocalizedName);

            return newValue;
        }

        /// <summary>
        ///     * remove both possible prefixes, 
        ///     * remove suffix, if any.
        /// </summary>
        private static string RemoveWithTrim(string value, string textToRemove)
        {
            // Removes at most one neighbouring space per occurrence: the space-before form is
            // replaced first, then the space-after form, then any bare occurrence. For example,
            // removing "X" from "A X B" gives "A B", and from "X B" gives "B". Matching is ordinal
            // and case-sensitive and also removes the text when it is part of a longer word.
            if (string.IsNullOrEmpty(value)) return value;
            if (!value.Contains(textToRemove)) return value;

            string newValue = value;
            newValue = newValue.Replace(" " + textToRemove, "");
            newValue = newValue.Replace(textToRemove + " ", "");
            newValue = newValue.Replace(textToRemove, "");
            return newValue;
        }

        /// <summary>
        /// Translations of the short and the full company name, keyed by culture and the English
        /// name they translate; the SortedList finds entries through LocalizedNameKey.CompareTo.
        /// </summary>
        private static SortedList<LocalizedNameKey, LocalizedNameInfo> _localizedCompanyNames
            = new SortedList<LocalizedNameKey, LocalizedNameInfo>();

        private static SortedList<LocalizedNameKey, LocalizedNameInfo> _localizedFullCompanyNames
            = new SortedList<LocalizedNameKey, LocalizedNameInfo>();


        /// <summary>
        /// Current English company names; they start at the default constants and change only
        /// through SetCompanyNameForModelNumber. Like the other static field initializers, these
        /// run before the static constructor body.
        /// </summary>
        private static string _currentCompanyName = CompanyName_Keysight;
        private static string _currentFullCompanyName = CompanyNameFull_Keysight;

        /// <summary>
        /// Exact key lookup with no uppercasing or trimming, so the number must already be
        /// uppercase; manual entries and unknown numbers get HostDisplay_Original.
        /// </summary>
        public static string GetDefaultHostDisplay(string modelNumber)
        {
            if (m_standardProductsByNumber.ContainsKey(modelNumber))
                return m_standardProductsByNumber[modelNumber].DefaultHostDisplay;

            return HostDisplay_Original;
        }

        #endregion Culture-insensitive aspects of product names
    }
}
