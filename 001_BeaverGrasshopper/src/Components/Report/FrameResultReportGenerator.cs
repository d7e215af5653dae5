/*
 * Turns a list of frame results into one of two forms. One is an observable collection for a
 * grid's data store. The other is pipe-separated text with one line per result, optionally
 * preceded by a header row naming the same six columns the report grid shows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using BeaverGrasshopper.Components.Utilities;

namespace BeaverGrasshopper.Components.Report;

public static class FrameResultReportGenerator
{
    /// Builds an observable collection from frame results
    public static ObservableCollection<FrameResult> GenerateReport(List<FrameResult> frameResults, bool skipHeader = false)
    {
       ObservableCollection<FrameResult> report = new();
        // A null list gives an empty collection, so callers can bind or refill from the result
        // without a null check.
        if (frameResults == null) return report;

        foreach (var frameResult in frameResults)
        {
            report.Add(frameResult);
        }

        return report;

    }

    /// Generates a plain text report from frame results
    public static string GenerateTextReport(List<FrameResult> frameResults, bool includeHeader = false)
    {

        var sb = new StringBuilder();
        if (includeHeader)
            sb.AppendLine("Ratio | Elem.Id | Elem.No | Critical design check | Critical combination | Design check description");

        // Each result becomes one line, with its fields in the same order as the header columns.
        foreach (var result in frameResults)
        {
            string line = $"{result.Ratio} | {result.BeamIds} | {result.ElemNo} | {result.FailureCriteria} | {result.CriticalCombination} | {result.Description}";
            sb.AppendLine(line);
        }

        return sb.ToString();
    }
}
