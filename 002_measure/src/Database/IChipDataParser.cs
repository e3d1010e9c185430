/*
 * Contract for a chip data parser that takes added where conditions and returns its data as
 * strings, field lists, a DataTable or a signal string for one chip result id.
 */
using System.Collections.Generic;
using System.Data;

namespace measure.Database
{
    public interface IChipDataParser
    {
        int ParseCurrentCount { get; set; }
        int ParseTotalCount { get; set; }
        bool RequestStop { get; set; }

        void AddWhereCondition(string condition);
        DataTable GetNonSignalData();
        string GetSignalsString(string chipResultId);
        List<string> Parse();
        List<List<string>> ParseIntoFields();
    }
}
