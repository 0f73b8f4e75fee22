/*
 * Exercises each caller-facing ProductNames lookup with xUnit: number and name mapping, families
 * with their descriptions, defaults and flags, per-model predicates, run-time entries, company
 * names and localization. Every lookup that takes a callback gets Fail, so a silent fallback value
 * cannot pass a test. Tests that change shared static state (added entries, the current company,
 * the culture) undo it in finally blocks, because all tests read one ProductNames and run one at a
 * time.
 */
using System.Globalization;
using Keysight.SA.InstConfInterfaces;
using Xunit;

// ProductNames is static and mutable: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InstConfInterfaces.Tests
{
    /// <summary>
    /// One test per job of ../shared/JOBS.md, called as a caller calls ProductNames.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Turns any unknown-value report into a test failure. RuleTests reuses it wherever no
        /// fallback is expected.
        /// </summary>
        internal static readonly ProductNames.OnUnknownValueDelegate Fail = message => Assert.Fail(message);

        [Fact]
        public void Job01_NameFromNumber()
        {
            // The lower-case number still resolves, so number lookups ignore case.
            Assert.Equal("MXA", ProductNames.GetModelNameFromModelNumber("n9020a", Fail));
        }

        [Fact]
        public void Job02_NumberFromName()
        {
            Assert.Equal("N9020A", ProductNames.GetModelNumberFromModelName("MXA", Fail));
            // A suffixed name resolves to its B-series number.
            Assert.Equal("N9000B", ProductNames.GetModelNumberFromModelName("CXA-B", Fail));
        }

        [Fact]
        public void Job03_FamilyFromNumber()
        {
            Assert.Equal(ProductFamilyEnum.NCP_OneBoxTester, ProductNames.GetProductFamilyFromModelNumber("e6640a", Fail));
        }

        [Fact]
        public void Job04_Descriptions()
        {
            Assert.Equal("EMI Receiver", ProductNames.GetProductFamilyShortDescription(ProductFamilyEnum.EMI_Receiver, Fail));
            Assert.Equal("Modular TRX", ProductNames.GetProductFamilyDescription(ProductFamilyEnum.ModularTRX, Fail));
            Assert.Equal("Wireless Connectivity Test Set", ProductNames.GetProductFamilyDescriptionFromModelNumber("e6630a", Fail));
        }

        [Fact]
        public void Job05_UsbModelId()
        {
            Assert.Equal(3339, ProductNames.GetUsbModelIdFromModelnumber("n9030a", Fail));
        }

        [Fact]
        public void Job06_FamilyDefaults()
        {
            Assert.Equal("E6640AModules.config#TRX1", ProductNames.GetProductFamilyDefaultPhysicsConfigName(ProductFamilyEnum.NCP_OneBoxTester, Fail));
            Assert.Equal(xSAModelSerNumSource.Module, ProductNames.GetProductFamilyDefaultxSAModelSerNumSource(ProductFamilyEnum.ModularTRX, Fail));
            Assert.Equal("N9038A", ProductNames.GetProductFamilyDefaultModelNumber(ProductFamilyEnum.EMI_Receiver, Fail));
        }

        [Fact]
        public void Job07_FamilyFlags()
        {
            Assert.True(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.ModularSweptSA, XFamilyUsage.Module));
            Assert.True(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.NCP_OneBoxTester, XFamilyMarket.OBT));
            Assert.False(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.SignalAnalyzer, XFamilyMisc.IntSrc));
            // Passes when at least one flag of the combined mask is set.
            Assert.True(ProductNames.ProductFamilyHasAnyAttribute(ProductFamilyEnum.EMI_Receiver, XFamilyMarket.EMC | XFamilyMarket.NFA));
            // The three-kind overload passes only when the usage, market and misc flags are each
            // set.
            Assert.True(ProductNames.ProductFamilyHasAttribute(ProductFamilyEnum.PC_Instrument,
                XFamilyUsage.Application, XFamilyMarket.ModuleApp, XFamilyMisc.IntSrc));
        }

        [Fact]
        public void Job08_ModelPredicates()
        {
            Assert.True(ProductNames.AllowsMultipleInstances("E6640A"));
            Assert.True(ProductNames.ModelRequiresValidation("E7760A"));
            Assert.Equal(ProductHwStatisticsStorage.Module, ProductNames.HwStatisticsStorage("M9290A"));
            Assert.True(ProductNames.IsMutableModelName("PCSERNO"));
            Assert.True(ProductNames.HasModuleHostID("M9420A"));
            Assert.True(ProductNames.IsFacelessInstrument("E6640A"));
            Assert.True(ProductNames.IsTouchScreenInstrument("N9040B"));
            Assert.True(ProductNames.IsLxiCompliant("N9020A"));
            Assert.True(ProductNames.IsValidModelNumber("N9020A"));
            Assert.True(ProductNames.IsReservedModelName("EXA"));
            Assert.True(ProductNames.IsIpEndToEndDataSupported("E7515B"));
            Assert.Contains("PCSERNO", ProductNames.ValidInstrumentProductNumbers);
            Assert.Equal(ProductNames.HostDisplay_WpfXA, ProductNames.GetDefaultHostDisplay("N9040B"));
        }

        [Fact]
        public void Job09_AddEntry()
        {
            // AddEntry upper-cases the number. With no family argument it takes the family from
            // the description: "Bench EMI Receiver" contains "EMI Receiver", giving EMI_Receiver.
            ProductNames.AddEntry("zj0009a", "Bench Receiver", "Bench EMI Receiver");
            ProductNames.AddEntry("ZJ0019A", "Bench Radio", "Bench Radio Test Set");
            try
            {
                Assert.Equal("Bench Receiver", ProductNames.GetModelNameFromModelNumber("ZJ0009A", Fail));
                Assert.Equal("ZJ0009A", ProductNames.GetModelNumberFromModelName("Bench Receiver", Fail));
                Assert.Equal(ProductFamilyEnum.EMI_Receiver, ProductNames.GetProductFamilyFromModelNumber("ZJ0009A", Fail));
                // The added description now stands for the whole family, so the finally block has
                // to set it back.
                Assert.Equal("Bench EMI Receiver", ProductNames.GetProductFamilyDescriptionFromModelNumber("ZJ0009A", Fail));
                // "Radio Test Set" also holds the one-box testers' "Test Set"; the fuller match wins.
                Assert.Equal(ProductFamilyEnum.RadioTestInst, ProductNames.GetProductFamilyFromModelNumber("ZJ0019A", Fail));
            }
            finally
            {
                // The second AddEntry names the family outright and passes the family's standard
                // short description, so later tests read the family descriptions as before.
                ProductNames.AddEntry("ZJ0009A", "Bench Receiver", "EMI Receiver", "EMI_Receiver");
                ProductNames.AddEntry("ZJ0019A", "Bench Radio", "Radio Test Set", "RadioTestInst");
            }
        }

        [Fact]
        public void Job10_CompanyNames()
        {
            Assert.Equal("Keysight", ProductNames.CompanyName);
            Assert.Equal("Keysight Technologies", ProductNames.CompanyNameFull);
            // A model's default company can be the prior name, while CompanyName stays the current
            // one.
            Assert.Equal("Agilent", ProductNames.GetDefaultCompanyForModel("N9020A"));
            Assert.Equal("Keysight EXA", ProductNames.ReplacePriorWithCurrentCompanyName("Agilent EXA"));
            Assert.True(ProductNames.ContainsAnyCompanyName("Agilent EXA"));
            Assert.Equal("EXA", ProductNames.RemoveAllCompanyNames("Keysight EXA"));

            // Makes the OEM company tied to this number current. CompanyNameModelInvariant is not
            // affected.
            ProductNames.SetCompanyNameForModelNumber("SPN9003A");
            try
            {
                Assert.True(ProductNames.UsesOemCompanyName("SPN9003A"));
                Assert.Equal("Alvinor", ProductNames.CompanyNameEnglish);
                Assert.Equal("Alvinor", ProductNames.CompanyNameEnglishFull);
                Assert.Equal("Keysight", ProductNames.CompanyNameModelInvariant);
            }
            finally
            {
                // Null puts the default company back for the tests that follow.
                ProductNames.SetCompanyNameForModelNumber(null);
            }
        }

        [Fact]
        public void Job11_Localization()
        {
            var japanese = new CultureInfo("ja-JP");
            // Translations are stored per culture. They take effect only once Culture is set to
            // that culture.
            ProductNames.SetLocalizedCompanyName("キーサイト", japanese, "キーサイト・テクノロジー");
            ProductNames.SetLocalizedModelInfo("n9020a", japanese, "シグナル・アナライザ", "MXA-ja");
            try
            {
                ProductNames.Culture = japanese;
                Assert.Equal("キーサイト", ProductNames.CompanyName);
                Assert.Equal("キーサイト・テクノロジー", ProductNames.CompanyNameFull);
                Assert.Equal("MXA-ja", ProductNames.GetModelNameFromModelNumber("N9020A", Fail));
                Assert.Equal("シグナル・アナライザ", ProductNames.GetProductFamilyDescriptionFromModelNumber("N9020A", Fail));
            }
            finally
            {
                // A null culture returns the English names to later tests.
                ProductNames.Culture = null;
            }
        }
    }
}
