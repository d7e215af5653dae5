/*
 * Wraps a BeaverModel as Grasshopper goo so it can travel along wires. The model is deep-cloned on
 * construction by default and always on Duplicate, so downstream components get their own copy.
 */
using Grasshopper.Kernel;
using BeaverCore.Model;
using Grasshopper.Kernel.Types;
using BeaverCore.Misc;

namespace BeaverGrasshopper.CoreWrappers
{
    public class GH_BeaverModel : GH_Goo<BeaverModel>
    {
        public GH_BeaverModel()
        {
            this.Value = new BeaverModel();
        }
        /// <summary>
        /// With clone false, the wrapper keeps the caller's instance, so later changes to model
        /// also show in this goo.
        /// </summary>
        public GH_BeaverModel(BeaverModel model, bool clone = true)
        {
            if(clone)
                this.Value = model.DeepClone();
            else
                this.Value = model;
        }
        /// <summary>
        /// Reports valid even when Value is null.
        /// </summary>
        public override bool IsValid => true;

        public override string TypeDescription
        {
            get
            {
                return "BeaverModel";
            }
        }
        public override string TypeName
        {
            get
            {
                return "BeaverModel";
            }
        }

        public override IGH_Goo Duplicate()
        {
            GH_BeaverModel duplicate = new GH_BeaverModel();
            duplicate.Value = this.Value.DeepClone();
            return duplicate;
        }

        public override string ToString()
        {
            return "BeaverModel";
        }
    }
}
