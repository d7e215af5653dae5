// Stand-in for the visual-programming host's input objects: value lists and number sliders, whose
// data is what the user selected or set.
using Grasshopper.GUI.Base;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Special
{
    public enum GH_ValueListMode { CheckList, DropDown, Sequence, Cycle }

    public class GH_ValueListItem
    {
        public GH_ValueListItem(string name, string expression) { Name = name; Expression = expression; }

        public string Name { get; set; }
        public string Expression { get; set; }
        public bool Selected { get; set; }

        /// <summary>A quoted expression is text, a number is a number, anything else its own text.</summary>
        public IGH_Goo Value => Expression.Length > 1 && Expression.StartsWith("\"") && Expression.EndsWith("\"")
            ? new GH_String(Expression.Substring(1, Expression.Length - 2))
            : double.TryParse(Expression, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double number) ? new GH_Number(number) : (IGH_Goo)new GH_String(Expression);
    }

    public class GH_ValueList : GH_Param<IGH_Goo>
    {
        public GH_ValueList() : base("Value List", "List", "Provides a list of preset values to choose from", "Params", "Input", GH_ParamAccess.list) { }

        public GH_ValueListMode ListMode { get; set; } = GH_ValueListMode.DropDown;
        public List<GH_ValueListItem> ListItems { get; } = new List<GH_ValueListItem>();
        private string collected;

        /// <summary>Whether the user picked other items since the last solution.</summary>
        internal bool Picked => collected != Selection;
        private string Selection => string.Join(",", ListItems.Select(i => i.Selected));

        /// <summary>The selected items' values; one (the first selected) unless it is a check list.</summary>
        internal override void CollectData()
        {
            VolatileData.Clear();
            collected = Selection;
            var selected = ListItems.Where(i => i.Selected).ToList();
            if (ListMode != GH_ValueListMode.CheckList) selected = selected.Take(1).DefaultIfEmpty(ListItems.FirstOrDefault()).Where(i => i != null).ToList();
            VolatileData.AddRange(selected.Select(i => i.Value));
        }
    }

    public class GH_SliderBase
    {
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 1;
        public decimal Value { get; set; }
        public int DecimalPlaces { get; set; } = 2;
        public GH_SliderAccuracy Type { get; set; }
    }

    public class GH_NumberSlider : GH_Param<GH_Number>
    {
        public GH_NumberSlider() : base("Number Slider", "Slider", "Numeric slider for single values", "Params", "Input", GH_ParamAccess.item) { }

        public GH_SliderBase Slider { get; } = new GH_SliderBase();

        internal override void CollectData()
        {
            VolatileData.Clear();
            VolatileData.Add(new GH_Number((double)Math.Round(Math.Max(Slider.Minimum, Math.Min(Slider.Maximum, Slider.Value)), Slider.DecimalPlaces)));
        }
    }
}
