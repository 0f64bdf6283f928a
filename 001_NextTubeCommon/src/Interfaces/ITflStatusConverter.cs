/*
 * Converts TfL status JSON into another string, or into line statuses with an optional
 * comma-separated id string.
 */
using NextTube.Common.Models.CustomApi;
using System.Collections.Generic;

namespace NextTube.Common.Interfaces
{
    public interface ITflStatusConverter
    {
        string ConvertFrom(string tflJson);
        IEnumerable<SimpleLineStatus> ConvertToSimpleLineStatus(string tflJson, string commaSeparatedIds = null);
    }
}
