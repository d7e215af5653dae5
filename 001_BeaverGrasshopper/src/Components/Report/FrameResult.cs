/*
 * Plain settable record for one report row of a frame result; it holds text fields and two
 * integers and does no checking or conversion.
 */
using Karamba.Elements;

namespace BeaverGrasshopper.Components.Report
{
    public class FrameResult
    {
        public string Ratio { get; set; }
        public string BeamIds { get; set; }
        public int ElemNo { get; set; }
        public string FailureCriteria { get; set; }
        public string CriticalCombination { get; set; }
        public string Description { get; set; }
        public string LatexEquation { get; set; }

        public int CriticalLegendIndex { get; set; }
    }
}
