// Stand-in for the visual-programming host's data access: one iteration's view of the inputs, and
// the outputs it appends to.
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// This interface has only these four members, whereas the host's IGH_DataAccess also offers
    /// Iteration, GetDataTree, SetDataTree and more.
    /// </summary>
    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int paramIndex, object data);
        bool SetDataList(int paramIndex, System.Collections.IEnumerable data);
    }

    internal class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component component;

        public GH_DataAccess(GH_Component component, int iteration) { this.component = component; Iteration = iteration; }

        public int Iteration { get; }

        public bool GetData<T>(int index, ref T destination)
        {
            var data = component.Params.Input[index].VolatileData;
            if (data.Count == 0) return false;
            if (!GH_Convert.TryConvert(data[Math.Min(Iteration, data.Count - 1)], out T value)) return false;
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            var data = component.Params.Input[index].VolatileData;
            if (data.Count == 0) return false;
            foreach (var goo in data)
                if (GH_Convert.TryConvert(goo, out T value)) list.Add(value);
            return true;
        }

        public bool SetData(int paramIndex, object data)
        {
            component.Params.Output[paramIndex].VolatileData.Add(((GH_ParamBase)component.Params.Output[paramIndex]).Cast(data));
            return true;
        }

        public bool SetDataList(int paramIndex, System.Collections.IEnumerable data)
        {
            if (data == null) return false;
            foreach (var item in data) component.Params.Output[paramIndex].VolatileData.Add(((GH_ParamBase)component.Params.Output[paramIndex]).Cast(item));
            return true;
        }
    }
}
