// Stand-in for the visual-programming host's kernel enums.
namespace Grasshopper.Kernel
{
    public enum GH_DocumentContext { Loaded, Unloaded, Close }

    public enum GH_LoadingInstruction { Proceed, Abort }

    [Flags]
    public enum GH_Exposure { hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16, quinary = 32, senary = 64, septenary = 128, obscure = 65536 }

    public enum GH_ParamAccess { item, list, tree }

    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }
}
