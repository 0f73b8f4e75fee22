/*
 * Attaches three classification values to a field; the constructor sets them once, the properties
 * read them, and ToString renders all three together.
 */
namespace Keysight.SA.InstConfInterfaces
{
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class XFamilyAttribute : Attribute
    {
        /// <summary>
        /// Callers may omit misc, which then defaults to XFamilyMisc.None.
        /// </summary>
        public XFamilyAttribute(XFamilyUsage usage, XFamilyMarket market, XFamilyMisc misc = XFamilyMisc.None)
        {
            this.Usage = usage;
            this.Market = market;
            this.Miscellaneous = misc;
        }

        public XFamilyUsage Usage { get; private set; }

        public XFamilyMarket Market { get; private set; }

        public XFamilyMisc Miscellaneous { get; private set; }

        public override string ToString()
        {
            // Produces text such as "Usage=...; Market=...; Misc=None", using each enum's string
            // form.
            return string.Format("Usage={0}; Market={1}; Misc={2}", this.Usage, this.Market, this.Miscellaneous);
        }
    }
}
