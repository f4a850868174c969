/*
 * Holds the Dispatcher permission names, built by joining constant segments with dots, and a fixed
 * list of three-letter contractor codes. The Works names form a tree under one default name, so
 * each child name starts with its parent's name.
 */
using System.Collections.Generic;
using Volo.Abp.Reflection;

namespace Works.Dispatcher.Permissions;

public static class DispatcherPermissions
{
    /// <summary>
    /// Prefix of every permission name here; changing it changes each derived name, so grants saved
    /// under the old strings would no longer match.
    /// </summary>
    public const string GroupName = "Dispatcher";

    public static class Contractor
    {
        /// <summary>
        /// Evaluates to "Dispatcher.ContractorStrs", the only permission string in the Contractor
        /// class.
        /// </summary>
        public const string Default = GroupName + ".ContractorStrs";
        /// <summary>
        /// A lookup with Contains compares each entry exactly, so case and length must match; for
        /// example "aad" would not match "AAD".
        /// </summary>
        public static readonly List<string> Codes = [
            "AAD",
            "ABS",
            "ACR",
            "AES",
            "AGC",
            "AGH",
            "AGP",
            "AGS",
            "AGW",
            "AHS",
            "AIC",
            "AIF",
            "AIS",
            "AXH",
            "BAA",
            "BWK",
            "CAA",
            "CBA",
            "CBT",
            "CDA",
            "CDT",
            "CDX",
            "CFE",
            "CFR",
            "CHB",
            "CHC",
            "CHD",
            "CHM",
            "CHW",
            "CHX",
            "CIN",
            "CJC",
            "CJD",
            "CLI",
            "CLW",
            "CLX",
            "CMS",
            "CSA",
            "CSB",
            "CSH",
            "CSR",
            "CTF",
            "CTI",
            "CTX",
            "CVX",
            "CWA",
            "CWT",
            "CXD",
            "CXX",
            "DAA",
            "DAP",
            "DPC",
            "DPI",
            "DPL",
            "DPW",
            "DRH",
            "DRP",
            "DRA",
            "DPE",
            "DRE",
            "EAA",
            "ECE",
            "ECM",
            "ECW",
            "EDB",
            "EFN",
            "EHT",
            "EHW",
            "ELF",
            "EMS",
            "EPR",
            "ERG",
            "ERS",
            "ESE",
            "EXA",
            "EXS",
            "FAA",
            "FCA",
            "FMS",
            "FPO",
            "FVN",
            "GAA",
            "GAD",
            "GAW",
            "GDG",
            "GMR",
            "GMS",
            "GTD",
            "GTW",
            "HAA",
            "HCH",
            "HOF",
            "HSF",
            "KAA",
            "KCH",
            "KCX",
            "KXC",
            "KXE",
            "KXI",
            "OSC",
            "OXS",
            "PAA",
            "PBA",
            "PBT",
            "PDN",
            "PDP",
            "PHB",
            "PHW",
            "PLT",
            "PMS",
            "PSP",
            "PPS",
            "PPW",
            "PSH",
            "PST",
            "PTM",
            "PTP",
            "PVA",
            "PWC",
            "PWP",
            "PXD",
            "PXS",
            "RAA",
            "RCC",
            "RCT",
            "RIN",
            "RMS",
            "RST",
            "SAA",
            "SCF",
            "SHC",
            "SHT",
            "SIH",
            "SMS",
            "SRG",
            "TAA",
            "TAS",
            "TCC",
            "TPC",
            "TRB",
            "TRC",
            "TRR",
            "TRS",
            "TXP",
            "YAA",
            "YCL",
            "YCX",
            "YFE",
            "YGT",
            "YLB",
            "YMG",
            "YMS",
            "YPV",
            "YXM"];
    }

    /// <summary>
    /// Each name is a compile-time constant string, so it can be used in attribute arguments such
    /// as authorization checks.
    /// </summary>
    public static class Works
    {
        /// <summary>
        /// Evaluates to "Dispatcher.Works"; Create, Edit and Delete each append one segment, so
        /// Create becomes "Dispatcher.Works.Create" and can be registered as a child of this name.
        /// </summary>
        public const string Default = GroupName + ".Works";
        public const string Create = Default + ".Create";
        public const string Edit = Default + ".Edit";
        public const string Delete = Default + ".Delete";
    }

}
