/*
 * Mirrors the framework's license types as a COM-visible byte enum; casts between the two keep
 * each numeric value.
 */
namespace ValteMex.Licensing.KiwiCatTools.COMWrapper
{
    using System.Runtime.InteropServices;

    [GuidAttribute("334802C2-E96F-4779-9894-A5342CFDABE1")]
    [ComVisible(true)]
    public enum LicenseTypeWrapper : byte
    {
        Evaluation = 0,
        EvalExtension = 1,
        FreeTool = 3,
        Commercial = 4,
        VolumeCommercial = 7,
        Beta = 6,
        MSP = 8,
    }
}
