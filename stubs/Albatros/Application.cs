// Stand-in for the CNC controller program's OLE automation object (the peer of 019's
// CncError.InitConnection): only the members that CncError calls, over .NET Remoting instead of COM.
using System;
using System.Collections.Generic;
using RalneVo.CncInizialization.v2;

namespace Albatros
{
    public class Application : MarshalByRefObject
    {
        private bool mVisible = true;
        private int mNextId = 1;
        private readonly Dictionary<int, ErrorNotify> mSinks = new Dictionary<int, ErrorNotify>();
        private readonly ModuleList mConfiguration;

        public Application(string[] moduleNames)
        {
            mConfiguration = new ModuleList(moduleNames);
        }

        /// <summary>The controller is connected to its machine</summary>
        public bool Connected
        {
            get { return true; }
        }

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                Console.WriteLine("Visible = " + value);
            }
        }

        /// <summary>Window command SW_HIDE (0), SW_NORMAL (1), SW_MAXIMIZE (3), SW_SHOW (5), SW_MINIMIZE (6), SW_RESTORE (9)</summary>
        public void Show(int showCommand)
        {
            mVisible = showCommand != 0;
            Console.WriteLine("Show(" + showCommand + ")");
        }

        public ModuleList Configuration
        {
            get { return mConfiguration; }
        }

        /// <summary>Registers a sink for errors and messages; returns its id for UnNotify</summary>
        public int Notify(object sink)
        {
            lock (mSinks)
            {
                mSinks.Add(mNextId, (ErrorNotify)sink);
                Console.WriteLine("Notify -> " + mNextId);
                return mNextId++;
            }
        }

        /// <summary>Removes a sink given by its id or itself</summary>
        public void UnNotify(object sinkOrId)
        {
            lock (mSinks)
            {
                foreach (KeyValuePair<int, ErrorNotify> pair in new List<KeyValuePair<int, ErrorNotify>>(mSinks))
                {
                    if (sinkOrId is int ? (int)sinkOrId == pair.Key : ReferenceEquals(sinkOrId, pair.Value))
                        mSinks.Remove(pair.Key);
                }
            }
            Console.WriteLine("UnNotify");
        }

        /// <summary>
        /// Tells every sink that an error ("error"), cycle error ("cycle") or message ("message")
        /// was added, or removed when add is false.
        /// </summary>
        public void Report(string kind, bool add, short module, string task, int code, string text)
        {
            List<KeyValuePair<int, ErrorNotify>> sinks;
            lock (mSinks)
                sinks = new List<KeyValuePair<int, ErrorNotify>>(mSinks);
            foreach (KeyValuePair<int, ErrorNotify> pair in sinks)
            {
                try
                {
                    if (kind == "error")
                        pair.Value.OnNewError(add, module, task, code, text, 0);
                    else if (kind == "cycle")
                        pair.Value.OnNewCycleError(add, module, task, code, text, 0);
                    else
                        pair.Value.OnNewMessage(add, module, task, code, text, 0);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("sink " + pair.Key + " lost: " + ex.Message);
                    lock (mSinks)
                        mSinks.Remove(pair.Key);
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>The controller's modules</summary>
    public class ModuleList : MarshalByRefObject
    {
        private readonly List<Module> mModules = new List<Module>();

        public ModuleList(string[] names)
        {
            foreach (string name in names)
                mModules.Add(new Module(name));
        }

        public int Count
        {
            get { return mModules.Count; }
        }

        public Module Item(int index)
        {
            return mModules[index];
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class Module : MarshalByRefObject
    {
        private readonly string mName;

        public Module(string name)
        {
            mName = name;
        }

        public string DispName
        {
            get { return mName; }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
