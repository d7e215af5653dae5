/*
 * Holds the outcome of a slider dialog: the Eto dialog status plus the chosen minimum, maximum,
 * current value and decimal count. The constructor sets every value once, and they are read-only
 * afterwards.
 */
using Eto.Forms;

namespace BeaverGrasshopper.UI
{
    public sealed class SliderDialogResult
    {
        public DialogResult Status { get; private set; }
        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
        public double CurrentValue { get; private set; }
        public int NumDecimals { get; private set; }

        public SliderDialogResult(DialogResult result, double min, double max, double current, int numDecimals) 
        { 
            this.Status = result;
            this.MinValue = min;
            this.MaxValue = max;
            this.CurrentValue = current;
            this.NumDecimals = numDecimals;
        }
    }
}
