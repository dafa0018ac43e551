namespace DorleVio
{
    // Named by the IDF_Energy_v25, SunPath_v25 and WindAnalysis_v25 commands (using menulist = DorleVio.menulist;).
    public class menulist
    {
    }
}
