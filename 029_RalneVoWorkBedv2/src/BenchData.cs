using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using RalneVo.ClassLibraries;

namespace RalneVo.WorkBed.v2
{
    /// <summary>
    /// The work bench of the machine: its global sizes, its rails and the kinds of pods placed on
    /// them, kept in BenchData.fil (XML, one element per field) in the Wsc folder.
    /// </summary>
    public class BenchData
    {
        public const string FILE_NAME = "BenchData.fil";

        public GlobalBenchParameters GlobalBenchParameters = new GlobalBenchParameters();
        public RailParameters[] RailsParameters = new RailParameters[0];
        public PodParameters[] PodsParameters = new PodParameters[0];

        /// <summary>
        /// Reads the bench file; false when it is missing or unreadable.
        /// </summary>
        public bool Load()
        {
            string file = Path.Combine(TpaIni.GetDirWsc(), FILE_NAME);
            if (!File.Exists(file))
                return false;
            try
            {
                BenchData read;
                using (XmlReader reader = XmlReader.Create(file))
                    read = (BenchData)new XmlSerializer(typeof(BenchData)).Deserialize(reader);
                GlobalBenchParameters = read.GlobalBenchParameters ?? new GlobalBenchParameters();
                RailsParameters = read.RailsParameters ?? new RailParameters[0];
                PodsParameters = read.PodsParameters ?? new PodParameters[0];
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The rail at a 0-based index; a bench without that rail gives one whose sizes are all 0.
        /// </summary>
        public RailParameters GetRailParameters(int index)
        {
            if (index < 0 || index >= RailsParameters.Length)
                return new RailParameters();
            return RailsParameters[index];
        }
    }

    /// <summary>
    /// Sizes of the whole bench: its depth (Y) and how many rails it has on each side.
    /// </summary>
    public class GlobalBenchParameters
    {
        public double yBenchSize;
        public int RailsNumber_SA;
        public int RailsNumber_TR;
    }
}
