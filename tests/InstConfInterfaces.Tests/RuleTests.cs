/*
 * Covers the fallbacks, case rules and edge inputs that the JobTests jobs rest on. Unknown
 * numbers, unknown names and undefined family values are each reported once through the callback
 * and answered with a fixed default. Tests collect callback messages in lists so they can count
 * them. The AddEntry tests show how run-time entries choose a family, replace the family
 * description they share and update earlier entries.
 */
using System.Collections.Generic;
using System.Globalization;
using Keysight.SA.InstConfInterfaces;
using Xunit;

namespace InstConfInterfaces.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on. Every test puts back the
    /// static state it changes; AddEntry state is put back by a second AddEntry with the
    /// family's own short description, so family descriptions read as before.
    /// </summary>
    public class RuleTests
    {
        private static readonly ProductNames.OnUnknownValueDelegate Fail = JobTests.Fail;

        /// <summary>
        /// Cast to reach the branches for a family value the lookups don't know; each test below
        /// shows the fallback it gets.
        /// </summary>
        private const ProductFamilyEnum UndefinedFamily = (ProductFamilyEnum)99;

        [Fact]
        public void NameFromNumber_UnknownZeroAndMutableNumbers()
        {
            var messages = new List<string>();
            // An unknown number falls back to EXA and is reported with the number upper-cased. "0"
            // also yields EXA but reports nothing, so the list ends with one message.
            Assert.Equal("EXA", ProductNames.GetModelNameFromModelNumber("n1234z", messages.Add));
            Assert.Equal("EXA", ProductNames.GetModelNameFromModelNumber("0", messages.Add));
            Assert.Equal(new[] { "Unknown model number 'N1234Z', using 'EXA'; please update ProductNames static constructor" }, messages);

            // PCSERNO's name depends on IsStandaloneApp: X-Host normally, X-App in standalone
            // mode, matched whatever the case.
            Assert.Equal("X-Host", ProductNames.GetModelNameFromModelNumber("PCSERNO", Fail));
            ProductNames.IsStandaloneApp = true;
            try
            {
                Assert.Equal("X-App", ProductNames.GetModelNameFromModelNumber("pcserno", Fail));
                // For these two numbers, AddEntry replaces the name even in standalone mode, as
                // the next two asserts check.
                ProductNames.AddEntry("PCSERNO", "Bench Host", "PC Instrument", "PC_Instrument");
                ProductNames.AddEntry("H90XA", "Field App", "Measurement Application for Handheld", "HandheldXApp");
                Assert.Equal("Bench Host", ProductNames.GetModelNameFromModelNumber("PCSERNO", Fail));
                Assert.Equal("Field App", ProductNames.GetModelNameFromModelNumber("h90xa", Fail));
            }
            finally
            {
                ProductNames.IsStandaloneApp = false;
                // Restores the standalone flag and both names, each with its family's standard
                // description.
                ProductNames.AddEntry("PCSERNO", "X-Host", "PC Instrument", "PC_Instrument");
                ProductNames.AddEntry("H90XA", "H90XA", "Measurement Application for Handheld", "HandheldXApp");
            }
        }

        [Fact]
        public void NumberFromName_AltNamesCasePrefixManualAndUnknown()
        {
            // Alternate names, lower-case built-in names and a company-name prefix all resolve to
            // their numbers.
            Assert.Equal("N90XXB", ProductNames.GetModelNumberFromModelName("Simulated xSA", Fail));
            Assert.Equal("N9030A", ProductNames.GetModelNumberFromModelName("pxa", Fail));
            Assert.Equal("N9000A", ProductNames.GetModelNumberFromModelName("Agilent CXA", Fail));
            Assert.Equal("SPN9003A", ProductNames.GetModelNumberFromModelName("SPN", Fail));

            // The description is already the family's standard one, so this entry needs no
            // restore.
            ProductNames.AddEntry("ZJ0002A", "Bench Box", "Signal Analyzer", "SignalAnalyzer");
            Assert.Equal("ZJ0002A", ProductNames.GetModelNumberFromModelName("Bench Box", Fail));

            // Run-time names are matched as given, with no upper-cased retry.
            var messages = new List<string>();
            // A differently cased run-time name counts as unknown: the lookup reports it and
            // returns N9010A.
            Assert.Equal("N9010A", ProductNames.GetModelNumberFromModelName("bench box", messages.Add));
            Assert.Equal(new[] { "Unknown model name 'bench box', using 'N9010A'; please update ProductNames static constructor" }, messages);
        }

        [Fact]
        public void FamilyFromNumber_UnknownStandaloneAndAddEntryForPcNumbers()
        {
            var messages = new List<string>();
            // An unknown number falls back to SignalAnalyzer with exactly one report.
            Assert.Equal(ProductFamilyEnum.SignalAnalyzer, ProductNames.GetProductFamilyFromModelNumber("N1234Z", messages.Add));
            Assert.Single(messages);

            // In standalone mode M90XA reads as XApplication, while the added M9XXXA keeps the
            // family given to AddEntry in both modes. Its hardware statistics storage follows that
            // family.
            ProductNames.AddEntry("M9XXXA", "X-App", "Modular SA", "ModularSweptSA");
            ProductNames.IsStandaloneApp = true;
            try
            {
                Assert.Equal(ProductFamilyEnum.XApplication, ProductNames.GetProductFamilyFromModelNumber("M90XA", Fail));
                Assert.Equal(ProductFamilyEnum.ModularSweptSA, ProductNames.GetProductFamilyFromModelNumber("m9xxxa", Fail));
                ProductNames.IsStandaloneApp = false;
                Assert.Equal(ProductFamilyEnum.ModularSweptSA, ProductNames.GetProductFamilyFromModelNumber("M9XXXA", Fail));
                Assert.Equal(ProductHwStatisticsStorage.Module, ProductNames.HwStatisticsStorage("M9XXXA"));
            }
            finally
            {
                ProductNames.IsStandaloneApp = false;
                // Returns M9XXXA to the PC_Instrument family with that family's description.
                ProductNames.AddEntry("M9XXXA", "X-App", "PC Instrument", "PC_Instrument");
            }
        }

        [Fact]
        public void Descriptions_UnknownValuesAndAddEntryDescription()
        {
            var messages = new List<string>();
            // Both the undefined family and the unknown number fall back to "Signal Analyzer".
            // messages[1] is the number's report, so the family's report comes first.
            Assert.Equal("Signal Analyzer", ProductNames.GetProductFamilyShortDescription(UndefinedFamily, messages.Add));
            Assert.Equal("Signal Analyzer", ProductNames.GetProductFamilyDescriptionFromModelNumber("n1234z", messages.Add));
            Assert.Equal(2, messages.Count);
            Assert.Equal("Unknown model number 'N1234Z', using 'Signal Analyzer'; please update ProductNames static constructor", messages[1]);

            Assert.Equal("Noise Figure Analyzer", ProductNames.GetProductFamilyDescription(ProductFamilyEnum.NoiseFigureAnalyzer, Fail));
            // AddEntry's description replaces the family's long description but leaves the short
            // one.
            ProductNames.AddEntry("ZJ0004A", "Bench NFA", "Bench Noise Meter", "NoiseFigureAnalyzer");
            try
            {
                Assert.Equal("Bench Noise Meter", ProductNames.GetProductFamilyDescription(ProductFamilyEnum.NoiseFigureAnalyzer, Fail));
                Assert.Equal("Noise Figure Analyzer", ProductNames.GetProductFamilyShortDescription(ProductFamilyEnum.NoiseFigureAnalyzer, Fail));
            }
            finally
            {
                ProductNames.AddEntry("ZJ0004A", "Bench NFA", "Noise Figure Analyzer", "NoiseFigureAnalyzer");
            }
        }

        [Fact]
        public void UsbModelId_UnknownNumberTakesMxaId()
        {
            var messages = new List<string>();
            // An unknown number takes the MXA number's USB ID and is reported once.
            Assert.Equal(ProductNames.GetUsbModelIdFromModelnumber(ProductNames.MXA_Number, Fail),
                ProductNames.GetUsbModelIdFromModelnumber("N1234Z", messages.Add));
            Assert.Single(messages);
        }

        [Fact]
        public void FamilyDefaults_UndefinedFamilyCallsBack()
        {
            var messages = new List<string>();
            // Each family default has its own fallback and its own report, three in all.
            Assert.Equal("Genova", ProductNames.GetProductFamilyDefaultPhysicsConfigName(UndefinedFamily, messages.Add));
            Assert.Equal(xSAModelSerNumSource.Instrument, ProductNames.GetProductFamilyDefaultxSAModelSerNumSource(UndefinedFamily, messages.Add));
            Assert.Equal("N9010A", ProductNames.GetProductFamilyDefaultModelNumber(UndefinedFamily, messages.Add));
            Assert.Equal(3, messages.Count);
        }

        [Fact]
        public void FamilyFlags_AllVersusAnyNoneAndUndefinedFamily()
        {
            // HasAttribute needs every bit of the mask, while HasAnyAttribute needs one.
            // EMI_Receiver has only one of Instrument and Module.
            Assert.False(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.EMI_Receiver, XFamilyUsage.Instrument | XFamilyUsage.Module));
            Assert.True(ProductNames.ProductFamilyHasAnyAttribute(ProductFamilyEnum.EMI_Receiver, XFamilyUsage.Instrument | XFamilyUsage.Module));
            Assert.False(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.BSE_OneBoxTester, XFamilyMarket.OBT_NCP));
            Assert.False(ProductNames.ProductFamilyHasAnyAttribute(ProductFamilyEnum.SignalAnalyzer, XFamilyMisc.IntSrc | XFamilyMisc.DisableExtApps));
            Assert.False(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.XApplication,
                XFamilyUsage.Application, XFamilyMarket.ModuleApp, XFamilyMisc.IntSrc));

            // For the undefined family, an empty mask passes the single-kind check and no flag is
            // found. The two-kind overload returns false even with empty masks.
            Assert.True(ProductNames.ProductFamilyHasAttribute(UndefinedFamily, XFamilyMarket.None));
            Assert.False(ProductNames.ProductFamilyHasAnyAttribute(UndefinedFamily, XFamilyUsage.Instrument));
            Assert.False(ProductNames.ProductFamilyHasAttribute(UndefinedFamily, XFamilyUsage.None, XFamilyMarket.None));
        }

        [Fact]
        public void Predicates_CaseAndFamilyRules()
        {
            // Unlike the name lookups, these predicates compare case-sensitively, so lower-case
            // input gives false or the default display.
            Assert.False(ProductNames.IsMutableModelName("pcserno"));
            Assert.False(ProductNames.IsFacelessInstrument("e6640a"));
            Assert.False(ProductNames.IsValidModelNumber("N1234Z"));
            Assert.Equal(ProductNames.HostDisplay_Original, ProductNames.GetDefaultHostDisplay("n9040b"));

            // Storage is None for M90XA and E7515A, and an unknown number gets SecureStorage.
            Assert.Equal(ProductHwStatisticsStorage.None, ProductNames.HwStatisticsStorage("M90XA"));
            Assert.Equal(ProductHwStatisticsStorage.None, ProductNames.HwStatisticsStorage("E7515A"));
            Assert.Equal(ProductHwStatisticsStorage.SecureStorage, ProductNames.HwStatisticsStorage("N1234Z"));

            // The module and the faceless model are both reported as not LXI compliant.
            Assert.False(ProductNames.IsLxiCompliant("M9290A"));
            Assert.False(ProductNames.IsLxiCompliant("E6640A"));
        }

        [Fact]
        public void AddEntry_FamilySourcesRefusalAndUpdate()
        {
            // The family comes from a case-insensitive family name. An unparsable name falls back
            // to the description, where "Compact Noise Figure Analyzer" matches
            // NoiseFigureAnalyzer. With no family and a description that matches nothing, the
            // entry lands in SignalAnalyzer.
            ProductNames.AddEntry("ZJ0091A", "Family String", "EMI Receiver", "modulartrx");
            ProductNames.AddEntry("ZJ0092A", "Bad Family", "Compact Noise Figure Analyzer", "NoSuchFamily");
            ProductNames.AddEntry("ZJ0093A", "No Family", "Widget", null);
            try
            {
                Assert.Equal(ProductFamilyEnum.ModularTRX, ProductNames.GetProductFamilyFromModelNumber("ZJ0091A", Fail));
                Assert.Equal(ProductFamilyEnum.NoiseFigureAnalyzer, ProductNames.GetProductFamilyFromModelNumber("ZJ0092A", Fail));
                Assert.Equal(ProductFamilyEnum.SignalAnalyzer, ProductNames.GetProductFamilyFromModelNumber("ZJ0093A", Fail));

                // A standard number with no family and an unknown description keeps its own family.
                ProductNames.AddEntry("N9038A", "MXE", "Receiver on the bench");
                // The new description becomes EMI_Receiver's, so N9038A stayed in that family.
                Assert.Equal("Receiver on the bench", ProductNames.GetProductFamilyDescription(ProductFamilyEnum.EMI_Receiver, Fail));

                // A standard non-mutable number keeps its name and its family.
                ProductNames.AddEntry("N9020A", "Renamed", "Signal Analyzer");
                // Neither call moves N9020A: EMI_Receiver's description stays the one set above,
                // and "Renamed" remains unknown below.
                ProductNames.AddEntry("N9020A", "MXA", "Moved", "EMI_Receiver");
                Assert.Equal("Receiver on the bench", ProductNames.GetProductFamilyDescription(ProductFamilyEnum.EMI_Receiver, Fail));

                // A second call for one number updates the entry.
                ProductNames.AddEntry("ZJ0093A", "Renamed Widget", "Widget", null);
                Assert.Equal("Renamed Widget", ProductNames.GetModelNameFromModelNumber("ZJ0093A", Fail));
                var messages = new List<string>();
                ProductNames.GetModelNumberFromModelName("Renamed", messages.Add);
                ProductNames.GetModelNumberFromModelName("No Family", messages.Add);
                Assert.Equal(2, messages.Count);
            }
            finally
            {
                // Sets each touched family's description back and leaves ZJ0093A in
                // SignalAnalyzer.
                ProductNames.AddEntry("N9038A", "MXE", "EMI Receiver", "EMI_Receiver");
                ProductNames.AddEntry("ZJ0091A", "Family String", "Modular TRX", "ModularTRX");
                ProductNames.AddEntry("ZJ0092A", "Bad Family", "Noise Figure Analyzer", "NoiseFigureAnalyzer");
                ProductNames.AddEntry("ZJ0093A", "Renamed Widget", "Signal Analyzer", "SignalAnalyzer");
            }
        }

        [Fact]
        public void CompanyNames_OemSwitchReplaceAndRemove()
        {
            // The OEM number defaults to Alvinor and the others to Keysight. A null number gets
            // Keysight rather than an exception.
            Assert.Equal("Alvinor", ProductNames.GetDefaultCompanyForModel("SPN9026A"));
            Assert.Equal("Keysight", ProductNames.GetDefaultCompanyForModel("N9040B"));
            Assert.Equal("Keysight", ProductNames.GetDefaultCompanyForModel(null));
            Assert.False(ProductNames.UsesOemCompanyName("N9020A"));
            Assert.False(ProductNames.ContainsAnyCompanyName("EXA"));

            // With the OEM model current, both company name forms become Alvinor. Replace,
            // contains and remove then treat Alvinor as a company name, and removal strips every
            // company name along with its spaces.
            ProductNames.SetCompanyNameForModelNumber("SPN9026A");
            try
            {
                Assert.Equal("Alvinor", ProductNames.CompanyName);
                Assert.Equal("Alvinor", ProductNames.CompanyNameFull);
                Assert.Equal("Alvinor EXA", ProductNames.ReplacePriorWithCurrentCompanyName("Agilent EXA"));
                Assert.True(ProductNames.ContainsAnyCompanyName("Alvinor SPN"));
                Assert.Equal("SPN", ProductNames.RemoveAllCompanyNames("Alvinor SPN Keysight"));
            }
            finally
            {
                // Resetting through N9020A gives Keysight, not the Agilent default that JobTests
                // shows for that model, as the last assert checks.
                ProductNames.SetCompanyNameForModelNumber("N9020A");
            }
            Assert.Equal("Keysight Technologies", ProductNames.CompanyNameFull);
        }

        [Fact]
        public void Localization_OtherCultureKeepsEnglish()
        {
            var german = new CultureInfo("de-DE");
            // Given only a short localized name, CompanyNameFull returns it too. The English name
            // stays Keysight, and RemoveAllCompanyNames also strips the localized name.
            ProductNames.SetLocalizedCompanyName("Keysight DE", german);
            ProductNames.SetLocalizedModelInfo("N9030A", german, "Signalanalysator", "PXA-de");
            try
            {
                ProductNames.Culture = german;
                Assert.Equal("Keysight DE", ProductNames.CompanyNameFull);
                Assert.Equal("Keysight", ProductNames.CompanyNameEnglish);
                Assert.Equal("PXA", ProductNames.RemoveAllCompanyNames("Keysight DE PXA"));
                Assert.Equal("PXA-de", ProductNames.GetModelNameFromModelNumber("N9030A", Fail));

                // A culture with no localized entries falls back to the English company name,
                // model name and description.
                ProductNames.Culture = new CultureInfo("fr-FR");
                Assert.Equal("Keysight", ProductNames.CompanyName);
                Assert.Equal("PXA", ProductNames.GetModelNameFromModelNumber("N9030A", Fail));
                Assert.Equal("Signal Analyzer", ProductNames.GetProductFamilyDescriptionFromModelNumber("N9030A", Fail));
            }
            finally
            {
                // A null culture restores the English names for later tests.
                ProductNames.Culture = null;
            }
        }
    }
}
