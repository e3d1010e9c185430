
/*
 * Groups fixed analyser values: LED colours take 0 to 3, and the heater temperature scale is 100.
 */
namespace Belnetor.GenomEraCDX
{
    public enum AnalyserConstant
    {
        LedColourRed = 0,
        LedColourYellow = 1,
        LedColourGreen = 2,
        LedColourOff = 3,
        EmissionFilterCount = 4,
        ExcitationFilterCount = 4,
        ChassisTempScale = 10,
        FirmwareVersion = 32
    }

    public enum HeaterConstant
    {
        TempScale = 100
    }

}
