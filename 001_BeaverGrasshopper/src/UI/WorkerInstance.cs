/*
 * Base for background work done for a Grasshopper component. A subclass reads inputs in GetData,
 * does its work in DoWork and writes outputs in SetData. DoWork receives a progress callback,
 * taking a string and a number, and a completion callback. Messages are queued in Messages rather
 * than sent to the component. Parent comes from the constructor; CancellationToken and Id have
 * public setters and are assigned by the caller.
 */
using BeaverGrasshopper.Properties;
using Grasshopper;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BeaverGrasshopper.UI
{
    public abstract class WorkerInstance
    {
        public GH_Component Parent { get; set; }

        public CancellationToken CancellationToken { get; set; }

        public bool Error { get; set; }

        public List<Tuple<MessageLevel, string>> Messages { get; private set; } = new List<Tuple<MessageLevel, string>>();

        public string Id { get; set; }

        string _activeType;

        protected WorkerInstance(GH_Component parent)
        {
            Parent = parent;
        }

        public abstract WorkerInstance Duplicate();

        public abstract void DoWork(Action<string, double> ReportProgress, Action Done);

        /// <summary>
        /// Maps Grasshopper's message level onto the local enum. Only Error sets the Error flag.
        /// Any level other than Warning, Error or Remark throws NotImplementedException.
        /// </summary>
        public void AddRuntimeMessage(GH_RuntimeMessageLevel messageLevel, string message)
        {

            if (messageLevel == GH_RuntimeMessageLevel.Warning)
            {
                Messages.Add(new Tuple<MessageLevel, string>(MessageLevel.Warning, message));
                return;
            }

            if (messageLevel == GH_RuntimeMessageLevel.Error)
            {
                Messages.Add(new Tuple<MessageLevel, string>(MessageLevel.Error, message));
                Error = true;
                return;
            }

            if (messageLevel == GH_RuntimeMessageLevel.Remark)
            {
                Messages.Add(new Tuple<MessageLevel, string>(MessageLevel.Remark, message));
                return;
            }

            throw new NotImplementedException("Message level not implemented");

        }
        public void AddRuntimeMessage(MessageLevel messageLevel, string message)
        {
            Messages.Add(new Tuple<MessageLevel, string>(messageLevel, message));
        }
        public abstract void SetData(IGH_DataAccess DA);

        public abstract void GetData(IGH_DataAccess DA, GH_ComponentParamServer Params);

        /// <summary>
        /// Holds the same three levels that the Grasshopper overload accepts.
        /// </summary>
        public enum MessageLevel
        {
            Warning,
            Error,
            Remark
        };
    }
}
